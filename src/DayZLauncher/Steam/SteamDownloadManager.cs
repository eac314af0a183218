/*
 * Runs Steam file downloads through two queues: a primary queue whose items are started one at a
 * time while spinning, and a background queue whose items are handed to the facade as soon as they
 * are enqueued. Completion, progress and failure arrive as mediator messages. Completion looks up
 * the item by file handle, first in the background queue and then in the primary queue, sets its
 * status, and raises the matching event through the UI context; for primary items it then starts
 * the next one. Spin and Hold gate DownloadNextItem, which clears the primary queue and resets the
 * status object when nothing is left to start. A cancelled item whose file still arrives has that
 * file deleted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Launcher.Extensions;
using Launcher.Steam.Messages;
using SharedResources;
using SteamLayerWrap;
using Utils;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.Steam
{
    internal class SteamDownloadManager : SharedResources.ObservableObject, ISteamDownloadManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SteamDownloadManager));
        /// <summary>
        /// Items here are started as soon as they are enqueued and are removed when they finish or
        /// are cancelled. They never pass through DownloadNextItem.
        /// </summary>
        private readonly DownloadQueueList _backgroundDownloadQueue = new DownloadQueueList();
        /// <summary>
        /// Exposed read-only as DownloadQueue. DownloadNextItem starts an item from it only when
        /// IsAnyDownloading is false.
        /// </summary>
        private readonly DownloadQueueList _primaryDownloadQueue = new DownloadQueueList();
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly IContext _uiContext;
        private readonly IFileSystem _fileSystem;
        private readonly IMediator _mediator;
        private readonly NotifyingProperty<ISteamDownloadManagerStatus> _viewDownloadNotifyingProperty = N.Create<ISteamDownloadManagerStatus>("CurrentStatus", null);
        /// <summary>
        /// Concurrent dictionary keyed by a ulong id. This class only exposes it; the status object
        /// adds its items into the size and progress totals.
        /// </summary>
        private readonly IDictionary<ulong, DownloadQueueItem> _ugcItems = new ConcurrentDictionary<ulong, DownloadQueueItem>();

        public SteamDownloadManager([NotNull] ILauncherSteamFacade steamFacade, [NotNull] IContext uiContext,
                                    IFileSystem fileSystem, IMediator mediator)
        {
            if (steamFacade == null)
            {
                throw new ArgumentNullException("steamFacade");
            }
            if (uiContext == null)
            {
                throw new ArgumentNullException("uiContext");
            }
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            _steamFacade = steamFacade;
            _uiContext = uiContext;
            _fileSystem = fileSystem;
            _mediator = mediator;

            // Created with a reference back to this manager. It subscribes to the current-item,
            // completed and cancelled events and reads the queues to compute its totals.
            CurrentStatus = new SteamDownloadManagerStatus(this, _steamFacade, _mediator);

            // Copy completion finishes an item, progress updates byte counts, and a download
            // failure is turned into a cancel.
            _mediator.Register<FileDownloaderCopyCompleteMessage>(this, SteamFacadeOnCopyComplete);
            _mediator.Register<FileDownloaderDownloadProgressChangedMessage>(this, SteamFacadeOnDownloadProgressChanged);
            _mediator.Register<FileDownloaderDownloadFailedMessage>(this, SteamFacadeOnDownloadFailed);
            _mediator.Register<FileDownloaderCopyFailedMessage>(this, SteamFacadeOnCopyFail);

        }

        public event EventHandler<SteamDownloadCompleteEventArgs> BackgroundDownloadCompleted;
        public event EventHandler<DownloadQueueItemEventArgs> CurrentDownloadItemChanged;
        public event EventHandler<DownloadQueueItemEventArgs> DownloadCancelled;
        public event EventHandler<SteamDownloadCompleteEventArgs> DownloadCompleted;

        public IReadOnlyDownloadQueue DownloadQueue
        {
            get { return _primaryDownloadQueue; }
        }

        public IDictionary<ulong, DownloadQueueItem> UgcItems
        {
            get { return _ugcItems; }
        }

        public IReadOnlyDownloadQueue BackgroundDownloadQueue
        {
            get { return _backgroundDownloadQueue; }
        }

        public ISteamDownloadManagerStatus CurrentStatus
        {
            get { return GetValue(_viewDownloadNotifyingProperty); }
            private set { SetValue(_viewDownloadNotifyingProperty, value); }
        }

        /// <summary>
        /// While false, DownloadNextItem starts nothing and primary items wait in the queue.
        /// Background downloads are not affected.
        /// </summary>
        public bool IsSpinning { get; private set; }

        public SteamExtensionStorage ExtensionStorage { get; set; }

        /// <summary>
        /// Starts the next primary item at once, unless one is already downloading.
        /// </summary>
        public void Spin()
        {
            IsSpinning = true;
            DownloadNextItem();
        }

        /// <summary>
        /// Only stops new primary items from starting. A download already in progress continues,
        /// and its completion does not chain into another.
        /// </summary>
        public void Hold()
        {
            IsSpinning = false;
        }

        private void SteamFacadeOnDownloadFailed(FileDownloaderDownloadFailedMessage m)
        {
            FileDownloadArg e = m.Args;
            Logger.WarnFormat("File download failed: FileName={0}, FileHandle={1}, PublishedId={2}, FileSize={3}",
                              e.Filename, e.FileHandle, e.PublishedId, e.FileSize);

            // The cancel is handed to a thread-pool task, so the message handler returns without
            // waiting for the facade or for the UI-context invoke inside CancelDownload.
            Task.Run(() => CancelDownload(e.FileHandle));
        }

        private void SteamFacadeOnCopyFail(FileDownloaderCopyFailedMessage m)
        {
        }

        private void SteamFacadeOnDownloadProgressChanged(FileDownloaderDownloadProgressChangedMessage m)
        {
            DownloadProgressArg e = m.Args;
            // Exceptions are logged and then rethrown, so they still reach the code that
            // dispatched the message.
            try
            {
                UpdateDownloadInfo(e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                throw;
            }
        }

        private void SteamFacadeOnCopyComplete(FileDownloaderCopyCompleteMessage m)
        {
            FileDownloadAndCopyArg e = m.Args;
            try
            {
                FinishItemDownload(e.FileHandle, e.Destination);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                throw;
            }
        }

        /// <summary>Finishes the download of an item (background or foreground).</summary>
        /// <param name="fileHandle">The Steam handle of the file.</param>
        /// <param name="destination">The destination path for the downloaded file.</param>
        private void FinishItemDownload(ulong fileHandle, string destination)
        {
            Logger.InfoFormat("Finishing download (handle = {0}, destination = {1})", fileHandle, destination);

            // Look in the background download queue
            DownloadQueueItem item =
                _backgroundDownloadQueue.FirstOrDefault(di => di != null && di.SteamFileIdentity.FileHandle == fileHandle);
            // A background item that was cancelled still produced a file, so the file is deleted;
            // otherwise the item is marked Downloaded. Either way the item leaves the background
            // queue here.
            if (item != null)
            {
                if (item.Status == DownloadItemStatus.Cancelled)
                {
                    Logger.InfoFormat(
                        "Finishing download of cancelled item, deleting (handle = {0}, destination = {1})",
                        fileHandle, destination);
                    _fileSystem.DeleteFileSystemObject(destination);
                }
                else
                {
                    item.Status = DownloadItemStatus.Downloaded;
                }

                _backgroundDownloadQueue.Remove(item);

                // The destination is assigned and BackgroundDownloadCompleted is raised
                // asynchronously on the UI context. A background completion does not start the
                // next primary item.
                _uiContext.InvokeAsync(() =>
                {
                    item.DownloadedFileSystemObject = destination;
                    BackgroundDownloadCompleted.Raise(this, new SteamDownloadCompleteEventArgs(item));
                });

                return;
            }

            // Look in the primary download queue
            item =
                DownloadQueue.FirstOrDefault(di => di != null && di.SteamFileIdentity.FileHandle == fileHandle);
            if (item != null)
            {
                // A finished primary item stays in the queue. It is dropped only when Reset clears
                // the queue after no next item is found.
                if (item.Status == DownloadItemStatus.Cancelled)
                {
                    _fileSystem.DeleteFileSystemObject(destination);
                }
                else
                {
                    item.Status = DownloadItemStatus.Downloaded;
                    item.DownloadedFileSystemObject = destination;
                }

                // Raised synchronously on the UI context before DownloadNextItem. Handlers such as
                // the status object therefore see this item as Downloaded when they recompute
                // progress.
                _uiContext.Invoke(() => DownloadCompleted.Raise(this, new SteamDownloadCompleteEventArgs(item)));

                DownloadNextItem();
                return;
            }

            // A handle found in neither queue, for example one already removed by a cancel, has
            // its file deleted, and the primary queue still moves on.
            Logger.InfoFormat("Finishing download of unknown file, deleting (handle = {0}, destination = {1})",
                              fileHandle, destination);
            _fileSystem.DeleteFileSystemObject(destination);
            DownloadNextItem();
        }

        /// <summary>
        /// Same lookup and removal as CancelDownload, but it never calls DownloadNextItem. This
        /// lets CancelAllDownload cancel a whole batch and advance the queue only once at the end.
        /// </summary>
        private void CancelDownloadCore(ulong fileHandle)
        {
            try
            {
                // Look in the background download queue
                DownloadQueueItem item =
                    _backgroundDownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);
                if (item != null)
                {
                    item.Status = DownloadItemStatus.Cancelled;
                    Logger.InfoFormat("Cancelling background download (handle = {0})", fileHandle);
                    _steamFacade.CancelDownload(item.SteamFileIdentity.FileHandle);
                    _backgroundDownloadQueue.Remove(item);
                    return;
                }

                // Look in the primary download queue
                item =
                    DownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);

                if (item == null)
                {
                    Logger.WarnFormat("No download to cancel (handle = {0})", fileHandle);
                    return;
                }
                item.Status = DownloadItemStatus.Cancelled;
                _steamFacade.CancelDownload(fileHandle);
                _primaryDownloadQueue.Remove(item);

                // DownloadCancelled is raised synchronously on the UI context after the item is
                // removed, so the status object recomputes its totals without this item.
                _uiContext.Invoke(() => DownloadCancelled.Raise(this, new DownloadQueueItemEventArgs(item)));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                throw;
            }
        }

        /// <summary>Cancels a download in the primary download queue, or a background download.
        /// Any further download will begin normally, bypassing the cancelled one.</summary>
        /// <param name="fileHandle">File handle.</param>
        public void CancelDownload(ulong fileHandle)
        {
            Logger.InfoFormat("Cancelling download (handle = {0})", fileHandle);

            // DownloadNextItem runs on every path, including an unknown handle. A failure or
            // cancel therefore never leaves the primary queue idle while spinning.
            try
            {
                // Look in the background download queue
                DownloadQueueItem item =
                    _backgroundDownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);
                if (item != null)
                {
                    item.Status = DownloadItemStatus.Cancelled;
                    Logger.InfoFormat("Cancelling background download (handle = {0})", fileHandle);
                    _steamFacade.CancelDownload(item.SteamFileIdentity.FileHandle);
                    _backgroundDownloadQueue.Remove(item);
                    DownloadNextItem();
                    return;
                }

                // Look in the primary download queue
                item =
                    DownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == fileHandle);

                if (item == null)
                {
                    Logger.WarnFormat("No download to cancel (handle = {0})", fileHandle);
                    DownloadNextItem();
                    return;
                }
                item.Status = DownloadItemStatus.Cancelled;
                _steamFacade.CancelDownload(fileHandle);
                _primaryDownloadQueue.Remove(item);

                _uiContext.Invoke(() => DownloadCancelled.Raise(this, new DownloadQueueItemEventArgs(item)));

                DownloadNextItem();
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                throw;
            }
        }

        /// <summary>Cancels all items in the primary download queue.</summary>
        public void CancelAllDownload()
        {
            // The handles are copied to a list first, so the queue is not being enumerated while
            // CancelDownloadCore removes items from it. Only Queued and in-progress items are
            // cancelled; finished ones stay.
            foreach (ulong fileHandle in
                (from t in DownloadQueue
                where t.Status == DownloadItemStatus.DownloadInProgress || t.Status == DownloadItemStatus.Queued
                select t
                into i
                select i.SteamFileIdentity.FileHandle).ToList()
                     )
            {
                CancelDownloadCore(fileHandle);
            }

            DownloadNextItem();
        }

        /// <summary>Begins download of the next item in the primary download queue if there is no item currently being downloaded.</summary>
        private void DownloadNextItem()
        {
            // Returns while held or while a primary item is downloading, which keeps primary
            // downloads to one at a time.
            if (!IsSpinning || DownloadQueue.IsAnyDownloading)
            {
                return;
            }

            DownloadQueueItem dlQueueItem = DownloadQueue.GetNext();
            if (dlQueueItem != null)
            {
                // Marked in progress before the event is raised and the facade is called, so
                // handlers see the item as the running one. The event is raised on the calling
                // thread, not through the UI context.
                dlQueueItem.Status = DownloadItemStatus.DownloadInProgress;
                CurrentDownloadItemChanged.Raise(this, new DownloadQueueItemEventArgs(dlQueueItem));
                _steamFacade.StartDownloadByIdentity(dlQueueItem.SteamFileIdentity,
                                                    dlQueueItem.DestinationFolderPath);
            }
            else
            {
                // No next item: the queue, including finished items, is cleared and the status is
                // reset, so the next batch counts from empty.
                Reset();
            }
        }

        private void Reset()
        {
            _primaryDownloadQueue.Clear();
            _uiContext.Invoke(() => CurrentStatus.Reset());
        }


        /// <summary>
        /// Checks the primary queue only; background items are not reported.
        /// </summary>
        public bool IsQueued(ulong fileHandle)
        {
            return DownloadQueue.Contains(fileHandle);
        }

        /// <summary>
        /// Progress for a handle that is not in the primary queue, such as a background item, is
        /// ignored. The status object handles the same message and writes the same field.
        /// </summary>
        private void UpdateDownloadInfo(DownloadProgressArg e)
        {
            DownloadQueueItem item =
                _primaryDownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == e.FileHandle);
            if (item == null)
            {
                return;
            }
            item.BytesDownloaded = e.Done;
        }

        /// <summary>Enqueues the specified item for background download.</summary>
        /// <param name="steamFileIdentity">The Steam file identity.</param>
        /// <param name="destinationFolderPath">The destination folder path.</param>
        public void EnqueueItemForBackgroundDownload(SteamFileIdentity steamFileIdentity,
                                                     string destinationFolderPath)
        {
            if (steamFileIdentity == null)
            {
                throw new ArgumentNullException("steamFileIdentity");
            }

            // Built with an empty display name and a zero total size. Unlike the overload that
            // takes an item, this path does not reject a zero size.
            var backgroundItem = new DownloadQueueItem(steamFileIdentity, "", 0, destinationFolderPath);

            // A handle already Queued or downloading in the background is ignored. An entry with
            // the same handle in any other status does not block a new one.
            if (_backgroundDownloadQueue.Any(
                t => t.SteamFileIdentity.FileHandle == steamFileIdentity.FileHandle &&
                     (t.Status == DownloadItemStatus.DownloadInProgress || t.Status == DownloadItemStatus.Queued)))
            {
                return;
            }

            Logger.InfoFormat("Enqueued for bakground download (handle = {0}, publishedId = {1}, path = {2})",
                steamFileIdentity.FileHandle, steamFileIdentity.PublishedId, destinationFolderPath);

            _backgroundDownloadQueue.Add(backgroundItem);

            backgroundItem.Status = DownloadItemStatus.Queued;
            // Started at once, bypassing Spin/Hold and the one-at-a-time rule of the primary
            // queue.
            _steamFacade.StartDownloadByIdentity(steamFileIdentity, destinationFolderPath);
        }


        /// <summary>Enqueues the specified item for background download.</summary>
        /// <param name="item">The item.</param>
        public void EnqueueItemForBackgroundDownload(DownloadQueueItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // A zero BytesTotal marks the caller's item Invalid and throws before anything is
            // queued.
            if (item.BytesTotal == 0)
            {
                item.Status = DownloadItemStatus.Invalid;
                throw new InvalidOperationException("Steam download manager can't download file with zero length.");
            }

            // Same duplicate rule as the other overload: only a Queued or in-progress entry with
            // this handle prevents enqueueing.
            DownloadQueueItem backgroundItem =
                _backgroundDownloadQueue.FirstOrDefault(
                    t => t.SteamFileIdentity.FileHandle == item.SteamFileIdentity.FileHandle);
            if (backgroundItem != null)
            {
                if (backgroundItem.Status == DownloadItemStatus.Queued ||
                    backgroundItem.Status == DownloadItemStatus.DownloadInProgress)
                {
                    return;
                }
            }

            // The caller's own instance is queued, so later status and destination changes are
            // visible through the caller's reference.
            _backgroundDownloadQueue.Add(item);

            item.Status = DownloadItemStatus.Queued;
            _steamFacade.StartDownloadByIdentity(item.SteamFileIdentity, item.DestinationFolderPath);
        }
    }
}
