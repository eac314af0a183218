/*
 * Describes one DLC entry for a server, with whether it is required and owned, plus a command that
 * opens the Steam store DLC page through LauncherWebBrowserHelper.
 */
using System.Windows.Input;
using Launcher.Steam.Servers;
using log4net;
using SharedResources;

namespace Launcher.ViewModels.Servers {
    public class ServerDlcItem {
        public string DlcName { get; set; }

        public bool IsRequired { get; set; }

        public bool IsOwned { get; set; }

        public Dlcs Dlc { get; set; }

        public ICommand NavigateToSteamDlcSiteCommand { get; private set; }

        public ServerDlcItem() {
            // The lambda reads DlcName when the command runs, so a name set after construction is
            // still used.
            NavigateToSteamDlcSiteCommand = new RelayCommand(() => {
                LauncherWebBrowserHelper.Default.TryOpenUrl(
                    $@"http://store.steampowered.com/dlc/1151700/",
                    DlcName,
                    "ServerBrowser",
                    DlcName);
            });
        }
    }
}
