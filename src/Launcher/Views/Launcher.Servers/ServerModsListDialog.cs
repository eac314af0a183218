/*
 * Lists the results of the server mods list dialog, with None as the zero default.
 */
namespace Launcher.ViewModels.Servers
{
    public enum ServerModsListDialogResult
    {
        None, Join, ChangeMods
    }
}
