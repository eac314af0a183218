/*
 * Holds one registered server's key, its row view model, the tabs it is listed on, its mods and
 * its signatures. ServerModRegistry changes the tab and mod sets while it holds its write lock.
 */
using Launcher.Configuration;
using Launcher.ViewModels.Settings;
using Launcher.Steam.Servers;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.ViewModels.Servers {
    public class ServerRegistrationInfo {
        public ServerKey Key { get; set; }
        public HashSet<ServerBrowserTab> ServerBrowserTabs { get; set; }
        public HashSet<ServerModRegistry.ModHashKey> Mods { get; set; }
        public HashSet<string> Signatures { get; set; }
        public ServerRowViewModel ViewModel { get; set; }

        /// <summary>
        /// Becomes false once the last tab has been removed, and that is the point at which
        /// ServerModRegistry drops the entry.
        /// </summary>
        public bool IsOnAnyTab {
            get { return ServerBrowserTabs.Any(); }
        }

        public ServerRegistrationInfo(ServerKey key, ServerRowViewModel viewModel) {
            this.Key = key;
            this.ViewModel = viewModel;
            // All three sets start empty, so a new entry is on no tab until AddToTab runs.
            this.ServerBrowserTabs = new HashSet<ServerBrowserTab>();
            this.Mods = new HashSet<ServerModRegistry.ModHashKey>();
            this.Signatures = new HashSet<string>();
        }

        public void AddToTab(ServerBrowserTab tab) {
            ServerBrowserTabs.Add(tab);
        }

        public void RemoveFromTab(ServerBrowserTab tab) {
            ServerBrowserTabs.Remove(tab);
        }

        /// <summary>
        /// Adding a mod that is already present leaves the set unchanged, because HashSet ignores
        /// duplicates.
        /// </summary>
        public void AddMod(ServerModRegistry.ModHashKey modKey) {
            Mods.Add(modKey);
        }

        public void RemoveMod(ServerModRegistry.ModHashKey modKey) {
            Mods.Remove(modKey);
        }
    }
}
