/*
 * Tracks the download and install state of Steam workshop items behind installed extensions,
 * keeping one UgcItemStatus per published id in a synchronized list. Init0 must run first to set
 * the extension storage; Init then seeds and reconciles the list and registers mediator handlers
 * for progress, state changes, failures and manual completion. Most state paths end in
 * HandleStates, which compares a stored status with a fresh one from GetStatusFromMonitor, updates
 * extension flags and tokens, raises install and completion events, then copies the new state over
 * the old. PreloadData and SaveData carry status flags between runs as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam.Messages;
using log4net;
using SteamLayerWrap;
using Utils;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;
using IContext = Utils.Threading.IContext;
using Thread = System.Threading.Thread;

namespace Launcher.Steam {
    internal class SteamUgcDownloadManager : ISteamUgcDownloadManager, IPreloadable {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private readonly IFileSystem _fileSystem;
        private readonly IMediator _mediator;
        private readonly ILauncherSteamFacade _steamFacade;
        /// <summary>
        /// Each add path (EnsureItemExists, PreloadData, the addon-list handler) first checks for
        /// an existing entry with the same published id.
        /// </summary>
        private readonly SynchronizedCollection<UgcItemStatus> _ugcItemsList = new SynchronizedCollection<UgcItemStatus>();

        /// <summary>
        /// Ids with a pending repair download; removed when HandleStates sees the item installed or
        /// when the download request is refused.
        /// </summary>
        private readonly SynchronizedCollection<ulong> _repairList = new SynchronizedCollection<ulong>();

        public event EventHandler<UgcDownloadCompleteEventArgs> UgcDownloadComplete;
        public event EventHandler<UgcDownloadProgressArgs> UgcDownloadProgressChanged;
        public event EventHandler<UgcItemInstalledEventArgs> UgcItemInstalled;

        public event EventHandler Updated;

        private SteamExtensionStorage ExtensionStorage { get; set; }

        /// <summary>
        /// Read from the facade on every access rather than cached.
        /// </summary>
        private ISteamUgcMonitor UgcMonitor { get { return _steamFacade.UgcMonitor; } }

        public SteamUgcDownloadStatus CurrentStatus { get; private set; }

        public SynchronizedCollection<UgcItemStatus> UgcItemsList {
            get { return _ugcItemsList; }
        }

        public SteamUgcDownloadManager(
            [NotNull] ILauncherSteamFacade steamFacade,
            [NotNull] IContext uiContext,
            [NotNull] IFileSystem fileSystem, 
            [NotNull] IMediator mediator) {
            if (steamFacade == null) {
                throw new ArgumentNullException("steamFacade");
            }
            if (uiContext == null) {
                throw new ArgumentNullException("uiContext");
            }
            if (fileSystem == null) {
                throw new ArgumentNullException("fileSystem");
            }
            if (mediator == null) {
                throw new ArgumentNullException("mediator");
            }

            _steamFacade = steamFacade;
            _fileSystem = fileSystem;
            _mediator = mediator;

            // The status object gets its ExtensionStorage later, in Init0.
            CurrentStatus = new SteamUgcDownloadStatus(this, uiContext);
        }

        /// <summary>
        /// Returns false when the monitor is absent or not initialized, or when the request throws
        /// (logged as a warning); otherwise returns the monitor's answer.
        /// </summary>
        public bool ForceDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal) {
            try {
                if (_steamFacade.UgcMonitor != null && _steamFacade.UgcMonitor.IsInitialized) {
                    return _steamFacade.UgcMonitor.RequestItemDownload(publishedId, priority);
                }
            }
            catch (Exception ex) {
                Logger.Warn(ex);
            }
            return false;
        }

        /// <summary>
        /// The id joins the repair list before the request, so it is already recorded while the
        /// download is pending; a refused request removes it again and re-reads the monitor state.
        /// </summary>
        public void Repair(ExtensionInfo extension) {
            if (_steamFacade.UgcMonitor == null || !_steamFacade.UgcMonitor.IsInitialized) {
                return;
            }

            // Throws InvalidCastException for an extension whose identifier is not a
            // SteamAddonIdentifier.
            var publishedId = ((SteamAddonIdentifier)extension.Identifier).PublishId;
            _repairList.Add(publishedId);

            if (ForceDownload(publishedId)) {
                return;
            }

            _repairList.Remove(publishedId);

            GetStatusFromMonitor(publishedId);
        }

        /// <summary>
        /// Must precede Init and any mediator message, because EnsureItemExists throws
        /// InvalidOperationException while ExtensionStorage is null.
        /// </summary>
        public void Init0(SteamExtensionStorage extensionStorage) {
            if (extensionStorage == null) {
                throw new ArgumentNullException("extensionStorage");
            }
            
            Logger.Info("Steam UGC Download manager initialization 0");

            ExtensionStorage = extensionStorage;
            CurrentStatus.ExtensionStorage = extensionStorage;

        }

        /// <summary>
        /// Seeds from the argument but looks extensions up in the storage given to Init0, so both
        /// are expected to be the same storage.
        /// </summary>
        public void Init(SteamExtensionStorage extensionStorage) {

            // Iterates a snapshot so the loop is unaffected by changes to the collection; new
            // entries take TotalSize from the extension's required space.
            foreach (var extension in extensionStorage.Extensions.ToList()) {
                var identifier = (SteamAddonIdentifier) extension.Identifier;
                EnsureItemExists(identifier.PublishId);
            }

            // Reconciles every entry, including ones from PreloadData, against live monitor state;
            // the two swallowed exception types skip only the failing item.
            if (UgcMonitor.IsInitialized) {
                foreach (var item in _ugcItemsList.ToList()) {
                    try {
                        var status = GetStatusFromMonitor(item.PublishedId);
                        HandleStates(item, status);
                    }
                    catch (InvalidOperationException) {
                    }
                    catch (ArgumentOutOfRangeException) {
                    }
                }
            }

            // Handlers are registered after reconciliation, so incoming messages find the list
            // already seeded.
            _mediator.Register<UgcDownloadProgressChangedMessage>(this, OnUgcDownloadProgressChanged);
            _mediator.Register<UgcItemStatusChangedMessage>(this, UgcMonitorOnItemStateChanged);
            _mediator.Register<UgcDownloadFailedMessage>(this, UgcMonitorOnDownloadFailed);
            _mediator.Register<UgcDownloadItemCompleteMessage>(this, UgcManualDownloadComplete);

            Logger.DebugFormat("ItemStateChanged subscribed");
        }

        /// <summary>
        /// For an untracked id the comparison starts from a blank status with every flag false, so
        /// an installed item takes the install path; that temporary status is not added to the
        /// list.
        /// </summary>
        public void ForceRefreshItemState(ulong publishedId) {
            var localStatus = UgcItemsList.FirstOrDefault(t => t.PublishedId == publishedId) ?? new UgcItemStatus(publishedId);
            var currentStatus = GetStatusFromMonitor(publishedId);
            HandleStates(localStatus, currentStatus);
        }

        /// <summary>
        /// The override extension replaces the storage lookup; its id must match, though an
        /// identifier that is not a SteamAddonIdentifier passes the check.
        /// </summary>
        public void ForceRefreshItemState(ulong publishedId, ExtensionInfo overrideExtensionInfo) {

            if (overrideExtensionInfo != null) {
                var args = overrideExtensionInfo.Identifier as SteamAddonIdentifier;
                if (args != null && args.PublishId != publishedId) {
                    throw new ArgumentException("Extension doesn't match the id.", "overrideExtensionInfo");
                }
            }

            var localStatus = UgcItemsList.FirstOrDefault(t => t.PublishedId == publishedId) ?? new UgcItemStatus(publishedId);
            var currentStatus = GetStatusFromMonitor(publishedId);
            HandleStates(localStatus, currentStatus, overrideExtensionInfo);
        }

        private void UgcManualDownloadComplete(UgcDownloadItemCompleteMessage m) {
            var args = m.Args;
            Logger.InfoFormat("UGC manual download complete: pid = {0}", args.PublishedId);
        }

        /// <summary>
        /// From sets TotalSize to 0; it is reset to null here to mean unknown. Sizes are read only
        /// when IsQueued (the wrapper's update-needed flag) is set: progress 300 of 1000 gives
        /// DownloadedSize 300 and TotalSize 1000, otherwise 0 and null. The install path is read
        /// only for installed items, and a failed read leaves InstallDir null.
        /// </summary>
        private UgcItemStatus GetStatusFromMonitor(ulong publishedId) {

            var currentStatus = UgcItemStatus.From(UgcMonitor.GetItemStateDirect(publishedId));
            currentStatus.DownloadedSize = 0;
            currentStatus.TotalSize = null;

            if (currentStatus.IsQueued) {
                var progress = UgcMonitor.GetDownloadProgress(publishedId);
                currentStatus.DownloadedSize = progress.Done;
                currentStatus.TotalSize = progress.Total;
            }

            if (currentStatus.IsInstalled) {
                try {
                    var info = UgcMonitor.GetInstallInfo(publishedId);
                    currentStatus.InstallDir = info.InstallPath;
                }
                catch (Exception ex) {
                    Logger.Warn(ex);
                }
            }

            Logger.DebugFormat("GetStatus {0} - {1}", publishedId, currentStatus.TotalSize);

            return currentStatus;
        }

        /// <summary>
        /// Logs the failure details, then clears the downloading state through MarkAsFailed.
        /// </summary>
        private void UgcMonitorOnDownloadFailed(UgcDownloadFailedMessage m) {
            var args = m.Args;

            Logger.InfoFormat("UGC item download failed: pid = {0}; code = {1}; message = {2}; steamCode = {3}",
                            args.PublishedId,
                            args.ErrorCode,
                            args.ErrorMessage,
                            args.SteamErrorCode);

            MarkAsFailed(args.PublishedId);
        }

        /// <summary>
        /// The old and new states in the message are used only for logging; handling compares the
        /// stored entry with a fresh monitor read. Ids with no matching extension are ignored.
        /// </summary>
        private void UgcMonitorOnItemStateChanged(UgcItemStatusChangedMessage m) {
            var args = m.Args;

            var newStatus = UgcItemStatus.From(args.NewState);
            var oldStatus = UgcItemStatus.From(args.OldState);

            var result = EnsureItemExists(args.PublishedId);
            if (result == EnsureItemExistsResult.CanNotFindItem) {
                return;
            }

            Logger.DebugFormat("UGC Item state changed: pid = {0}; old state = {1}; newState = {2}",
                               args.PublishedId,
                               ParamToString(oldStatus),
                               ParamToString(newStatus));

            var item = GetItemInProgress(args.PublishedId);
            if (item == null) {
                Logger.ErrorFormat("UGC Item not found pid = {0}", args.PublishedId);
                return;
            }

            HandleStates(item, GetStatusFromMonitor(args.PublishedId));
        }

        /// <summary>
        /// Compact log form: i installed, u update needed, d downloading, then the install dir or
        /// "---".
        /// </summary>
        private static string ParamToString(UgcItemStatus state) {
           return string.Format("{{ i={0}; u={1}; d={2},dir={3} }}",
               state.IsInstalled,
               state.IsQueued,
               state.IsBeingDownloaded,
               state.InstallDir ?? "---");
        }


        /// <summary>
        /// Blank input is ignored. Saved flags are merged into existing entries or into new ones
        /// with unknown size; Init's reconciliation later overwrites them with monitor state when
        /// the monitor is initialized.
        /// </summary>
        public void PreloadData(string data) {
            if (String.IsNullOrWhiteSpace(data)) {
                return;
            }

            var saveData = JsonSerializerHelper.DeserializeFromString<SteamUgcData>(data);
            
            foreach (var saveItem in saveData.Items) {

                var status = _ugcItemsList.FirstOrDefault(i => i.PublishedId == saveItem.PublishedId);
                if (status == null) {
                    status = new UgcItemStatus(saveItem.PublishedId);
                    _ugcItemsList.Add(status);
                }

                status.IsBeingDownloaded = saveItem.IsDownloading;
                status.IsInstalled = saveItem.IsInstalled;
                status.IsQueued = saveItem.IsQueued;
                status.InstallDir = saveItem.InstallDir;

            }
        }

        /// <summary>
        /// Only items that are downloading, installed or queued are saved; an item with all three
        /// flags false is left out. Sizes, legacy and manual-pending flags are not written.
        /// </summary>
        public string SaveData() {
            var saveData = new SteamUgcData();

            foreach (var item in _ugcItemsList) {
                if (!(item.IsBeingDownloaded || item.IsInstalled || item.IsQueued)) {
                    continue;
                }

                saveData.Items.Add(new SteamUgcDataItem {
                    PublishedId = item.PublishedId,
                    IsDownloading = item.IsBeingDownloaded,
                    IsInstalled = item.IsInstalled,
                    IsQueued = item.IsQueued,
                    InstallDir = item.InstallDir,
                });
            }
            return JsonSerializerHelper.SerializeToString(saveData);
        }

        /// <summary>
        /// Transitions are computed from localStatus (old) to currentStatus (new) before anything
        /// changes. downloadFailed is true whenever downloading stops, whatever the reason.
        /// </summary>
        private void HandleStates(UgcItemStatus localStatus, UgcItemStatus currentStatus, ExtensionInfo overrideExtensionInfo = null) {

            if (currentStatus.FlagsDifferent(localStatus)) {
                Logger.InfoFormat("Handling state change {0} from: {2} to: {1}", localStatus.PublishedId, currentStatus, localStatus);
            } else {
                Logger.DebugFormat("Handling state change {0} from: {2} to: {1}", localStatus.PublishedId, currentStatus, localStatus);
            }
            
            var downloadFailed = localStatus.IsBeingDownloaded && !currentStatus.IsBeingDownloaded;
            var installed = !localStatus.IsInstalled && currentStatus.IsInstalled;
            var updateFinished = localStatus.IsQueued && !currentStatus.IsQueued;
            var installDirChanged = localStatus.InstallDir != currentStatus.InstallDir;
            var manualDownloadFinished = localStatus.IsManualDownloadPending && !currentStatus.IsManualDownloadPending;

            // ext is null when no extension with a Steam identifier carries this id; the
            // extension-specific steps below are then skipped.
            var ext = overrideExtensionInfo ?? FindExtension(localStatus.PublishedId);

            // An installed non-legacy item whose storage is still marked as not UGC is switched to
            // UGC; in this branch the assigned value is always true.
            if (ext != null && currentStatus.IsInstalled && !currentStatus.IsLegacyItem) {
                var storage = (ext.StorageInfo as SteamStorageInfo);
                if (storage != null && !storage.IsUgcContent) {
                    storage.IsUgcContent = !currentStatus.IsLegacyItem;
                    Logger.InfoFormat("Legacy {0} was updated to UGC item.", localStatus.PublishedId);
                }
            }

            // Install handling runs when the item became installed, its directory changed while
            // installed, a manual download finished while installed, or the monitor reports
            // installed while the extension does not. Order: leave the repair list, raise
            // UgcDownloadComplete and Updated through MarkAsComplete, then UgcItemInstalled.
            if (installed || (currentStatus.IsInstalled && installDirChanged) || (currentStatus.IsInstalled && manualDownloadFinished) || (ext != null && currentStatus.IsInstalled && !ext.IsInstalled)) {
                Logger.InfoFormat("Item was installed: {0}", localStatus.PublishedId);
                _repairList.Remove(localStatus.PublishedId);

                MarkAsComplete(localStatus.PublishedId, currentStatus.InstallDir);

                UgcItemInstalled.Raise(this, new UgcItemInstalledEventArgs {
                    PublishedId = currentStatus.PublishedId,
                    DestinationPath = currentStatus.InstallDir
                });
            }

            if (ext != null) {
                // The Downloading token is adjusted only while downloading: added once bytes have
                // arrived, removed while the count is zero.
                if (currentStatus.IsBeingDownloaded) {
                    if (currentStatus.DownloadedSize > 0) {
                        ext.AddToken(CommandTokens.Downloading);
                    } else {
                        ext.RemoveToken(CommandTokens.Downloading);
                    }
                }

                ext.IsQueuedForProcessing = currentStatus.IsQueued;

                // Installed, downloading just stopped and an update still needed marks an update
                // available for non-legacy items; |= never clears an existing true.
                if (currentStatus.IsInstalled && downloadFailed && currentStatus.IsQueued) {
                    ext.IsUpdateAvailable |= !currentStatus.IsLegacyItem;
                }

                // An installed legacy item with no update needed has its update-available flag
                // cleared.
                if (currentStatus.IsInstalled && !currentStatus.IsQueued && currentStatus.IsLegacyItem) {
                    ext.IsUpdateAvailable = false;
                }

                // The update-needed flag clearing on an installed item that is not downloading
                // counts as a finished update.
                if (currentStatus.IsInstalled && updateFinished && !currentStatus.IsBeingDownloaded) {
                    ext.WasUpdated = true;
                }

                if (downloadFailed) {
                    ext.RemoveToken(CommandTokens.Downloading);
                }
            }

            // The stored status is overwritten only here, so every transition test above saw the
            // old values.
            localStatus.UpdateFrom(currentStatus);
            OnUpdate();
        }

        [CanBeNull]
        private ExtensionInfo FindExtension(ulong publishedId) {
            // Searches a snapshot, skips identifiers that are not SteamAddonIdentifier, and
            // returns the first match.
            return ExtensionStorage.Extensions.ToList().FirstOrDefault(t => t.Identifier is SteamAddonIdentifier && ((SteamAddonIdentifier)t.Identifier).PublishId == publishedId);
        }

        /// <summary>
        /// Drops tracked items missing from the incoming list and adds new ones. Each new id is
        /// read twice; the second copy has IsInstalled forced false and serves as the previous
        /// state, so an already installed item goes through install handling and its events. An
        /// ArgumentException skips only that id.
        /// </summary>
        private void SteamFacadeOnAddonListChanged(AddonListChangedMessage m) {
            var args = m.Args;

            var incoming = new HashSet<ulong>(args.List.Select(t => t.PublishedId));
            var current = new HashSet<ulong>(_ugcItemsList.Select(t => t.PublishedId));

            _ugcItemsList.RemoveWhere(item => !incoming.Contains(item.PublishedId));

            var toAdd = incoming.Except(current);

            foreach (var id in toAdd) {
                Logger.InfoFormat("Adding UGC item {0}", id);

                try {
                    var status = GetStatusFromMonitor(id);

                    var prevStatus = GetStatusFromMonitor(id);
                    prevStatus.IsInstalled = false;
                    _ugcItemsList.Add(status);
                    HandleStates(prevStatus, status);
                }
                catch (ArgumentException ex) {
                    Logger.Warn(ex);
                } 
            }
            OnUpdate();
            
        }

        /// <summary>
        /// Ids without a matching extension are ignored; otherwise the downloading flag is cleared
        /// and UgcDownloadComplete then Updated are raised.
        /// </summary>
        private void MarkAsComplete(ulong publishedId, string destination) {
            Logger.DebugFormat("Download completed: PID = {0}, Destination = {1}", publishedId, destination);

            var result = EnsureItemExists(publishedId);
            if (result == EnsureItemExistsResult.CanNotFindItem) {
                return;
            }

            var status = GetItemInProgress(publishedId);
            if (status != null) {
                status.IsBeingDownloaded = false;
            }

            UgcDownloadComplete.Raise(this, new UgcDownloadCompleteEventArgs(publishedId, destination));

            OnUpdate();
        }

        /// <summary>
        /// Tells callers whether an id is tracked, possibly after being added from extension
        /// storage.
        /// </summary>
        private enum EnsureItemExistsResult {
            ItemExists,
            CanNotFindItem
        }

        private void OnUpdate() {
            Updated.Raise(this, EventArgs.Empty);
        }

        [CanBeNull]
        private UgcItemStatus GetItemInProgress(ulong pid) {
            var status = _ugcItemsList.FirstOrDefault(t => t.PublishedId == pid);
            return status;
        }

        /// <summary>
        /// Throws until Init0 has run. An id already tracked returns ItemExists; otherwise an entry
        /// is created from the matching extension, with its required space as TotalSize, and an id
        /// with no extension gives CanNotFindItem.
        /// </summary>
        private EnsureItemExistsResult EnsureItemExists(ulong pid) {
            if (ExtensionStorage == null) {
                throw new InvalidOperationException("ExtensionStorage");
            }

            var item = GetItemInProgress(pid);
            if (item != null) {
                return EnsureItemExistsResult.ItemExists;
            }

            // Casts each identifier it checks to SteamAddonIdentifier, unlike FindExtension, which
            // skips other identifier types.
            var ext = ExtensionStorage.Extensions.FirstOrDefault(t => ((SteamAddonIdentifier)t.Identifier).PublishId == pid);
            if (ext == null) {
                return EnsureItemExistsResult.CanNotFindItem;
            }

            var status = new UgcItemStatus(pid, ext.FileSystemSpaceRequired);
            _ugcItemsList.Add(status);
            return EnsureItemExistsResult.ItemExists;
        }

        private void OnUgcDownloadProgressChanged(UgcDownloadProgressChangedMessage m) {
            var args = m.Args;
            MarkAsDownloading(args.PublishedId, args.Progress);
        }

        /// <summary>
        /// Stores the progress and sets the downloading flag for a tracked id; the progress event
        /// is raised only when an extension is found, while Updated is raised for any tracked id.
        /// </summary>
        private void MarkAsDownloading(ulong publishedId, DownloadProgressWrap progress) {
            Logger.DebugFormat("Download progress changed: PID = {0}, {1} B / {2} B", publishedId, progress.Done, progress.Total);

            var result = EnsureItemExists(publishedId);
            if (result == EnsureItemExistsResult.CanNotFindItem) {
                return;
            }

            var ext = FindExtension(publishedId);
            var status = GetItemInProgress(publishedId);
            if (status != null) {
                status.DownloadedSize = progress.Done;
                status.TotalSize = progress.Total;
                status.IsBeingDownloaded = true;
            }

            if (ext != null) {
                UgcDownloadProgressChanged.Raise(this, new UgcDownloadProgressArgs(publishedId, progress, ext));
            }
            OnUpdate();
        }

        /// <summary>
        /// Returns without effect when Init0 has not run or the id is null, instead of throwing as
        /// EnsureItemExists does.
        /// </summary>
        private void MarkAsFailed(uint? publishedId) {
            if (ExtensionStorage == null) {
                return;
            }

            if (!publishedId.HasValue) {
                return;
            }

            var result = EnsureItemExists(publishedId.Value);
            if (result == EnsureItemExistsResult.CanNotFindItem) {
                return;
            }

            var status = GetItemInProgress(publishedId.Value);
            if (status != null) {
                // Clears the downloading flag and removes the extension's Downloading token.
                status.IsBeingDownloaded = false;
            }

            var ext = FindExtension(publishedId.Value);
            
            if (ext != null) {
                ext.RemoveToken(CommandTokens.Downloading);
            }

            OnUpdate();
        }
    }
}
