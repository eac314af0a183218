// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;

namespace SteamLayerWrap
{
    /// <summary>
    /// State, install info and downloads of Workshop items (ISteamUGC::GetItemState, GetItemInstallInfo,
    /// GetItemDownloadInfo, DownloadItem). The user has no subscribed or installed items: every item is in no state
    /// and every download request fails.
    /// </summary>
    public class UGCDownloadMonitorWrap
    {
        public event EventHandler<UGCDownloadCompleteWrap> DownloadComplete;
        public event EventHandler<UGCDownloadFailedWrap> DownloadFailed;
        public event EventHandler<UGCItemWrap> DownloadItemComplete;
        public event EventHandler<UGCDownloadProgressChangedWrap> DownloadProgressChanged;
        public event EventHandler<UGCItemWrap> DownloadStarted;
        public event EventHandler<UGCItemStateChangedWrap> ItemStatusChanged;

        /// <summary>The state last seen by the monitor.</summary>
        public UGCItemStateWrap GetItemState(ulong publishedId)
        {
            return new UGCItemStateWrap { PublishedId = publishedId };
        }

        /// <summary>The state as Steam reports it now.</summary>
        public UGCItemStateWrap GetItemStateDirect(ulong publishedId)
        {
            return new UGCItemStateWrap { PublishedId = publishedId };
        }

        public UGCInstallInfoWrap GetItemInstallInfo(ulong publishedId)
        {
            throw new InvalidOperationException(string.Format("Workshop item {0} is not installed.", publishedId));
        }

        public DownloadProgressWrap GetDownloadInfo(ulong publishedId)
        {
            return new DownloadProgressWrap();
        }

        /// <summary>No Workshop item is in reach: the request fails.</summary>
        public bool RequestItemDownload(ulong publishedId, bool highPriority)
        {
            SteamCallbacks.Post(() => DownloadFailed?.Invoke(this, new UGCDownloadFailedWrap
            {
                PublishedId = publishedId,
                ErrorCode = SteamResult.FileNotFound,
                ErrorMessage = "The Workshop item is not available.",
                SteamErrorCode = SteamResult.FileNotFound
            }));
            return false;
        }
    }

    public class UGCItemWrap : EventArgs
    {
        public ulong PublishedId { get; set; }
    }

    public class UGCDownloadCompleteWrap : UGCItemWrap
    {
        public string Destination { get; set; }
    }

    public class UGCDownloadFailedWrap : UGCItemWrap
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public int SteamErrorCode { get; set; }
    }

    public class UGCDownloadProgressChangedWrap : UGCItemWrap
    {
        public DownloadProgressWrap DownloadProgress { get; set; }
    }

    public class UGCItemStateChangedWrap : UGCItemWrap
    {
        public UGCItemStateWrap OldState { get; set; }
        public UGCItemStateWrap NewState { get; set; }
    }
}
