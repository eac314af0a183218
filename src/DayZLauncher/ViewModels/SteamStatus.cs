/*
 * Two StringModStatus subtypes that add only a distinct type for Steam not running and Steam
 * offline.
 */
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    public class SteamNotRunningStatus : StringModStatus
    {
        public SteamNotRunningStatus(string text) : base(text) { }
    }

    public class SteamOfflineStatus : StringModStatus
    {
        public SteamOfflineStatus(string text) : base(text) { }
    }
}
