/*
 * Serializable record of one item's saved download state, written by
 * SteamUgcDownloadManager.SaveData and read back by PreloadData as JSON.
 */
using System.Runtime.Serialization;

namespace Launcher.Steam {
    [DataContract]
    public class SteamUgcDataItem {
        [DataMember]
        public ulong PublishedId { get; set; }
        [DataMember]
        public bool IsDownloading { get; set; }
        [DataMember]
        public bool IsInstalled { get; set; }

        [DataMember]
        public bool IsQueued { get; set; }

        [DataMember]
        public string InstallDir { get; set; }

        /// <summary>
        /// Needed for object initializers, as SaveData uses, and for serializers that build
        /// instances before filling members.
        /// </summary>
        public SteamUgcDataItem() {
        }

        public SteamUgcDataItem(ulong publishedId) {
            PublishedId = publishedId;
        }

        /// <summary>
        /// Argument order matches the property order declared above.
        /// </summary>
        public SteamUgcDataItem(ulong publishedId, bool isDownloading, bool isInstalled, bool isQueued, string installDir) {
            PublishedId = publishedId;
            IsDownloading = isDownloading;
            IsInstalled = isInstalled;
            IsQueued = isQueued;
            InstallDir = installDir;
        }
    }
}
