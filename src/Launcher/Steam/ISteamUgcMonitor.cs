/*
 * Declares queries for UGC item state, install info and download progress keyed by published id,
 * plus a download request that reports its outcome as a bool. Init takes a locked Steam API
 * wrapper, and IsInitialized reports whether the monitor is initialized.
 */
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam
{
    public interface ISteamUgcMonitor
    {
        bool IsInitialized { get;  }
        UGCItemStateWrap GetItemState(SteamFileIdentity identity);
        UGCItemStateWrap GetItemState(ulong publishedId);
        UGCItemStateWrap GetItemStateDirect(ulong publishedId);

        DownloadProgressWrap GetDownloadProgress(ulong publishedId);
        void Init(LockedWrapper<ISteamAPIWrap> steamApiWrap);
        UGCInstallInfoWrap GetInstallInfo(ulong publishedId);
        bool RequestItemDownload(ulong publishedId, DownloadPriority priority=DownloadPriority.Normal);
    }
}
