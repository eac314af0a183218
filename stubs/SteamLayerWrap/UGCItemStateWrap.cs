// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
namespace SteamLayerWrap
{
    /// <summary>State flags of a Workshop item (EItemState).</summary>
    public class UGCItemStateWrap
    {
        public ulong PublishedId { get; set; }
        public bool IsLegacyItem { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsUpdateNeeded { get; set; }
        public bool IsDownloading { get; set; }

        /// <summary>The item waits for a download that was requested (DownloadPending).</summary>
        public bool IsQueued { get; set; }
    }
}
