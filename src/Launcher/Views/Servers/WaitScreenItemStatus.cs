/*
 * Lists item progress from NotSubscribed (0) through Installed (4).
 */
namespace Launcher.ViewModels.Servers
{
    public enum WaitScreenItemStatus
    {
        NotSubscribed, Subscribed, Downloading, Downloaded, Installed
    }
}
