/*
 * Lists the possible resolutions of a bitness choice, with None as the zero default.
 */
using System.Windows;

namespace Launcher.Views.MessageBoxes
{
    public enum BitnessResolution
    {
        None, SwitchTo32BitAndPlay, SwitchTo64BitAndPlay, PlayAnyway, CheckMods
    }
}
