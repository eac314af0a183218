/*
 * Aggregates download progress for display: item counts, sizes, the current item name and a
 * percentage, each stored as a notifying property. It listens to the manager's current-item,
 * completed and cancelled events and to file progress messages. Each of these recomputes every
 * total in UpdateProgress from the primary queue and the UgcItems dictionary. Reset zeroes the
 * displayed values, and the manager calls it when it has no next item to start.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using log4net;
using Launcher.Steam.Messages;
using SharedResources;
using SteamLayerWrap;
using Utils;
using Utils.Messaging;

namespace Launcher.Steam
{
    [DebuggerDisplay(
        "SteamDownloadManagerStatus: {Name}, IsDownloading={IsDownloading}, DownloadProgress={DownloadProgress}")]
    internal class SteamDownloadManagerStatus : SharedResources.ObservableObject, ISteamDownloadManagerStatus, INotifyPropertyChanged
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly NotifyingProperty<int> CurrentDownloadNumberProperty = N.Create("CurrentDownloadNumber", 0);
        private readonly NotifyingProperty<double> DownloadProgressProperty = N.Create("DownloadProgress", 0.0);
        private readonly NotifyingProperty<ulong> TotalSizeProperty = N.Create("TotalSize", (ulong)0);
        private readonly NotifyingProperty<ulong> DownloadedSizeProperty = N.Create("DownloadedSize", (ulong)0);
        private readonly NotifyingProperty<bool> IsDownloadingProperty = N.Create("IsDownloading", false);

        private readonly NotifyingProperty<string> CurrentItemNameProperty = N.Create("CurrentItemName", (string) null);
        private readonly NotifyingProperty<int> TotalDownloadsProperty = N.Create("TotalDownloads", 0);
        private readonly SteamDownloadManager _manager;
        private readonly ILauncherSteamFacade _facade;
        private readonly IMediator _mediator;

        public SteamDownloadManagerStatus([NotNull] SteamDownloadManager manager, [NotNull] ILauncherSteamFacade facade, [NotNull] IMediator mediator)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }

            _manager = manager;
            _facade = facade;
            _mediator = mediator;

            // The manager raises these events itself, while the status object reads the manager's
            // queues, so both objects must stay alive together.
            _manager.CurrentDownloadItemChanged += ManagerOnCurrentDownloadItemChanged;
            _manager.DownloadCompleted += ManagerOnDownloadCompleted;
            _manager.DownloadCancelled += ManagerOnDownloadCancelled;

            _mediator.Register<UgcDownloadStartedMessage>(this, OnUgcDownloadStarted);
            _mediator.Register<UgcDownloadCompleteMessage>(this, OnDownloadComplete);
            _mediator.Register<UgcDownloadProgressChangedMessage>(this, OnUgcDownloadProgressChanged);
            // The manager handles the same progress message. This handler writes BytesDownloaded
            // itself before recomputing, so the order in which the mediator calls the two handlers
            // does not change the result.
            _mediator.Register<FileDownloaderDownloadProgressChangedMessage>(this, FacadeOnDownloadProgressChanged);
        }

        private void OnDownloadComplete(UgcDownloadCompleteMessage m)
        {
            var eventArgs = m.Args;

        }

        private void OnUgcDownloadProgressChanged(UgcDownloadProgressChangedMessage m)
        {
            var eventArgs = m.Args;
        }

        private void OnUgcDownloadStarted(UgcDownloadStartedMessage m)
        {
            var eventArgs = m.Args;


        }

        private void ManagerOnDownloadCancelled(object sender, DownloadQueueItemEventArgs downloadQueueItemEventArgs)
        {
            // The item has already been removed from the queue, so the recomputation no longer
            // counts it.
            downloadQueueItemEventArgs.Item.Status = DownloadItemStatus.Cancelled;
            DecreaseDownload(downloadQueueItemEventArgs.Item.BytesDownloaded, downloadQueueItemEventArgs.Item.BytesTotal);
        }

        private void ManagerOnDownloadCompleted(object sender, SteamDownloadCompleteEventArgs e)
        {
            UpdateProgress();
            // Resets only when the primary queue is empty after a completion. Finished primary
            // items stay queued until the manager clears them.
            if (_manager.DownloadQueue.Count == 0)
            {
                Reset();
            }
        }

        private void ManagerOnCurrentDownloadItemChanged(object sender, DownloadQueueItemEventArgs e)
        {
            if (e.Item == null)
                return;

            // 1-based position of the item in the primary queue, so the third entry gives 3. An
            // item that is not in the queue gives 0, because IndexOf returns -1.
            CurrentDownloadNumber = _manager.DownloadQueue.ToList().IndexOf(e.Item) + 1;
            CurrentItemName = e.Item.DisplayName;
            UpdateProgress();
        }

        private void ManagerOnDownloadItemQueued(object sender, System.EventArgs eventArgs)
        {
            UpdateProgress();
        }

        private void FacadeOnDownloadProgressChanged(FileDownloaderDownloadProgressChangedMessage m)
        {
            DownloadProgressArg e = m.Args;
            DownloadQueueItem item =
                _manager.DownloadQueue.FirstOrDefault(d => d.SteamFileIdentity.FileHandle == e.FileHandle);
            if (item == null)
                return;
            item.BytesDownloaded = e.Done;
            UpdateProgress();
        }

        /// <summary>
        /// The setter drives IsDownloading: zero clears it, and any other count sets it.
        /// </summary>
        public int TotalDownloads
        {
            get { return GetValue(TotalDownloadsProperty); }
        set
            {
                SetValue(TotalDownloadsProperty, value, false);
                if (value == 0)
                {
                    IsDownloading = false;
                    return;
                }
                if (!IsDownloading)
                {
                    IsDownloading = true;
                }
            }
        }

        public bool IsDownloading
        {
            get { return GetValue(IsDownloadingProperty); }
            set { SetValue(IsDownloadingProperty, value); }
        }

        public int CurrentDownloadNumber
        {
            get { return GetValue(CurrentDownloadNumberProperty); }
            set { SetValue(CurrentDownloadNumberProperty, value); }
        }

    [UsedImplicitly]
        public double DownloadProgress
        {
            get { return GetValue(DownloadProgressProperty); }
            private set { SetValue(DownloadProgressProperty, value); }
        }

        public ulong TotalSize
        {
            get { return GetValue(TotalSizeProperty); }
            set { SetValue(TotalSizeProperty, value); }
        }

        public string CurrentItemName
        {
            get { return GetValue(CurrentItemNameProperty); }
            set { SetValue(CurrentItemNameProperty, value); }
        }

        public ulong DownloadedSize
        {
            get { return GetValue(DownloadedSizeProperty); }
            set { SetValue(DownloadedSizeProperty, value); }
        }

        private void UpdateProgress()
        {
            // Finished items count at their full size, others at the bytes received so far. For
            // example, a finished 100-byte item plus 30 of 200 bytes gives 130. The sums are taken
            // as long and cast back.
            DownloadedSize =
                (ulong)
                    (_manager.DownloadQueue.Where(t => t.Status != DownloadItemStatus.Downloaded).Sum(t => (long) t.BytesDownloaded)
                     + _manager.DownloadQueue.Where(t => t.Status == DownloadItemStatus.Downloaded).Sum(t => (long) t.BytesTotal));
            // UGC items add their received bytes only while not Downloaded; finished UGC items add
            // nothing here, but their size still enters TotalSize.
            DownloadedSize +=
                _manager.UgcItems.Where(t => t.Value.Status != DownloadItemStatus.Downloaded).Select(t => t.Value.BytesDownloaded).Aggregate((ulong)0, (a, b) => a + b);
            // Counts every primary item whatever its status, plus every UGC entry.
            TotalDownloads = _manager.DownloadQueue.Count() + _manager.UgcItems.Count;
            // Aggregate without a seed throws on an empty sequence, so the Any check returns 0 for
            // an empty queue.
            TotalSize =
        (_manager.DownloadQueue.Any()
             ? _manager.DownloadQueue.Select(d => d.BytesTotal).DefaultIfEmpty().Aggregate((s1, s2) => s1 + s2)
             : 0);
            TotalSize += _manager.UgcItems.Select(t => t.Value.BytesTotal).Aggregate((ulong)0, (a, b) => a + b);
            double totalSizeDouble = TotalSize;

            // Percentage from 0 to 100. For example, 130 of 300 bytes gives about 43.3.
            double totalSizeDownloadedPercents = (DownloadedSize / totalSizeDouble * 100);
            DownloadProgress = totalSizeDownloadedPercents;
        }

        private void DecreaseDownload(ulong alreadyDownloaded, ulong totalSize)
        {
            UpdateProgress();
        }

        /// <summary>
        /// Setting TotalDownloads to zero also clears IsDownloading through its setter. TotalSize
        /// is left unchanged.
        /// </summary>
        public void Reset()
        {
            CurrentDownloadNumber = 0;
            TotalDownloads = 0;
            DownloadProgress = 0.0;
            DownloadedSize = 0;
            CurrentItemName = string.Empty;
        }
    }
}
