/*
 * Preset settings on top of ISettingsBase: the last active preset name and an upgrade flag.
 */
namespace Launcher.Properties
{
    public interface IPresetSettings : ISettingsBase
    {
        string LastActivePreset { get; set; }
        bool IsUpgradeNeeded { get; set; }
    }
}
