using System;
using Utils;

namespace Launcher.Steam
{
    internal interface ISteamDownloadManager
    {
        event EventHandler<SteamDownloadCompleteEventArgs> DownloadCompleted;
        event EventHandler<SteamDownloadCompleteEventArgs> BackgroundDownloadCompleted;
        event EventHandler<DownloadQueueItemEventArgs> CurrentDownloadItemChanged;

        /// <summary>
        /// This event was added with lazy load threads to notify
        /// registered handler about cancelled downloaded files.
        /// This event is dispatched from worker task (not UI thread)
        /// </summary>
        event EventHandler<DownloadQueueItemEventArgs> DownloadCancelled;

        /// <summary>
        /// Never null, as NotNull marks, so callers need no null check.
        /// </summary>
        [NotNull]
        IReadOnlyDownloadQueue DownloadQueue { get; }

        [NotNull]
        ISteamDownloadManagerStatus CurrentStatus { get; }

        bool IsSpinning { get; }

        /// <summary>
        /// Typed as the concrete SteamExtensionStorage, not IExtensionStorage.
        /// </summary>
        Extensions.SteamExtensionStorage ExtensionStorage { get; set; }

        /// <summary>
        /// Spin pairs with Hold. IsSpinning reports which of the two states is in effect.
        /// </summary>
        void Spin();

        void Hold();

        bool IsQueued(ulong fileHandle);

        /// <summary>
        /// One overload takes a ready queue item. The other takes an identity plus a destination
        /// folder.
        /// </summary>
        void EnqueueItemForBackgroundDownload([NotNull] DownloadQueueItem item);

        void EnqueueItemForBackgroundDownload([NotNull] SteamFileIdentity steamFileIdentity, string destinationFolderPath);

        /// <summary>
        /// Takes the ulong file handle also used by IsQueued and DownloadQueue.Contains.
        /// </summary>
        void CancelDownload(ulong fileHandle);

        void CancelAllDownload();
    }
}
