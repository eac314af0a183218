/*
 * Whether a preset is shown read-only or can be edited.
 */
namespace Launcher.Presets
{
    public enum EditMode
    {
        ReadOnly,
        Edit
    }
}
