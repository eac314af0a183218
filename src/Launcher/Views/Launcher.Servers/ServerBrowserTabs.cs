/*
 * Tab values start at 1, so default(ServerBrowserTab), which is 0, names no tab.
 */
namespace Launcher.ViewModels.Servers
{
    public enum ServerBrowserTab
    {
        Official = 1,
        Community = 2,
        Friends = 3,
        Recent = 4,
        Favorites = 5,
        Lan = 6
    }
}
