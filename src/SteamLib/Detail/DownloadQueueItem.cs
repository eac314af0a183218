/*
 * Holds one queued Steam download. The file identity, display name, total size and destination are
 * fixed at construction, while progress, status and the resulting file-system object are updated
 * afterwards.
 */
using Launcher.Steam;
using SteamLayerWrap;
using Utils;
using System;

namespace Launcher.Steam
{
    public class DownloadQueueItem
    {
        public SteamFileIdentity SteamFileIdentity { get; private set; }
        public string DisplayName { get; private set; }
        public ulong BytesTotal { get; private set; }
        public string DestinationFolderPath { get; private set; }
        public ulong BytesDownloaded { get; set; }

        /// <summary>
        /// Derived from Status, so it is true only while Status is DownloadInProgress and needs no
        /// separate flag kept in sync.
        /// </summary>
        public bool IsDownloading
        {
            get { return Status == DownloadItemStatus.DownloadInProgress; }

        }

        public DownloadItemStatus Status { get; set; }
        public string DownloadedFileSystemObject { get; set; }

        /// <summary>
        /// Rejects a null identity, name or folder with ArgumentNullException; bytesTotal is taken
        /// as given, zero included.
        /// </summary>
        public DownloadQueueItem([NotNull] SteamFileIdentity steamFileIdentity, [NotNull] string displayName, ulong bytesTotal, [NotNull] string destinationFolderPath)
        {
            if (steamFileIdentity == null)
            {
                throw new ArgumentNullException(nameof(steamFileIdentity));
            }
            if (displayName == null)
            {
                throw new ArgumentNullException(nameof(displayName));
            }
            if (destinationFolderPath == null)
            {
                throw new ArgumentNullException(nameof(destinationFolderPath));
            }
            SteamFileIdentity = steamFileIdentity;
            DisplayName = displayName;
            BytesTotal = bytesTotal;
            DestinationFolderPath = destinationFolderPath;
        }
    }
}
