/*
 * Holds counts and flags gathered from several sources; callers set each DataSet flag as its data
 * arrives and mark Processed themselves, and the class has no logic beyond AllIsSet.
 */
using SharedResources.Mvvm;
using Launcher.Components;
using System.Runtime.Serialization.Json;
using System.Windows;
using Launcher.Extensions.ViewModels;
using System.Windows.Threading;

namespace Launcher.ViewModels
{
    internal class StatsSummary
    {
        public bool EmDataSet { get; set; }
        public bool SteamDataSet { get; set; }
        public bool BaDataSet { get; set; }

        /// <summary>
        /// True only when all three data sets are set; Processed is tracked separately.
        /// </summary>
        public bool AllIsSet {
            get { return EmDataSet && SteamDataSet && BaDataSet; }
        }
        public bool Processed { get; set; }

        public int TotalMods { get; set; }
        public int TotalLocalMods { get; set; }
        public int WatchedLocalPathsCount { get; set; }
        public int TotalWorkshopMods { get; set; }
        public int TotalPresets { get; set; }

        public bool SteamInitialized { get; set; }
        public bool SteamIsOnline { get; set; }
        public bool SteamClientIsRunning { get; set; }
        public bool SelrovelAccountLinked { get; set; }
        public bool ConnectedToUnits { get; set; }
    }
}
