// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;

namespace SteamLayerWrap
{
    /// <summary>ISteamApps of a user who owns the game and no DLC.</summary>
    public class SteamAppsWrap
    {
        /// <summary>Raised with the app id of a DLC whose download finished; the user owns none.</summary>
        public event EventHandler<uint> OnDlcDownloadedEvent;

        public bool BIsDlcInstalled(uint appId)
        {
            return false;
        }

        public bool BIsAppSubscribed(uint appId)
        {
            return false;
        }

        public int GetDlcCount()
        {
            return 0;
        }

        public bool BGetDLCDataByIndex(int index, ref uint appId, ref bool available, ref string name)
        {
            return false;
        }

        public bool GetDlcDownloadProgress(uint appId, ref ulong bytesDownloaded, ref ulong bytesTotal)
        {
            return false;
        }

        public void InstallDlc(uint appId)
        {
        }

        /// <summary>Asks Steam to verify the game's files at its next update; the request is accepted.</summary>
        public bool MarkContentCorrupt(bool missingFilesOnly)
        {
            return true;
        }

        public string GetCurrentGameLanguage()
        {
            return "english";
        }

        /// <summary>The game runs on its default branch: there is no beta name.</summary>
        public string GetCurrentBetaName()
        {
            return null;
        }

        /// <summary>The stand-in has no Steam build of the game: the id is 0.</summary>
        public int GetAppBuildId()
        {
            return 0;
        }
    }
}
