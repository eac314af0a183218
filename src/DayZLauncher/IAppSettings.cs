/*
 * Groups application and preset settings, with LoadSettings to populate them.
 */
using Launcher.Properties;

namespace Launcher
{
    public interface IAppSettings
    {
        IApplicationSettings ApplicationSettings { get; }

        IPresetSettings PresetSettings { get; }

        void LoadSettings();
    }
}
