/*
 * Keeps the launcher's list of Steam Workshop mods in step with the user's Steam subscriptions and
 * mirrors the downloaded workshop content into the launcher's mod folder. Once Steam is
 * initialized, a ten-second timer calls RequestExtensionListUpdate, which reads the subscribed
 * item details and keeps only items tagged "Mod". It hands them to a list processor and a list
 * updater, which add, update or remove ExtensionInfo entries in one shared observable collection.
 * UGC download events put sync work on a task queue, where InnerSyncHelper moves directories,
 * copies changes and recomputes hashes and signatures. RunAsync drives startup: it waits briefly
 * for the first refresh, resubscribes broken legacy items, runs a preventive sync of every
 * installed mod and then starts the queues. The nested serializer saves the collection and the
 * auto-load list as JSON and restores them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Messages;
using log4net;
using SteamLayerWrap;
using Utils;
using Utils.GameData;
using Utils.IO;
using Utils.Messaging;
using Utils.Mapper;
using Utils.Threading;
using Utils.Threading.Tasks;
using Timeout = System.Threading.Timeout;
using Timer = System.Timers.Timer;

namespace Launcher.Extensions
{
    /// <summary>
    /// Serves as the Steam-backed extension storage, as the async preload target, and as the
    /// back-reference that its nested helpers use to reach its private state.
    /// </summary>
    internal class SteamExtensionStorage : ISteamExtensionStorage, IExtensionStorage, IAsyncPreloadable, IDisposable
    {
        #region static

        private static readonly ILog Logger = LogManager.GetLogger(@"SteamExtensionStorage");

        #endregion

        #region readonly fields

        /// <summary>
        /// Extensions to be loaded once their download finishes. AddExtension adds to it,
        /// DeleteAddon removes from it, and it is saved as MarkAsLoadedAfterDownload. It is a
        /// synchronized collection because refreshes run on thread-pool threads.
        /// </summary>
        private readonly SynchronizedCollection<ExtensionInfo> _autoLoadAfterDownload = new SynchronizedCollection<ExtensionInfo>();
        private readonly AsyncLock _contentListAsyncLock = new AsyncLock();
        /// <summary>
        /// Checked by RaiseExtensionListChanged; ExtensionListChanged is raised only while this is
        /// true.
        /// </summary>
        private readonly bool _isUpdateEnabled = true;
        /// <summary>
        /// The single store behind Extensions, the search methods and the serializer. Readers take
        /// snapshots with ToSyncArray or ToList so they never enumerate it while it changes.
        /// </summary>
        private readonly ObservableExtensionsCollection _observableExtensionsFromSteam = new ObservableExtensionsCollection();
        /// <summary>
        /// Runs post-download synchronization tasks, each tagged with its extension, so FindInQueue
        /// can tell whether a mod already has sync work pending. RunAsync cancels what was queued
        /// during startup before it starts the queue.
        /// </summary>
        private readonly TaskQueue _syncTaskQueue = new TaskQueue();
        /// <summary>
        /// Replaceable through the ModIntegrityChecker property, whose setter rejects null, so
        /// CheckExtensionIntegrity always has a checker.
        /// </summary>
        private IModIntegrityChecker _modIntegrityChecker = new ModIntegrityChecker();
        /// <summary>
        /// Prevent around UGC list questioning concurrency.
        /// </summary>
        private readonly AsyncLock _refreshAsyncLock = new AsyncLock();
        private readonly BisignRegistry _bisignRegistry;
        private readonly IExtensionListUpdater _extensionListUpdater;
        private readonly IFileSystemServicesContainer _fileSystemServices;
        private readonly InnerSyncHelper _innerSyncHelper;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IMediator _mediator;
        private readonly IModPropertyUpdater _modPropertyUpdater;
        private readonly PboRegistry _pboRegistry;
        private readonly SteamExtensionStorageSerializer _sesSerializer;
        private readonly SteamExtensionStorageSettings _settings;
        private readonly ISteamDownloadManager _steamDownloadManager;
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly ISteamUgcDownloadManager _steamUgcManager;
        private readonly ISubscribeContentListProcessor _subscribeContentListProcessor;
        private readonly IThumbnailProcessorForSes _thumbnailProcessor;
        private readonly SteamDownloadWatchDog _watchDog;
        /// <summary>
        /// Made one-shot by stopping itself in its first tick, which starts the watchdog one second
        /// after Steam initializes.
        /// </summary>
        private DispatcherTimer _delayedTimer;
        /// <summary>
        /// The subscription set from the last refresh that reached its end. It stays null until
        /// then, so the first complete refresh always processes the list.
        /// </summary>
        private ISet<ulong> _subscribedItemsIds;
        private bool _isFirstTime = true;
        /// <summary>
        /// Set only inside the refresh lock and cleared in its finally block.
        /// RequestExtensionListUpdate also reads it without the lock to drop calls while a refresh
        /// is running.
        /// </summary>
        private bool _isRefreshing;

        #endregion

        #region events

        /// <summary>
        /// Raised after a sync that copied changes, and again for each mod during the preventive
        /// signature and hash passes.
        /// </summary>
        public event EventHandler<ModSynchronizedArgs> ModSynchronized;

        /// <summary>
        /// Raised by PostSyncAsync when a mod that was not installed before the sync passes the
        /// integrity check afterwards.
        /// </summary>
        public event EventHandler<ModSynchronizedArgs> ModInstalled;

        /// <summary>
        /// Raised with the legacy items that still report a failed upgrade after
        /// DetectedWronglyConvertedItemsAsync has resubscribed them.
        /// </summary>
        public event EventHandler<SteamFailedUpgradeEventArgs> SteamLegacyItemsUpgradeFailed;

        #endregion

        /// <summary>
        /// Raised through RaiseExtensionListChanged after a refresh changes the list, after a
        /// removal, and when an author name is updated.
        /// </summary>
        public event EventHandler ExtensionListChanged;
        /// <summary>
        /// Raised once, as the last step of RunAsync.
        /// </summary>
        public event EventHandler Started;
        public IModIntegrityChecker ModIntegrityChecker
        {
            get { return _modIntegrityChecker; }
            set
            {
                if (value == null) throw new ArgumentNullException(@"value");
                _modIntegrityChecker = value;
            }
        }
        public event EventHandler<RepairEventArgs> RepairComplete;
        public virtual IExtensionManager Owner { get; set; }
        /// <summary>
        /// Written by the owner and read only here, as the running-game flag that
        /// ProcessContentListAsync passes to the list processor and updater.
        /// </summary>
        public virtual bool IsDayZRunning { private get; set; }
        /// <summary>
        /// Returns a snapshot array, so callers may enumerate it while refreshes change the
        /// underlying collection.
        /// </summary>
        public virtual IEnumerable<ExtensionInfo> Extensions
        {
            get { return _observableExtensionsFromSteam.ToSyncArray(); }
        }

        public virtual bool CanRepairExtension
        {
            get { return true; }
        }

        public virtual bool CanRemoveExtension
        {
            get { return true; }
        }

        public bool IsPreloaded { get; private set; }
        public bool IsRunning { get; private set; }
        /// <summary>
        /// Set to SesStatus.Preloaded by IAsyncPreloadable.PreloadData; no other code shown here
        /// changes it.
        /// </summary>
        public SesStatus Status { get; private set; }

        /// <summary>
        /// Manual-reset signal meaning "a refresh ran to completion". It is set at the end of
        /// RequestExtensionListUpdate and awaited by RunAsync. DetectedWronglyConvertedItemsAsync
        /// resets it so that it stays unsignaled until the next complete refresh.
        /// </summary>
        private readonly EventWaitHandle _contentListChangeEventWaitHandle = new ManualResetEvent(false);

        public ModSignatureCalculator ModSignatureCalculator
        {
            get { return (_modSignatureCalculator); }
        }

        /// <summary>
        /// Built once from the two registries in the constructor and used for the preventive
        /// signature pass. PostSyncAsync creates its own calculator from the same registries.
        /// </summary>
        private readonly ModSignatureCalculator _modSignatureCalculator;

        /// <summary>
        /// Wires this storage to the Steam services: it subscribes to their events, gives the
        /// download manager a back-reference, registers with the mediator, and only then builds the
        /// helper objects, which themselves read fields of this instance. The file system services,
        /// settings and both registries are stored without null checks.
        /// </summary>
        public SteamExtensionStorage(
            [NotNull] ILauncherSteamFacade steamFacade, 
            [NotNull] ISteamDownloadManager steamDownloadManager,
            [NotNull] ISteamUgcDownloadManager steamUgcManager,
            [NotNull] IFileSystemServicesContainer fileSystemServices,
            [NotNull] SteamExtensionStorageSettings settings,
            [NotNull] IMediator mediator,
            PboRegistry pboRegistry, 
            BisignRegistry bisignRegistry, 
            [NotNull] ILoadedExtensionsManager loadManager)
        {
            #region params validation

            if (steamFacade == null) throw new ArgumentNullException(@"steamFacade");
            if (steamDownloadManager == null) throw new ArgumentNullException(@"steamDownloadManager");
            if (steamUgcManager == null) throw new ArgumentNullException(@"steamUgcManager");
            if (mediator == null) throw new ArgumentNullException(@"mediator");
            if (loadManager == null) throw new ArgumentNullException(@"loadManager");

            #endregion

            _steamFacade = steamFacade;
            // SteamInitialized starts the watchdog delay, the periodic refresh timer and the first
            // list refresh.
            _steamFacade.SteamInitialized += SteamFacadeOnSteamInitialized;

            _steamDownloadManager = steamDownloadManager;
            _steamDownloadManager.BackgroundDownloadCompleted += SteamDownloadManagerOnBackgroundDownloadCompleted;
            // Lets the download manager call back into this storage.
            _steamDownloadManager.ExtensionStorage = this;

            _steamUgcManager = steamUgcManager;
            _steamUgcManager.UgcDownloadProgressChanged += SteamUgcManagerOnUgcDownloadProgressChanged;
            _steamUgcManager.UgcDownloadComplete += SteamDownloadManagerOnUgcDownloadComplete;

            _fileSystemServices = fileSystemServices;
            _settings = settings;
            _mediator = mediator;
            _pboRegistry = pboRegistry;
            _bisignRegistry = bisignRegistry;
            _loadManager = loadManager;
            _modSignatureCalculator = new ModSignatureCalculator(_pboRegistry, _bisignRegistry);

            // Uses _mediator, so it has to run after _mediator is assigned above.
            HookToFacade();

            _sesSerializer = new SteamExtensionStorageSerializer(this);
            // The processor and the updater each get their own ReExtensionListUpdateOperations
            // adapter, and both adapters act on this same instance.
            _subscribeContentListProcessor = new SubscribeContentListProcessor(new ReExtensionListUpdateOperations(this), _loadManager);
            _extensionListUpdater = new ExtensionListUpdater(
                new ReExtensionListUpdateOperations(this),
                _steamFacade, _steamUgcManager, loadManager);
            // Raised by the updater when a mod's directory should follow a new display name;
            // handled by ExtensionListUpdaterOnRequestModRename.
            _extensionListUpdater.RequestModRename += ExtensionListUpdaterOnRequestModRename;

            _thumbnailProcessor = new ThumbnailProcessor();
            _modPropertyUpdater = new ModPropertyUpdater();
            // Reads _settings, _steamUgcManager, the registries and _fileSystemServices through
            // its back-reference, so those fields must be assigned before any sync runs.
            _innerSyncHelper = new InnerSyncHelper(this, _modPropertyUpdater);
            _watchDog = new SteamDownloadWatchDog(_steamUgcManager);
            // When the watchdog raises NoActivitity, ForceDownloadQueuedMods tries to push one
            // queued item.
            _watchDog.NoActivitity += NoActivitity;
        }

        /// <summary>
        /// Only field initializers run here; every injected service and helper object stays null.
        /// </summary>
        protected SteamExtensionStorage()
        {
        }

        /// <summary>
        /// Renames a mod's local directory after its display name changed. It does nothing when the
        /// extension already has sync work queued, because SynchronizeModAsync moves the directory
        /// itself. Installed UGC content is also left alone, since it stays in Steam's own folder.
        /// After a move it re-checks integrity and recomputes the size, using 0 when the size is
        /// unknown.
        /// </summary>
        private async void ExtensionListUpdaterOnRequestModRename(object sender, ExtensionEventArgs e)
        {
            if (e.Extension == null) return;

            Logger.InfoFormat("Renaming extension directory: pid = {0}, name = {1}, directory = {2}", e.Extension.Identifier, e.Extension.DisplayName, e.Extension.FileSystemObject);

            if (this._syncTaskQueue.FindInQueue(e.Extension)) return;
            if (e.Extension.IsInstalled)
            {
                if (e.Extension.StorageInfo is SteamStorageInfo && ((SteamStorageInfo)e.Extension.StorageInfo).IsUgcContent) return;

                await _innerSyncHelper.MoveExtensionDirectoryAsync(e.Extension);

                CheckExtensionIntegrity(e.Extension);
                e.Extension.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(e.Extension.FileSystemObject) ?? 0UL;
            }
        }

        /// <summary>
        /// Watchdog callback: with no download activity, it tries to restart queued downloads.
        /// </summary>
        private void NoActivitity(object sender, EventArgs eventArgs)
        {
            ForceDownloadQueuedMods();
        }

        /// <summary>
        /// The null checks let an instance made by the protected constructor be disposed.
        /// </summary>
        public void Dispose()
        {
            if (_watchDog != null) _watchDog.Stop();
            if (_mediator != null)
            {
                _mediator.Unregister<AddonListChangedMessage>(this, SteamFacadeOnContentListChanged);
            }
        }

        /// <summary>
        /// Startup sequence: initialize the UGC manager, wait up to one second for a complete
        /// refresh, repair legacy items if one arrived, preventively sync all mods, drop startup
        /// sync tasks, nudge queued downloads, then start the download and sync queues and raise
        /// Started.
        /// </summary>
        public async Task RunAsync()
        {
            // Init0 runs before any refresh is known to have finished; the full Init call waits
            // for the refresh signal.
            _steamUgcManager.Init0(this);
            
            Logger.Info("Wait for content list changed...");
            // Only a refresh that runs to its end sets this handle. Example: if Steam is offline
            // at startup, the wait times out after one second and the postponed branch below takes
            // over.
            var signaled = await _contentListChangeEventWaitHandle.ToTask(TimeSpan.FromSeconds(1));
            if (signaled)
            {
                Logger.Info("Init Steam UGC Manager...");
                _steamUgcManager.Init(this);
                Logger.Info("Detecting unconverted Steam items...");
                await DetectedWronglyConvertedItemsAsync();
            }
            else
            {
                Logger.Info("Waiting for content list changed timeouted.");
            }

            Logger.Info("Preventive sync...");
            await PreventivelySynchronizeAllModsAsync();

            // Download-complete events during startup may have queued sync tasks. The preventive
            // sync has just handled every installed mod, so those tasks are dropped before the
            // queue is started.
            _syncTaskQueue.CancelAll();
            ForceDownloadQueuedMods();

            if (!signaled)
            {
                // Fire-and-forget: it waits without a time limit for the first complete refresh,
                // then runs the Init call that was skipped above. The legacy-item check is not
                // repeated on this path.
                Task.Run(async () =>
                {
                    if (await _contentListChangeEventWaitHandle.ToTask(Timeout.InfiniteTimeSpan))
                    {
                        Logger.Info("(Postponed) Init Steam UGC Manager...");
                        _steamUgcManager.Init(this);
                    }
                    return;
                }).Forget();
            }

            Logger.Info("Spinning queues...");
            // Starts the download manager and queues any missing preview images, then lets the
            // sync queue begin processing.
            PushDownloadQueue();
            _syncTaskQueue.Start();
            IsRunning = true;
            Started.Raise(this, EventArgs.Empty);
        }

        #region methods

        /// <summary>
        /// User-initiated removal, which also unsubscribes on Steam. RemoveAddonCore throws
        /// InvalidOperationException when Steam is offline.
        /// </summary>
        public void RemoveExtension(ExtensionInfo extension)
        {
            RemoveAddonCore(extension, unsubscribe: true);
        }

        /// <summary>
        /// Repair first asks Steam for a high-priority forced download. If that is accepted, the
        /// repair goes through the normal download-complete and sync path. Otherwise it syncs from
        /// the existing install directory, or only re-checks integrity when no status is known. The
        /// cast throws if the identifier is not a SteamAddonIdentifier.
        /// </summary>
        public async void RepairExtension(ExtensionInfo extension)
        {
            var id = (SteamAddonIdentifier)extension.Identifier;

            if (!_steamUgcManager.ForceDownload(id.PublishId, DownloadPriority.High))
            {
                var status = _steamUgcManager.GetStatusForExtension(extension);
                if (status != null)
                {
                    // The item is on disk, so a direct sync from its install directory rebuilds
                    // the local copy, and integrity is checked again afterwards.
                    if (status.IsInstalled && !string.IsNullOrWhiteSpace(status.InstallDir))
                    {
                        var wasSynchronized = await _innerSyncHelper.SynchronizeModAsync(extension, status.InstallDir);
                        CheckExtensionIntegrity(extension);
                        RepairComplete.Raise(this, new RepairEventArgs(extension));

                        if (wasSynchronized) ModSynchronized.Raise(this, new ModSynchronizedArgs(extension));
                    }
                    else
                    {
                        // Steam knows the item but has nothing installed, so there is nothing to
                        // sync from; completion is reported anyway.
                        RepairComplete.Raise(this, new RepairEventArgs(extension));
                    }
                }
                else
                {
                    // download skipped and sync isn't possible we should only check the integrity
                    CheckExtensionIntegrity(extension);
                }
            }
        }

        /// <summary>
        /// Periodic refresh of the subscription list, called from the ten-second timer and on Steam
        /// initialization. It returns at once while a refresh is running or Steam is unavailable.
        /// The work runs on the thread pool under _refreshAsyncLock, and the refresh flag is
        /// checked again inside the lock because two callers can both pass the first check.
        /// </summary>
        public async void RequestExtensionListUpdate()
        {
            if (
                _isRefreshing
                || !_steamFacade.IsSteamInitialized
                || !_steamFacade.IsOnline)
            {
                return;
            }

            await Task.Run(async () =>
            {
                using (await this._refreshAsyncLock.LockAsync().ConfigureAwait(false))
                {
                    try
                    {
                        // Shutdown may be requested from another thread; the check is repeated at
                        // every step that can take long.
                        if (_isShuttingDown) return;

                        if (_isRefreshing) return;

                        _isRefreshing = true;

                        if (_steamFacade.IsSteamInitialized && _steamFacade.IsOnline)
                        {
                            var subscribedItems = _steamFacade.GetSubscribedItems();
                            // Every return inside the lock leaves the lambda before GC.Collect and
                            // the handle Set below run. Only refreshes that reach the end signal
                            // _contentListChangeEventWaitHandle.
                            if (subscribedItems == null) return;

                            var subscribeItemIds = subscribedItems.ToHashSet();
                            // The heavy detail request runs only when the subscription set
                            // changed. Example: a previous set {1, 2} and a current set {2, 1} are
                            // equal, so this block is skipped; adding item 3 makes them differ and
                            // the list is reprocessed.
                            if (_subscribedItemsIds == null || _subscribedItemsIds.SetEquals(subscribeItemIds) == false)
                            {
                                var modList = new HashSet<SteamFileInfo>();
                                
                                // With no subscriptions the detail request is skipped, and the
                                // empty list is still passed to ProcessContentListAsync.
                                if (subscribeItemIds.Any())
                                {
                                    Logger.InfoFormat("NMI: Refreshing details: {0}", String.Join(", ", subscribeItemIds));
                                    // Requests metadata, children and key-value tags for all
                                    // subscribed ids in one call.
                                    UgcDetailReply detailReply = await _steamFacade
                                        .RequestUgcDetailAsync(
                                            subscribeItemIds.ToArray(),
                                            UgcDetailRequestFlags.Metadata
                                            | UgcDetailRequestFlags.Children
                                            | UgcDetailRequestFlags.KeyValueTags)
                                            .ConfigureAwait(false);

                                    bool hasModsTags = false;
                                    foreach (SteamFileInfo file in detailReply.List)
                                    {
                                        if (_isShuttingDown) return;

                                        // if steam information is unavailable (no connection) we don't want to mess with content subscriptions
                                        if (file.Tags != null && file.Tags.Count > 0)
                                        {
                                            hasModsTags = true;
                                            // The tag match ignores case, so "mod" and "MOD" both
                                            // count. An item whose tags do not include Mod sets
                                            // hasModsTags but is not added to modList.
                                            if (file.Tags.Any(t => string.Equals(t, "Mod", StringComparison.InvariantCultureIgnoreCase)))
                                            {
                                                modList.Add(file);
                                            }
                                        }
                                    }
                                    // When no item came back with any tag, the refresh stops here
                                    // without storing the ids. _subscribedItemsIds keeps its old
                                    // value, so the next timer tick tries again.
                                    if (!hasModsTags) return;
                                }

                                if (_isShuttingDown) return;
                                Logger.InfoFormat("NMI: Processing list");
                                
                                // A true result means the collection changed, so new entries get
                                // their preview images queued and listeners are told.
                                if (await ProcessContentListAsync(modList, IsDayZRunning).ConfigureAwait(false))
                                {
                                    PushDownloadQueue();
                                    RaiseExtensionListChanged();
                                }
                            }

                            if (_isShuttingDown) return;

                            // Asks the UGC manager to refresh the Steam state of every known item,
                            // even when the list itself did not change. A failure for one item is
                            // logged and the loop goes on.
                            if (_steamFacade.IsSteamInitialized)
                            {
                                Logger.InfoFormat("NMI: Updating items states");
                                foreach (ulong publishId in Extensions.PublishIds())
                                {
                                    if (_isShuttingDown) return;
                                    try
                                    {
                                        if (_steamFacade.IsSteamInitialized)
                                            _steamUgcManager.ForceRefreshItemState(publishId);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Error(ex);
                                    }
                                }
                            }

                            Logger.InfoFormat("NMI: Done");
                            // Stored only after the list was processed, so any earlier return
                            // makes the next refresh compare against the older set and run again.
                            _subscribedItemsIds = subscribeItemIds;
                        }
                    }
                    finally
                    {
                        Logger.InfoFormat("NMI: Finally");
                        // Runs on every exit from the try block, including early returns, so a
                        // failed refresh never blocks later ones.
                        _isRefreshing = false;
                    }
                }

                // Forces a full garbage collection after each refresh that reaches this point.
                GC.Collect(2);

                // Signals RunAsync, and its postponed branch, that a complete refresh has
                // happened.
                _contentListChangeEventWaitHandle.Set();
            }).ConfigureAwait(true);
        }

        /// <summary>
        /// Runs the current integrity checker, which also marks the extension with its result, and
        /// returns that result to callers that need it, such as PostSyncAsync.
        /// </summary>
        public IModIntegrityCheckerResult CheckExtensionIntegrity(ExtensionInfo extension)
        {
            return ModIntegrityChecker.CheckAndMark(extension);
        }

        /// <summary>
        /// Shared removal path: the user's removal passes unsubscribe=true; the list updater passes
        /// false, so removal also works offline. It does nothing for an extension not in the
        /// collection. Order matters: the Steam checks come before any state change, downloads are
        /// cancelled before files are deleted, and the Deleting token is held until the deletion
        /// finishes.
        /// </summary>
        private void RemoveAddonCore([NotNull] ExtensionInfo extension, bool unsubscribe)
        {
            if (extension == null) throw new ArgumentNullException(@"extension");

            if (!_observableExtensionsFromSteam.Contains(extension)) return;
            // Failing here, before the token and flags are touched, leaves an extension unchanged
            // when Steam is offline.
            if (unsubscribe && !_steamFacade.GetSteamIsOnline()) throw new InvalidOperationException(@"Unable to remove addon. Steam is offline.", new SteamIsOfflineException());

            extension.AddToken(CommandTokens.Deleting);
            extension.IsInstalled = false;
            extension.IsQueuedForProcessing = false;
            var ssi = (SteamStorageInfo)extension.StorageInfo;
            if (unsubscribe)
            {
                if (!_steamFacade.GetSteamIsOnline()) throw new InvalidOperationException(@"Unable to remove addon. Steam is offline.", new SteamIsOfflineException());
                _steamFacade.UnsubscribeById(ssi.PublishedId);
            }
            // An explicit cast only yields null when StorageInfo itself is null; in that case
            // there is nothing to cancel.
            if (ssi != null)
            {
                // cancel active downloads if present
                _steamDownloadManager.CancelDownload(ssi.FileHandle);
                _steamDownloadManager.CancelDownload(ssi.PreviewImageFileHandle);
            }
            _observableExtensionsFromSteam.Remove(extension);
            DeleteAddon(extension);
            extension.RemoveToken(CommandTokens.Deleting);

            RaiseExtensionListChanged();
        }

        /// <summary>
        /// Pushes at most one queued item to high-priority download, and only when nothing is
        /// downloading and something is queued. Items that are not installed come first. Example:
        /// with queued items A (installed) and B (not installed), both known here, only B is
        /// forced. Errors are logged and never leave this method.
        /// </summary>
        private void ForceDownloadQueuedMods()
        {
            try
            {
                var list = _steamUgcManager.UgcItemsList.ToList();
                var isDiscoveryListAvailable = list.Any(t => t.IsQueued);

                if (list.Any(t => t.IsBeingDownloaded) || !isDiscoveryListAvailable)
                    return;

                // Only queued items that match an extension in this storage are forced; other
                // queued Steam content is ignored.
                var addonIds = this._observableExtensionsFromSteam.ToSyncArray().Select(t => t.Identifier).OfType<SteamAddonIdentifier>()
                    .Select(t => t.PublishId).ToArray();

                foreach (var ugcItemStatus in list.Where(t => t.IsQueued && !t.IsInstalled))
                {
                    if (addonIds.Contains(ugcItemStatus.PublishedId))
                    {
                        this._steamUgcManager.ForceDownload(ugcItemStatus.PublishedId, DownloadPriority.High);
                        return;
                    }
                }

                foreach (var ugcItemStatus in list.Where(t => t.IsQueued && t.IsInstalled))
                {
                    if (addonIds.Contains(ugcItemStatus.PublishedId))
                    {
                        this._steamUgcManager.ForceDownload(ugcItemStatus.PublishedId, DownloadPriority.High);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Finds legacy Steam items whose conversion left them uninstalled, resubscribes each one
        /// and waits until Steam reports success or failure for all of them or progress stalls.
        /// After a pause it checks them again and raises SteamLegacyItemsUpgradeFailed with any
        /// that still fail.
        /// </summary>
        private async Task DetectedWronglyConvertedItemsAsync()
        {
            var existing = _observableExtensionsFromSteam.ToList();
            var sesLegacyCorruptedItems = existing.Where(HasLegacyUpgradeFailed).ToList();

            // Pending ids; the mediator callbacks remove an id whether the subscription succeeded
            // or failed, and wake the wait loop.
            var ids = new SynchronizedCollection<ulong>();
            var handle = new AutoResetEvent(false);
            Action<WorkshopItemSubscribedMessage> handleSuccess = m =>
            {
                var a = m.Args;
                ids.Remove(a.PublishedId);
                handle.Set();
            };
            Action<WorkshopItemSubscriptionFailedMessage> handleFailed = m =>
            {
                ids.Remove(m.Args.PublishedId);
                handle.Set();
            };
            // The handlers are registered before any Subscribe call, so no reply can arrive
            // unobserved.
            _mediator.Register(this, handleSuccess);
            _mediator.Register(this, handleFailed);

            if (sesLegacyCorruptedItems.Any())
            {
                Logger.Info(@"[Legacy items corruption in the UGC content] mods found corrupted");

                foreach (ExtensionInfo ext in sesLegacyCorruptedItems)
                {
                    ids.Add(((SteamAddonIdentifier)ext.Identifier).PublishId);
                    Logger.InfoFormat("Corrupted: {0} - {1}", ext.Identifier, ext.DisplayName);
                }

                // Clears the refresh signal so that it only becomes set again after a refresh that
                // follows the resubscriptions.
                _contentListChangeEventWaitHandle.Reset();
                foreach (ulong publishTd in ids)
                {
                    _steamFacade.Subscribe(publishTd);
                }
            }
            else
            {
                Logger.Info(@"[Legacy items corruption in the UGC content] no mods corrupted");
                return;
            }
            // Stall detection: each round waits up to 0.5 s. A round in which the pending count
            // did not shrink adds one to breakCounter, and any progress resets it. More than 20
            // such rounds in a row, about 10.5 s, ends the wait with ids still pending.
            var toSubscribeRemaining = ids.Count;
            var breakCounter = 0;
            while (ids.Any())
            {
                Logger.DebugFormat("[Legacy items corruption in the UGC content] waiting for {0}", string.Join(",", ids));
                await handle.ToTask(TimeSpan.FromSeconds(0.5));

                if (toSubscribeRemaining == ids.Count) 
                    breakCounter++;
                else if (breakCounter > 0)
                    breakCounter = 0;
                toSubscribeRemaining = ids.Count;

                if (breakCounter > 20)
                {
                    Logger.DebugFormat("[Legacy items corruption in the UGC content] stalled, breaking ({0}", string.Join(@"; ", ids));
                    break;
                }

                if (ids.Any() == false) break;
            }
            _mediator.Unregister<WorkshopItemSubscribedMessage>(this, handleSuccess);
            _mediator.Unregister<WorkshopItemSubscriptionFailedMessage>(this, handleFailed);

            // Two seconds for Steam to update item states before the second check.
            await Task.Delay(TimeSpan.FromSeconds(2));

            // Checks the same startup snapshot again, so extensions added since then are not
            // included.
            sesLegacyCorruptedItems = existing.Where(HasLegacyUpgradeFailed).ToList();
            if (sesLegacyCorruptedItems.Any())
            {
                Logger.Info(@"[Legacy items corruption in the UGC content] mods found corrupted - after a gentle nudge");

                foreach (ExtensionInfo ext in sesLegacyCorruptedItems)
                {
                    Logger.InfoFormat("Corrupted (after nudge): {0} - {1}", ext.Identifier, ext.DisplayName);
                }

                SteamLegacyItemsUpgradeFailed.Raise(this, new SteamFailedUpgradeEventArgs(sesLegacyCorruptedItems));
            }
            else
            {
                Logger.Info(@"[Legacy items corruption in the UGC content] no mods corrupted - after a gentle nudge, the nudge fixed it, yay");
            }
        }

        /// <summary>
        /// True only for a non-UGC extension whose Steam status is a legacy item that is not
        /// installed. Extensions without Steam storage info, or without a UGC status, return false.
        /// </summary>
        private bool HasLegacyUpgradeFailed(ExtensionInfo extensionInfo)
        {
            SteamStorageInfo ssi = extensionInfo.StorageInfo as SteamStorageInfo;
            if (ssi != null)
            {
                UgcItemStatus status = _steamUgcManager.UgcItemsList.FirstOrDefault(t => t.PublishedId == ssi.PublishedId);
                if (status == null) return false;
                return (!ssi.IsUgcContent && !status.IsInstalled && status.IsLegacyItem);
            }
            return false;
        }

        /// <summary>
        /// Startup pass over everything Steam reports. It clears the update flags, finds which
        /// installed mods differ from their Steam copies, and syncs those one at a time, loaded
        /// mods first. It updates properties for all the others, then recomputes signatures, hashes
        /// and extension libraries for every extension, smallest first.
        /// </summary>
        private async Task PreventivelySynchronizeAllModsAsync()
        {
            Logger.InfoFormat("Preventive syncing of installed items");

            #region reset update flags
            // Cleared for every extension so that WasUpdated afterwards shows only what this run
            // synchronized.
            this.Extensions.AsParallel().Apply(t => t.WasUpdated = false);
            #endregion
            #region assembling lists

            // The struct's equality compares the extension and the status, so duplicate pairs
            // collapse into one entry.
            var installedExtensions = new HashSet<PreventiveSyncQueueItem>();
            var notInstalledExtensions = new HashSet<PreventiveSyncQueueItem>();

            // Statuses with no matching extension are logged and skipped.
            foreach (UgcItemStatus status in _steamUgcManager.UgcItemsList.ToList())
            {
                var extensionInfo = FindByPublishedId(status.PublishedId);
                if (extensionInfo == null)
                {
                    Logger.InfoFormat("Extension not found for {0}", status.PublishedId);
                    continue;
                }
                if (status.IsInstalled && !string.IsNullOrWhiteSpace(status.InstallDir))
                {
                    // The change checks start at once and run concurrently on long-running tasks;
                    // they are awaited together below.
                    installedExtensions.Add(new PreventiveSyncQueueItem(extensionInfo, status, _innerSyncHelper.IsSyncNeededAsync(extensionInfo, status.InstallDir, isPreventiveSynchronization: true)));
                }
                else
                {
                    // An already-completed false result, so not-installed items never enter the
                    // sync queue.
                    notInstalledExtensions.Add(new PreventiveSyncQueueItem(extensionInfo, status, Task.FromResult(false)));
                }
            }
            #endregion
            #region updating extension non installed status

            // Properties of not-installed items are updated in the background while the installed
            // items are being checked.
            Task updateNonInstalled = Task.Run(() =>
            {
                foreach (PreventiveSyncQueueItem source in notInstalledExtensions)
                {
                    PreventivePropUpdate(source);
                }
            });

            #endregion
            #region checking if sync is required

            await Task.WhenAll(installedExtensions.Select(t => t.IsSyncNeededPromise)).ConfigureAwait(false);

            #endregion
            #region preparing sync queue, loaded items go first

            // OrderBy on a bool puts false before true, so loaded mods, where !IsLoaded is false,
            // are synced first. Example: loaded A and unloaded B give the order A, B.
            var syncQueue = installedExtensions
                .Where(t => t.IsSyncNeededPromise.Result)
                .OrderBy(t => !_loadManager.IsLoaded(t.ExtensionInfo.Identifier))
                .ToList();
            #endregion

            #region everything else not needing sync

            // Items needing no sync get their properties updated in parallel, so
            // PreventivePropUpdate has to cope with concurrent calls.
            Parallel.ForEach(installedExtensions.Where(t => !t.IsSyncNeededPromise.Result), PreventivePropUpdate);

            #endregion
            #region preventive sync

            // Syncs run one after another, so only one mod's directory is rewritten at a time.
            foreach (PreventiveSyncQueueItem source in syncQueue)
            {
                Logger.InfoFormat("Preventive sync {0} from {1}", source.UgcItemStatus.PublishedId, source.UgcItemStatus.InstallDir);
                var wasSynchronized = await _innerSyncHelper.SynchronizeModAsync(source.ExtensionInfo, source.UgcItemStatus.InstallDir);
                // The compound assignment keeps a true flag; a sync that copied nothing does not
                // clear it.
                source.ExtensionInfo.WasUpdated |= wasSynchronized;

                if (wasSynchronized)
                {
                    ModSynchronized.Raise(this, new ModSynchronizedArgs(source.ExtensionInfo));
                }
                Logger.InfoFormat("Preventive sync {0} from {1}: was synchronized = {2}, was updated flag = {3}", source.UgcItemStatus.PublishedId, source.UgcItemStatus.InstallDir, wasSynchronized, source.ExtensionInfo.WasUpdated);
            }
            #endregion

            // The background property update must finish before the passes below read sizes and
            // paths.
            await updateNonInstalled;

            #region recalculating signatures

            Logger.InfoFormat("Started signatures update");
            var stopwatch = Stopwatch.StartNew();
            // Signatures are recomputed on a pool thread, smallest mods first; a failure for one
            // mod is logged and the loop goes on.
            await Task.Run(() =>
            {
                ExtensionInfo[] extensionInfos = this.Extensions.OrderBy(t => t.FileSystemSpaceRequired).ToArray();
                Logger.DebugFormat("Signatures to update: " + String.Join(@"; ", extensionInfos.Select(t => t.DisplayName)));
                foreach (ExtensionInfo extension in extensionInfos)
                {
                    try
                    {
                        Logger.DebugFormat(@"Updating data signatures for {0}", extension.Identifier);
                        ModSignatureCalculator.RecalculateSignature(extension, false);
                        ModSynchronized.Raise(this, new ModSynchronizedArgs(extension));
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat(@"Signature heavy update failed for {0}", extension.Identifier);
                        Logger.Error(ex);
                    }
                }
            });
            stopwatch.Stop();
            Logger.InfoFormat("Finished signatures update: {0} elapsed", stopwatch.Elapsed);
            #endregion

            #region get hashes
            Logger.InfoFormat("Started hashes update");
            stopwatch = Stopwatch.StartNew();
            // This hash pass uses a calculator built with the PBO registry, while PostSyncAsync
            // uses the default factory without arguments.
            var commonChecker = ModHashCalculatorFactory.CreateDefault(_pboRegistry);
            foreach (var extension in this.Extensions.OrderBy(t => t.FileSystemSpaceRequired).ToArray())
            {
                try
                {
                    Logger.DebugFormat(@"Calculating hash for {0}", extension.Identifier);
                    var dir = extension.FileSystemObject as DirectoryInfo;
                    if (dir != null && dir.Exists)
                    {
                        var hashes = await Task.Run(() => commonChecker.CalculateHash(dir.FullName));
                        extension.Hash = hashes.ShortHash;
                        extension.HashFresh = DateTime.UtcNow;
                        // Each hash byte is logged as two uppercase hex digits; for example, bytes
                        // 0x0A and 0xFF become "0AFF".
                        Logger.InfoFormat("Hash recalculated after sync: pid:{0}, hash:{1}; dir: {2}", extension.Identifier, string.Join("", extension.Hash.Select(t => t.ToString("X2"))), dir.FullName);
                        ModSynchronized.Raise(this, new ModSynchronizedArgs(extension));
                    }
                    else
                    {
                        // Reached when the extension has no directory or it is missing; the mod
                        // keeps its previous hash.
                        Logger.WarnFormat(@"Can't calculate hash, problem with path: {0}", dir);
                    }
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat(@"Hash update failed for {0}", extension.Identifier);
                    Logger.Error(ex);
                }
            }
            stopwatch.Stop();
            Logger.InfoFormat("Finished hashes update: {0} elapsed", stopwatch.Elapsed);
            #endregion

            #region checking game extensions
            Logger.InfoFormat("Started game extensions check");
            stopwatch = Stopwatch.StartNew();
            // Records the extension libraries found in each existing mod directory; a failure for
            // one mod is logged and skipped.
            var checker = new ExtensionLibrariesChecker();
            foreach (var extension in this.Extensions.OrderBy(t => t.FileSystemSpaceRequired).ToArray())
            {
                var dir = extension.FileSystemObject as DirectoryInfo;
                if (dir != null && dir.Exists)
                {
                    try
                    {
                        var result = checker.Check(dir.FullName);
                        extension.SetExtensionLibraries(result.ExtensionLibraries);
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat(@"Extension files processing failed for {0}", extension.Identifier);
                        Logger.Error(ex);
                    }
                }
            }
            stopwatch.Stop();
            Logger.InfoFormat("Finished game extensions check: {0} elapsed", stopwatch.Elapsed);
            #endregion

            Logger.InfoFormat("Preventive sync done.");
        }

        /// <summary>
        /// Refreshes an extension's derived state without syncing: integrity, size on disk (0 when
        /// unknown), readiness, update flags, the metadata name, and the properties from the
        /// property updater.
        /// </summary>
        private void PreventivePropUpdate(PreventiveSyncQueueItem pair)
        {
            #region update integrity

            CheckExtensionIntegrity(pair.ExtensionInfo);

            #endregion

            #region update size

            pair.ExtensionInfo.FileSystemSpaceRequired = FileSystemUtils.GetFileSystemObjectSize(pair.ExtensionInfo.FileSystemObject) ?? 0UL;

            #endregion

            #region update properties

            pair.ExtensionInfo.IsReady = pair.ExtensionInfo.IsInstalled;
            // A mod that Steam has queued counts as having an update available, and is marked for
            // processing for the same reason.
            pair.ExtensionInfo.IsUpdateAvailable = pair.UgcItemStatus.IsQueued;
            pair.ExtensionInfo.IsQueuedForProcessing = pair.ExtensionInfo.IsUpdateAvailable;

            try
            {
                var directoryInfo = pair.ExtensionInfo.FileSystemObject as DirectoryInfo;
                if (directoryInfo != null)
                {
                    var directoryPath = directoryInfo.FullName;
                    // The metadata name is read only when a mod.cpp file exists; a failure while
                    // reading it is logged as a warning and does not stop the update.
                    if (File.Exists(Path.Combine(directoryPath, @"mod.cpp")))
                    {
                        pair.ExtensionInfo.ModMetadataName = ExtensionFactory.GetModNameFromPath(directoryPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }

            _modPropertyUpdater.UpdateProperties(pair.ExtensionInfo);

            #endregion
        }

        /// <summary>
        /// Registers for AddonListChangedMessage through the mediator; Dispose unregisters the same
        /// handler.
        /// </summary>
        private void HookToFacade()
        {
            Logger.InfoFormat("Hooked to facade.");
            _mediator.Register<AddonListChangedMessage>(this, SteamFacadeOnContentListChanged);
        }

        /// <summary>
        /// Starts the download manager, then queues a background download for each extension whose
        /// preview image is not loaded, has no cached file, or whose cached file is gone. Each
        /// image goes to a folder named after its published id, for example id 123 goes to
        /// ImageCacheFolder\123.
        /// </summary>
        private void PushDownloadQueue()
        {
            _steamDownloadManager.Spin();

            _observableExtensionsFromSteam
                .Where(extensionInfo => extensionInfo.PreviewImage == null // no image loaded yet
                                        || ((SteamStorageInfo)extensionInfo.StorageInfo).CachedPreviewImage == null // or there is no cached image
                                        || !((SteamStorageInfo)extensionInfo.StorageInfo).CachedPreviewImage.Exists) // or it was removed somehow
                .Select(extensionInfo =>
                {
                    var ssi = ((SteamStorageInfo)extensionInfo.StorageInfo);
                    return new SteamFileIdentity(ssi.PublishedId, ssi.PreviewImageFileHandle);
                })
                .ToList() // remove linqness
                .Where(sfi => sfi != null)
                .Apply(
                    sfi => _steamDownloadManager.EnqueueItemForBackgroundDownload(
                        sfi,
                        Path.Combine(_settings.ImageCacheFolder, sfi.PublishedId.ToString(CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Materializes the fresh list once, so the processor and the updater see the same items.
        /// The processor compares it with the current collection, the updater applies the result,
        /// and HasChanges tells the caller whether to react.
        /// </summary>
        private async Task<bool> ProcessContentListAsync([NotNull] IEnumerable<SteamFileInfo> freshAddonListFromSteam, bool dayzRunning)
        {
            if (freshAddonListFromSteam == null) throw new ArgumentNullException("freshAddonListFromSteam");

            var newListMaterialized = freshAddonListFromSteam as IList<SteamFileInfo> ?? freshAddonListFromSteam.ToList();
            var result = this._subscribeContentListProcessor.ListProcessingResultCore(newListMaterialized, dayzRunning, this._observableExtensionsFromSteam);
            // this should be done first
            await this._extensionListUpdater.UpdateExtensionListAsync(dayzRunning, result, newListMaterialized).ConfigureAwait(false);
            // The logged Updated figure is UpdatedAddons minus UnchangedAddons; for example, 5
            // updated and 3 unchanged are logged as Updated: 2.
            Logger.InfoFormat("Added:{0}; Updated: {1}; Deleted:{2}; Unchanged:{3}", result.AddedAddons.Count(), result.UpdatedAddons.Count() - result.UnchangedAddons.Count(), result.RemovedAddons.Count(), result.UnchangedAddons.Count());
            return result.HasChanges;
        }

        /// <summary>
        /// Deletes an extension's local traces. It removes the extension from the auto-load list,
        /// deletes its files only when they are neither in situ nor under Steam's workshop\content
        /// folder, deletes its junctions under the mod folder and the game root, and removes its
        /// cached preview image. Any failure is logged as a warning and not thrown.
        /// </summary>
        internal void DeleteAddon([NotNull] ExtensionInfo extension)
        {
            if (extension == null) throw new ArgumentNullException(@"extension");

            Logger.InfoFormat("Delete extension {{ Pid = {0} }}", ((SteamStorageInfo)(extension.StorageInfo)).PublishedId);

            try
            {
                var ssi = (SteamStorageInfo)extension.StorageInfo;
                _autoLoadAfterDownload.Remove(extension);
                // Example: a path such as X:\Steam\steamapps\workshop\content\123 matches,
                // ignoring case, so the files stay under Steam's control.
                bool isWorkshopContent = extension.FileSystemObject.FullName.IndexOf(@"workshop\content", StringComparison.InvariantCultureIgnoreCase) > -1;
                if (!ssi.InSitu && !isWorkshopContent)
                {
                    CommonExtensionUtils.DeleteFromFileSystem(extension);
                }
                // delete minor files and directores related to the content - just in case

                try
                {
                    var junctionPath = InnerSyncHelper.GetModJunctionPath(extension, this._settings.ModFolder);
                    if (!string.IsNullOrEmpty(junctionPath) && Junctions.Exists(junctionPath)) Junctions.Delete(junctionPath);

                    if (_settings.GameRootFolder != null)
                    {
                        var modParentJunctionPath = InnerSyncHelper.GetModJunctionPath(extension, _settings.GameRootFolder);
                        if (!string.IsNullOrEmpty(modParentJunctionPath) && Junctions.Exists(modParentJunctionPath)) Junctions.Delete(modParentJunctionPath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                // delete cachedimg
                if (ssi.CachedPreviewImage != null && ssi.CachedPreviewImage.Exists)
                {
                    // Deletes the image and any directories left empty above it, stopping at the
                    // image cache folder.
                    FileSystemUtils.DeleteFileAndEmptyDirectoryHierarchy(ssi.CachedPreviewImage, new DirectoryInfo(_settings.ImageCacheFolder));
                }
            }
            catch (Exception ex)
            {
                Logger.WarnFormat(@"Unable to delete addon: {0}", ex);
            }
        }
        private void RaiseExtensionListChanged()
        {
            if (!_isUpdateEnabled)
            {
                return;
            }

            Logger.DebugFormat(@"SteamExtensionStorage::RaiseExtensionListChanged");
            ExtensionListChanged.Raise(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Adapter that gives the list processor and updater access to the storage's private
        /// collection, removal path, lookup and mod folder.
        /// </summary>
        class ReExtensionListUpdateOperations : IExtensionListUpdateOperations
        {
            private readonly SteamExtensionStorage _steamExtensionStorage;

            public ReExtensionListUpdateOperations(SteamExtensionStorage steamExtensionStorage)
            {
                _steamExtensionStorage = steamExtensionStorage;
            }

            /// <summary>
            /// A newly added extension is also marked to be loaded once its download finishes.
            /// </summary>
            public void AddExtension(ExtensionInfo extension)
            {
                if (extension == null) throw new ArgumentNullException("extension");
                _steamExtensionStorage._autoLoadAfterDownload.Add(extension);
                _steamExtensionStorage._observableExtensionsFromSteam.Add(extension);
            }

            public void RemoveExtension(ExtensionInfo extension)
            {
                // Removes without unsubscribing, because the item has already left the Steam
                // subscription list.
                _steamExtensionStorage.RemoveAddonCore(extension, false);
            }

            public ExtensionInfo FindMatchingExtension(SteamFileInfo steamFileInfo)
            {
                if (steamFileInfo == null) throw new ArgumentNullException("steamFileInfo");
                return _steamExtensionStorage.FindByPublishedId(steamFileInfo.PublishedId);
            }

            public string GetModFolderPath()
            {
                return _steamExtensionStorage._settings.ModFolder;
            }
        }

        /// <summary>
        /// Converts the storage's extension collection and auto-load list to and from JSON for the
        /// preload interface.
        /// </summary>
        internal class SteamExtensionStorageSerializer:IPreloadable
        {
            private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
            private readonly SteamExtensionStorage _steamExtensionStorage;

            public SteamExtensionStorageSerializer(SteamExtensionStorage steamExtensionStorage)
            {
                _steamExtensionStorage = steamExtensionStorage;
            }

            /// <summary>
            /// Rebuilds the extensions from saved JSON. Each DTO becomes a ModInfo with its path,
            /// tag and dependencies; a DTO that fails is logged and skipped. The auto-load list is
            /// rebuilt by matching identifier strings. The collection is then replaced while
            /// notifications are suppressed, preview images are set to load lazily, and integrity
            /// is checked for each entry.
            /// </summary>
            public void PreloadData(string data)
            {
                SteamStorageData ss1 = JsonSerializerHelper.DeserializeFromString<SteamStorageData>(data);
                IList<ExtensionInfo> extensions = new List<ExtensionInfo>();
                foreach (ExtensionInfoDto eidto in ss1.Extensions)
                {
                    try
                    {
                        // A ModInfo is created no matter which ExtensionType was saved.
                        ExtensionInfo ext = new ModInfo(AddonIdentifierFactory.Create(eidto.Id));
                        Mapper.SetProperties(eidto, ext);

                        ext.SetFileSystemObject(eidto.ExtensionPath);
                        ext.Tag = Launcher.Extensions.Models.LauncherAddonTag.SteamWorkshop;
                        ext.CanBeRepaired = true;
                        // A missing dependency array becomes an empty one.
                        ext.SetDependencies(eidto.SteamDependencies ?? new ulong[0]);

                        if (String.IsNullOrWhiteSpace(ext.ModMetadataName) && ext.FileSystemObject != null && ext.FileSystemObject.Exists)
                        {
                            ext.ModMetadataName = ExtensionFactory.GetModNameFromPath(ext.FileSystemObject.FullName);
                        }

                        extensions.Add(ext);
                    }
                    catch (Exception ex)
                    {
                        Logger.WarnFormat("Unable to preload extension: {0} - {1}",eidto.Id,eidto.DisplayName);
                        Logger.Warn(ex);
                    }
                }

                // Cleared first, so only the saved ids mark extensions for auto-load after
                // preloading.
                this._steamExtensionStorage._autoLoadAfterDownload.Clear();

                foreach (ExtensionInfo info in extensions.Where(t => ss1.MarkAsLoadedAfterDownload.Contains(t.Identifier.ToString())))
                {
                    _steamExtensionStorage._autoLoadAfterDownload.Add(info);
                }

                using (_steamExtensionStorage._observableExtensionsFromSteam.TemporarySuppressNotifications())
                {
                    // Distinct drops repeated entries using ExtensionInfo's own equality.
                    _steamExtensionStorage._observableExtensionsFromSteam.SetRange(extensions.Distinct());

                    Logger.InfoFormat(@"Preloading Steam extensions: {0}", string.Join(@"; ", _steamExtensionStorage._observableExtensionsFromSteam.Select(t => t.Identifier)));
                    foreach (var extensionInfo in _steamExtensionStorage._observableExtensionsFromSteam)
                    {
                        var cachedImage = ((SteamStorageInfo) extensionInfo.StorageInfo).CachedPreviewImage;
                        if (cachedImage != null)
                        {
                            try
                            {
                                // Refresh makes Exists reflect the disk now rather than a state
                                // cached earlier.
                                cachedImage.Refresh();
                                if (cachedImage.Exists)
                                {
                                    // The image is decoded only when PreviewImage is first read; a
                                    // decoding failure is logged and yields null.
                                    extensionInfo.PreviewImage = new Lazy<ImageSource>(
                                        () =>
                                        {
                                            try
                                            {
                                                return BitmapImageHelper.CreateImageSource(cachedImage.FullName);
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.Warn(ex);
                                                return null;
                                            }
                                        });
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn(ex);
                            }
                        }
                        _steamExtensionStorage.CheckExtensionIntegrity(extensionInfo);
                    }
                }
            }

            /// <summary>
            /// Writes a snapshot of the collection. Each extension is mapped to a DTO with its type
            /// code, path, id string and Steam dependency ids, and the DTOs are saved with a UTC
            /// creation time and the auto-load ids.
            /// </summary>
            public string SaveData()
            {
                var storageData = new SteamStorageData();
                var extensions = _steamExtensionStorage._observableExtensionsFromSteam.ToSyncArray();

                storageData.Extensions.AddRange(extensions.Select(t =>
                {
                    var ext = new ExtensionInfoDto();
                    
                    Mapper.SetProperties(t, ext);
                    
                    // AddonInfo is tested first, so an extension that is both types gets type 1;
                    // one that is neither keeps the DTO's default.
                    if (t is AddonInfo) ext.ExtensionType = 1; //AddonInfo
                    else if (t is ModInfo) ext.ExtensionType = 2; //ModInfo
                    ext.ModMetadataName = t.ModMetadataName;
                    ext.ExtensionPath = t.FileSystemObject != null ? t.FileSystemObject.FullName : null;
                    ext.Id = t.Identifier.ToString();
                    ext.SteamDependencies = t.DependencyDefinitions.OfType<SteamDependencyInfo>().Select(i => i.ItemPublishedId).ToArray();
                    return ext;
                }));
                storageData.DateCreated = DateTime.UtcNow;

                foreach (
                    string k in
                        _steamExtensionStorage._autoLoadAfterDownload.Select(t => t.Identifier.ToString()))
                {
                    storageData.MarkAsLoadedAfterDownload.Add(k);
                }

                return JsonSerializerHelper.SerializeToString(storageData);
            }
        }

        /// <summary>
        /// Pairs an extension with its UGC status and the pending result of its change check during
        /// the preventive sync.
        /// </summary>
        struct PreventiveSyncQueueItem:IEquatable<PreventiveSyncQueueItem>
        {
            public ExtensionInfo ExtensionInfo { get; private set; }
            public UgcItemStatus UgcItemStatus { get; private set; }
            public Task<bool> IsSyncNeededPromise { get; set; }

            public PreventiveSyncQueueItem(ExtensionInfo extensionInfo, UgcItemStatus ugcItemStatus, Task<bool> isSyncNeededPromise)
                : this()
            {
                IsSyncNeededPromise = isSyncNeededPromise;
                ExtensionInfo = extensionInfo;
                UgcItemStatus = ugcItemStatus;
            }

            #region equality members

            public bool Equals(PreventiveSyncQueueItem other)
            {
                // The pending result is not part of equality, so two items for the same extension
                // and status are equal.
                return Equals(ExtensionInfo, other.ExtensionInfo) && Equals(UgcItemStatus, other.UgcItemStatus);
            }

            public override bool Equals([CanBeNull] object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                return obj is PreventiveSyncQueueItem && Equals((PreventiveSyncQueueItem)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the two hashes with the usual multiply-by-397 and XOR; unchecked
                    // lets the multiplication wrap around instead of throwing.
                    return ((ExtensionInfo != null ? ExtensionInfo.GetHashCode() : 0) * 397) ^ UgcItemStatus.GetHashCode();
                }
            }
            #endregion
        }

        /// <summary>
        /// Performs the file work of a sync for the storage: moving directories, choosing a
        /// strategy, detecting and copying changes, and updating flags, hash and signature
        /// afterwards.
        /// </summary>
        internal class InnerSyncHelper
        {
            private readonly SteamExtensionStorage _steamExtensionStorage;
            private readonly IModPropertyUpdater _updater;

            public InnerSyncHelper(SteamExtensionStorage steamExtensionStorage, IModPropertyUpdater updater)
            {
                _steamExtensionStorage = steamExtensionStorage;
                _updater = updater;
            }

            /// <summary>
            /// Returns false for a blank destination, true when the local mod directory is missing,
            /// and otherwise the strategy's DetectChanges result, run on a long-running task. Any
            /// exception is logged and reported as "no sync needed".
            /// </summary>
            public async Task<bool> IsSyncNeededAsync([NotNull] ExtensionInfo extension, string destination, bool isPreventiveSynchronization = false)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(destination)) return false;
                    var storageInfo = (SteamStorageInfo) extension.StorageInfo;
                    var modDirectory = extension.FileSystemObject as DirectoryInfo;
                    if (modDirectory == null || !modDirectory.Exists) return true;
                    IModFolderSynchronizationStrategy syncStrategy = CreateSyncStrategy(storageInfo);
                    if (
                        await Task.Factory.StartNew(() => syncStrategy.DetectChanges(extension, destination), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return false;
                }
            }

            private static readonly ILog InnerSyncLogger = LoggerUtils.CreateForCurrentClass();
            /// <summary>
            /// Returns whether files were actually synchronized. A normal sync shows the
            /// Synchronizing token for its whole run; a preventive one adds it only once changes
            /// are found. Legacy mods have their directory renamed first. PostSyncAsync always runs
            /// after a successful check. Any exception marks the mod corrupted, and the token is
            /// always removed.
            /// </summary>
            public async Task<bool> SynchronizeModAsync([NotNull] ExtensionInfo extension, string destination, bool isPreventiveSynchronization = false)
            {
                InnerSyncLogger.DebugFormat("Synchronizing mod: pid = {0}; dir = {1}", extension.Identifier, destination);
                if (string.IsNullOrWhiteSpace(destination)) 
                    return false;

                var wasSynchronized = false;
                var ssi = (SteamStorageInfo)extension.StorageInfo;
                InnerSyncLogger.DebugFormat("Synchronizing mod: pid = {0}; isUgc = {1}", ssi.PublishedId, ssi.IsUgcContent);

                try
                {
                    try
                    {
                        if (!isPreventiveSynchronization) extension.AddToken(CommandTokens.Synchronizing);

                        // Only non-UGC mods have a directory of their own to rename; UGC content
                        // stays in Steam's folder.
                        if (extension.FileSystemObject is DirectoryInfo && !ssi.IsUgcContent)
                        {
                            await MoveExtensionDirectoryAsync(extension);
                        }

                        IModFolderSynchronizationStrategy syncStrategy = CreateSyncStrategy(ssi);

                        bool isSyncNeeded = await Task.Factory.StartNew(() => syncStrategy.DetectChanges(extension, destination), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);

                        InnerSyncLogger.DebugFormat("Sync needed: {0}", isSyncNeeded);

                        if (isSyncNeeded)
                        {
                            if (isPreventiveSynchronization) extension.AddToken(CommandTokens.Synchronizing);
                            wasSynchronized = await Task.Factory.StartNew(() => syncStrategy.SynchronizeMod(extension, destination), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                        }

                        await PostSyncAsync(extension, isPreventiveSynchronization);
                    }
                    catch (Exception ex)
                    {
                        InnerSyncLogger.Error(ex);
                        extension.ModCheckResult = new ModCorruptedResult(ModCorruptionReason.ExceptionOnCheck, ex);
                    }
                }
                finally
                {
                    extension.RemoveToken(CommandTokens.Synchronizing);
                    InnerSyncLogger.InfoFormat("Mod synchronization done: pid = {0}; dir = {1}", extension.Identifier, destination);
                }
                
                return (wasSynchronized);
            }

            /// <summary>
            /// Captures IsInstalled before UpdateFlags sets it to true, so a first install can be
            /// detected. It then checks integrity, updates the flags, and recomputes the hash and
            /// signature when the directory exists. ModInstalled is raised only when the mod was
            /// not installed before and the check returned ModOkResult.
            /// </summary>
            public async Task PostSyncAsync(ExtensionInfo extension, bool isPreventiveSynchronization)
            {
                var wasInstalled = extension.IsInstalled;
                var checkIntegrityResult = _steamExtensionStorage.CheckExtensionIntegrity(extension);
                UpdateFlags(extension);

                // A cast rather than "as": a null object passes, but a non-directory object
                // throws.
                var dir = (DirectoryInfo) extension.FileSystemObject;
                if (dir != null && dir.Exists)
                {
                    var hashCalc = ModHashCalculatorFactory.CreateDefault();
                    var hash = await Task.Run(() => hashCalc.CalculateHash(dir.FullName));

                    extension.Hash = hash.ShortHash;
                    extension.HashFresh = DateTime.UtcNow;

                    Logger.InfoFormat("Hash recalculated after sync: pid:{0}, hash:{1}; dir: {2}", extension.Identifier,
                        string.Join("", extension.Hash.Select(t => t.ToString("X2"))), dir.FullName);

                    try
                    {
                        var ssc = new ModSignatureCalculator(this._steamExtensionStorage._pboRegistry,
                            this._steamExtensionStorage._bisignRegistry);
                        ssc.RecalculateSignature(extension, false);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }
                }

                if (!wasInstalled && checkIntegrityResult is ModOkResult)
                {
                    this._steamExtensionStorage.ModInstalled.Raise(this, new ModSynchronizedArgs(extension));
                }
            }

            /// <summary>
            /// Creates a junction for the mod under modFolder\!Workshop pointing at destination,
            /// and returns its path. It first creates the marker folder and hides the workshop
            /// folder. A real directory at the junction path is deleted first. Any failure is
            /// logged and gives null.
            /// </summary>
            internal static string UpdateJunction(ExtensionInfo extension, string destination, string modFolder)
            {
                try
                {
                    var workshopFolder = Path.Combine(modFolder, @"!Workshop");
                    var junctionPath = GetModJunctionPath(extension, modFolder);

                    var doNotTouchFolder = Path.Combine(workshopFolder, @"!DO_NOT_CHANGE_FILES_IN_THESE_FOLDERS");
                    if (!Directory.Exists(doNotTouchFolder)) Directory.CreateDirectory(doNotTouchFolder);
                    if (Directory.Exists(workshopFolder))
                    {
                        var dir = new DirectoryInfo(workshopFolder);
                        dir.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }

                    if (Directory.Exists(junctionPath) && !Junctions.Exists(junctionPath)) Directory.Delete(junctionPath, true);
                    Junctions.Create(junctionPath, destination, true);

                    Logger.InfoFormat("Junction created: {0} <- {1}", junctionPath, destination);
                    return junctionPath;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
                return null;
            }

            /// <summary>
            /// Both junction creation and deletion build the path here, from the display name under
            /// modFolder\!Workshop.
            /// </summary>
            internal static string GetModJunctionPath(ExtensionInfo extension, string modFolder)
            {
                var workshopFolder = Path.Combine(modFolder, @"!Workshop");
                return extension.DisplayName.CombineDirSteamAddonDownloadPath(workshopFolder);
            }

            /// <summary>
            /// Renames a mod's directory to the path derived from its current display name. If the
            /// mod folder is on another drive, the target moves into the directory's current parent
            /// instead, since Directory.Move cannot cross volumes. It does nothing when the paths
            /// already match, ignoring case, and updates FileSystemObject only after a successful
            /// move.
            /// </summary>
            public async Task MoveExtensionDirectoryAsync([NotNull] ExtensionInfo extension)
            {
                if (extension == null) throw new ArgumentNullException("extension");

                var extensionDir = extension.FileSystemObject as DirectoryInfo;
                var modDestinationPath = extension.DisplayName.CombineDirSteamAddonDownloadPath(_steamExtensionStorage._settings.ModFolder);

                if (extensionDir != null && extensionDir.Exists)
                {
                    await Task.Run(() =>
                    {
                        // stay on the drive the directory already is on
                        if (!String.Equals(Path.GetPathRoot(extensionDir.FullName), Path.GetPathRoot(modDestinationPath), StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Example: a mod in D:\mods\Old with the mod folder on C: gets the
                            // target D:\mods\ followed by the new folder name.
                            modDestinationPath = Path.Combine(extensionDir.Parent.FullName, Path.GetFileName(modDestinationPath));
                        }

                        // rename the dir to the one that uses present name
                        if (String.Equals(extensionDir.FullName, Path.GetFullPath(modDestinationPath), StringComparison.InvariantCultureIgnoreCase))
                        {
                            return; // no move needed
                        }

                        // Any existing directory at the target is deleted first so the move can
                        // succeed; the wait blocks this pool thread until the deletion finishes.
                        FileSystemUtils.TryDeleteDirectoryAsync(modDestinationPath, true).Wait();

                        try
                        {
                            Directory.Move(extensionDir.FullName, modDestinationPath);
                            extension.SetFileSystemObject(modDestinationPath);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex);
                        }
                        return;
                    }).ConfigureAwait(false);
                }
            }

            /// <summary>
            /// Legacy items are copied into the mod folder; UGC items use the in-situ strategy,
            /// which also receives the game root folder.
            /// </summary>
            private IModFolderSynchronizationStrategy CreateSyncStrategy(SteamStorageInfo ssi)
            {
                IModFolderSynchronizationStrategy strategy;
                if (!ssi.IsUgcContent)
                {
                    strategy = new LegacyModSynchronizationStrategy(_steamExtensionStorage._fileSystemServices, _steamExtensionStorage._settings.ModFolder);
                }
                else
                {
                    strategy = new InsituUgcModSynchronizationStrategy(_steamExtensionStorage._fileSystemServices, _steamExtensionStorage._settings.ModFolder, "", _steamExtensionStorage._settings.GameRootFolder);
                }
                return strategy;
            }
            /// <summary>
            /// Marks a just-synced mod installed and ready, refreshes its size and properties, and
            /// sets the update flags from its current UGC status; an item with no status counts as
            /// having no update.
            /// </summary>
            private void UpdateFlags(ExtensionInfo extension)
            {
                _updater.UpdateProperties(extension);

                var ssi = (SteamStorageInfo) extension.StorageInfo;

                var match = _steamExtensionStorage._steamUgcManager.UgcItemsList.FirstOrDefault(t => t.PublishedId == ssi.PublishedId);
                extension.IsUpdateAvailable = match != null && match.IsQueued;
                extension.FileSystemSpaceRequired = (extension.FileSystemObject == null)
                    ? 0
                    : FileSystemUtils.GetFileSystemObjectSize(extension.FileSystemObject) ?? 0UL;
                extension.IsInstalled = true;
                extension.IsReady = true;
                extension.IsQueuedForProcessing = extension.IsUpdateAvailable;
                Logger.InfoFormat("Extension is installed and ready. pid = {0}", extension.Identifier);
            }
        }

        /// <summary>
        /// Marks a known extension as downloading; unknown published ids are ignored.
        /// </summary>
        private void SteamUgcManagerOnUgcDownloadProgressChanged(object sender, UgcDownloadProgressArgs e)
        {
            var extensionId = new SteamAddonIdentifier(e.PublishedId);
            var extensionInfo = Extensions.FirstOrDefault(t => Equals(extensionId, t.Identifier));
            if (extensionInfo == null) return;
            extensionInfo.IsQueuedForProcessing = true;
            extensionInfo.AddToken(CommandTokens.Downloading);
        }

        /// <summary>
        /// Clears the Downloading token and queues a sync from the downloaded destination. The
        /// queue entry is tagged with the extension, which FindInQueue uses to delay renames.
        /// </summary>
        private void SteamDownloadManagerOnUgcDownloadComplete(object sender, UgcDownloadCompleteEventArgs e)
        {
            var eid = new SteamAddonIdentifier(e.PublishedId);
            var extension = Extensions.FirstOrDefault(t => Equals(eid, t.Identifier));
            if (extension == null)
            {
                Logger.DebugFormat("pid = {0}; extension not found", e.PublishedId);
                return;
            }

            extension.RemoveToken(CommandTokens.Downloading);

            var description = string.Format("Enqueuing extension {0}, {1} for synchronization", extension.DisplayName, extension.Identifier);
            _syncTaskQueue.EnqueueTask(description, async () =>
            {
                var wasSynchronized = await _innerSyncHelper.SynchronizeModAsync(extension, e.Destination);
                extension.WasUpdated |= wasSynchronized;
                if (wasSynchronized)
                {
                    ModSynchronized.Raise(this, new ModSynchronizedArgs(extension));
                }
            }, extension);
        }

        /// <summary>
        /// Stores a downloaded preview image in the storage cache on a pool thread; integrity is
        /// re-checked even when processing fails.
        /// </summary>
        private async void SteamDownloadManagerOnBackgroundDownloadCompleted(object sender, SteamDownloadCompleteEventArgs e)
        {
            var item = e.DownloadQueueItem;
            var extension = FindByPreviewFile(item.SteamFileIdentity);
            if (extension == null) return;
            try
            {
                // store preview image to ses cache
                await Task.Run(() => _thumbnailProcessor.ProcessDownloadedThumbnail(extension, item.DownloadedFileSystemObject, item.SteamFileIdentity.FileHandle))
                    .ConfigureAwait(true);
            }
            finally
            {
                CheckExtensionIntegrity(extension);
            }
        }

        /// <summary>
        /// Runs when Steam reports it is initialized. A one-second, one-shot dispatcher timer
        /// starts the watchdog, an auto-resetting ten-second timer starts periodic refreshes on
        /// pool threads, author names are hooked up, and a first refresh starts at once.
        /// </summary>
        private void SteamFacadeOnSteamInitialized(object sender, SteamInitializedEventArgs e)
        {
            _delayedTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _delayedTimer.Tick += (s, tickArgs) =>
            {
                _watchDog.Start();
                _delayedTimer.Stop();
            };
            _delayedTimer.Start();

            const double seconds = 10;
            _refreshTimer = new Timer();
            _refreshTimer.Elapsed += RefreshTimerOnElapsed;
            // The interval is in milliseconds: 1000 × 10 gives 10 000 ms.
            _refreshTimer.Interval = (1000d * seconds);
            _refreshTimer.AutoReset = true;
            _refreshTimer.Enabled = true;

            _steamFacade.UserNamesService.UserNameRetrieved += HandleUserNameRetrieved;

            RequestExtensionListUpdate();
        }

        /// <summary>
        /// Sets the Steam user name as the author of every extension owned by that user, and raises
        /// a list change only when some author actually changed.
        /// </summary>
        private void HandleUserNameRetrieved(object sender, SteamUserNameRetrievedEventArgs e)
        {
            bool storageModified = false;
            foreach (ExtensionInfo extension in Extensions)
            {
                try
                {
                    var ssi = extension.StorageInfo as SteamStorageInfo;
                    if (ssi != null)
                    {
                        if (e.SteamUserId == ssi.OwnerUserId && extension.Author != e.SteamUserName)
                        {
                            extension.Author = e.SteamUserName;
                            storageModified = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }

            if (storageModified)
            {
                RaiseExtensionListChanged();
            }
        }

        /// <summary>
        /// Timer callback on a pool thread; overlapping ticks are dropped by the refresh's own
        /// guards.
        /// </summary>
        private async void RefreshTimerOnElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            RequestExtensionListUpdate();
        }

        #region HOOKED from facade

        private void SteamFacadeOnContentListChanged(AddonListChangedMessage m)
        {
        }

        #endregion

        private Timer _refreshTimer;

        #region search methods

        /// <summary>
        /// Compares with SteamAddonIdentifier equality; the cast throws if any extension in the
        /// collection has a different identifier type.
        /// </summary>
        [CanBeNull]
        private ExtensionInfo FindByPublishedId(ulong publishedId)
        {
            var requestedId = new SteamAddonIdentifier(publishedId);
            return _observableExtensionsFromSteam.FirstOrDefault(e => requestedId == (SteamAddonIdentifier)e.Identifier);
        }

        /// <summary>
        /// Matches a downloaded file to its extension by both published id and preview file handle.
        /// </summary>
        [CanBeNull]
        private ExtensionInfo FindByPreviewFile([NotNull] SteamFileIdentity steamFileIdentity)
        {
            return _observableExtensionsFromSteam.FirstOrDefault(
                a => IsExtensionMatchForPreviewImageFile(a, steamFileIdentity.PublishedId, steamFileIdentity.FileHandle)
                );
        }

        private static bool IsExtensionMatchForPreviewImageFile(ExtensionInfo extension, ulong publishId, ulong fileHandle)
        {
            if (extension == null) throw new ArgumentNullException(@"extension");
            // Every extension in this storage is expected to carry SteamStorageInfo; any other
            // type throws.
            if (!(extension.StorageInfo is SteamStorageInfo)) throw new InvalidOperationException(@"Invalid storage info type.");
            var ssi = (SteamStorageInfo)extension.StorageInfo;
            return ssi.PublishedId == publishId && ssi.PreviewImageFileHandle == fileHandle;
        }
        #endregion

        #region IAsyncPreloadable

        /// <summary>
        /// Blank settings skip loading. Otherwise the saved list is restored, and installed mods
        /// are marked not ready until a later sync or property update confirms them. The storage is
        /// marked preloaded in both cases, and the returned task is already completed.
        /// </summary>
        Task IAsyncPreloadable.PreloadData(string settings)
        {
            if (!string.IsNullOrWhiteSpace(settings))
            {
                _sesSerializer.PreloadData(settings);
                foreach (var ext in _observableExtensionsFromSteam.Where(t => t.IsInstalled))
                {
                    ext.IsReady = false;
                }
            }
            IsPreloaded = true;
            Status = SesStatus.Preloaded;
            return Task.FromResult<object>(null);
        }

        string IAsyncPreloadable.SaveData()
        {
            return _sesSerializer.SaveData();
        }

        #endregion

        /// <summary>
        /// Volatile because it is written by Shutdown and read inside the refresh running on a pool
        /// thread.
        /// </summary>
        private volatile bool _isShuttingDown;

        /// <summary>
        /// Only sets the flag; a running refresh stops at its next check, and later refreshes
        /// return right after taking the lock.
        /// </summary>
        public void Shutdown()
        {
            _isShuttingDown = true;
        }
    }
}
