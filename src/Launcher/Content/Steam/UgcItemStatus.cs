/*
 * Mutable snapshot of one workshop item's flags, install directory and byte counts. From builds
 * one from the Steam wrapper's state and UpdateFrom merges a newer one into a stored instance.
 * SteamUgcDownloadManager keeps one per published id and compares old and new snapshots to detect
 * transitions such as installs, finished updates and stopped downloads.
 */
using SteamLayerWrap;

namespace Launcher.Steam {
    public class UgcItemStatus {
        public string InstallDir { get; set; }

        public ulong PublishedId { get; private set; }

        /// <summary>
        /// Null means the size is unknown; the id constructor seeds it from the required file
        /// system space.
        /// </summary>
        public ulong? TotalSize { get; set; }

        public ulong DownloadedSize { get; set; }

        public string DisplayName { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsBeingDownloaded { get; set; }
        public bool IsQueued { get; set; }
        public bool IsLegacyItem { get; set; }
        public bool IsManualDownloadPending { get; set; }

        public UgcItemStatus(ulong id, ulong? fileSystemSpaceRequired)
            : this() {
            PublishedId = id;
            TotalSize = fileSystemSpaceRequired;
        }

        public UgcItemStatus(ulong id) : this(id, null) {
        }

        /// <summary>
        /// Leaves PublishedId at 0 and InstallDir null.
        /// </summary>
        public UgcItemStatus(bool isInstalled, bool isQueued, bool isBeingDownloaded, bool isLegacy) : this() {
            IsInstalled = isInstalled;
            IsQueued = isQueued;
            IsBeingDownloaded = isBeingDownloaded;
            IsLegacyItem = isLegacy;
        }

        protected UgcItemStatus() {
        }

        /// <summary>
        /// Renames flags: the wrapper's IsQueued becomes IsManualDownloadPending and its
        /// IsUpdateNeeded becomes IsQueued. The directory is null and both sizes are zero, for
        /// callers to fill in; DisplayName is not set.
        /// </summary>
        public static UgcItemStatus From(UGCItemStateWrap w) {
            return new UgcItemStatus() {
                IsManualDownloadPending = w.IsQueued,
                PublishedId = w.PublishedId,
                IsInstalled = w.IsInstalled,
                IsQueued = w.IsUpdateNeeded,
                IsBeingDownloaded = w.IsDownloading,
                InstallDir = null,
                DownloadedSize = 0,
                TotalSize = 0,
                IsLegacyItem = w.IsLegacyItem
            };
        }

        /// <summary>
        /// Copies every field except PublishedId and DisplayName.
        /// </summary>
        public void UpdateFrom(UgcItemStatus status) {
            IsQueued = status.IsQueued;
            IsBeingDownloaded = status.IsBeingDownloaded;
            IsInstalled = status.IsInstalled;
            InstallDir = status.InstallDir;
            DownloadedSize = status.DownloadedSize;
            TotalSize = status.TotalSize;
            IsLegacyItem = status.IsLegacyItem;
            IsManualDownloadPending = status.IsManualDownloadPending;
        }

        /// <summary>
        /// Ignores sizes, so a change in progress alone counts as no difference; the manager uses
        /// this to choose between Info and Debug logging.
        /// </summary>
        public bool FlagsDifferent(UgcItemStatus status) {
            return IsInstalled != status.IsInstalled 
                || IsQueued != status.IsQueued 
                || IsBeingDownloaded != status.IsBeingDownloaded 
                || IsLegacyItem != status.IsLegacyItem 
                || IsManualDownloadPending != status.IsManualDownloadPending
                || InstallDir != status.InstallDir
                ;
        }

        /// <summary>
        /// An installed legacy item with no directory prints as "{ flags=[I  L ], dir=(not set) }",
        /// with a space for each cleared flag.
        /// </summary>
        public override string ToString() {
            return string.Format(@"{{ flags=[{0}{1}{2}{3}{4}], dir={5} }}",
                IsInstalled ? "I" : " ",
                IsQueued ? "Q" : " ",
                IsBeingDownloaded ? "D" : " ",
                IsLegacyItem ? "L" : " ",
                IsManualDownloadPending ? "M" : " ",
                InstallDir ?? "(not set)"
            
                );
        }
    }
}
