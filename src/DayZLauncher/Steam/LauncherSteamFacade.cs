/*
 * Puts a single launcher-facing front over an ISteamAPIWrap, which is held in a LockedWrapper.
 * Most calls run through its Do, and some read-only status queries use DoWithoutLock. InitSteam
 * initializes the wrap, hooks its events and starts a SteamAPIRunner. Before each runner tick, the
 * runner runs actions posted with Post. After each tick, it sends every queued reply message to
 * the mediator. Subscription and UGC-detail requests return tasks, whose TaskCompletionSources are
 * kept by published id or request id until a Steam event completes them. A context must be set,
 * through the constructor or SetSynchronizationContext, before InitSteam, because InitSteam calls
 * UgcMonitor.Init and UgcMonitor is created only there.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Launcher.Steam;
using Launcher.Steam.Messages;
using Launcher.Steam.Servers;
using SharedResources;
using SteamLayerWrap;
using SteamLayerWrap.DataStructures;
using SteamLayerWrap.DataStructures.Servers;
using Utils;
using Utils.Collections;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.Steam
{
    public class LauncherSteamFacade : ILauncherSteamFacade
    {
        /// <summary>
        /// Reply messages built by Steam event handlers, possibly on other threads; drained and
        /// sent to the mediator in SteamApiRunnerOnAfterTick.
        /// </summary>
        private readonly ConcurrentQueue<SteamReplyMessage> _replies = new ConcurrentQueue<SteamReplyMessage>();
        /// <summary>
        /// Actions queued by Post and run in SteamApiRunnerOnBeforeTick; every access takes
        /// _steamQueueLock except the unlocked emptiness check there.
        /// </summary>
        private readonly Queue<Action> _steamQueue = new Queue<Action>();
        private readonly object _steamQueueLock = new object();
        /// <summary>
        /// Pending SubscribeAsync tasks per published id; the Subscribed and SubscribeFailed
        /// handlers complete them and then empty the set, but the key stays. The dictionary is
        /// itself the lock object.
        /// </summary>
        private readonly IDictionary<ulong, HashSet<TaskCompletionSource<bool>>> _subscriptions = new Dictionary<ulong, HashSet<TaskCompletionSource<bool>>>();
        private readonly IMediator _mediator;
        private readonly LockedWrapper<ISteamAPIWrap> _steamApi;
        /// <summary>
        /// Pending RequestUgcDetailAsync tasks per request id returned by the detail client; the
        /// whole entry is removed when DetailsReceived or DetailsFailed arrives for that id.
        /// </summary>
        private readonly HashSetDictionary<RequestIdentityWrap, TaskCompletionSource<UgcDetailReply>> _ugcDetailRequests = new HashSetDictionary<RequestIdentityWrap, TaskCompletionSource<UgcDetailReply>>();
        private IServerBrowserService _serverBrowserService;
        private SteamAPIRunner _steamApiRunner;
        private IContext _uiContext;
        private bool _isContentChangeNotificationEnabled = true;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LauncherSteamFacade));


        /// <summary>
        /// Leaves the UI context unset, so SetSynchronizationContext must be called before
        /// InitSteam.
        /// </summary>
        public LauncherSteamFacade([NotNull] ISteamAPIWrap apiWrap, [NotNull] IMediator mediator)
            : this(apiWrap, mediator, null)
        {
        }


        public LauncherSteamFacade([NotNull] ISteamAPIWrap apiWrap, [NotNull] IMediator mediator, IContext uiContext)
        {
            if (apiWrap == null)
            {
                throw new ArgumentNullException("apiWrap");
            }
            if (mediator == null)
            {
                throw new ArgumentNullException("mediator");
            }
            _mediator = mediator;

            // These three raise flags are set to false on the wrap before it is wrapped and before
            // InitCore hooks any handlers.
            apiWrap.SetRaiseSubscribedItemsListChanged(false);
            apiWrap.SetRaiseAddonListChanged(false);
            apiWrap.SetRaisePublishedItemsListChanged(false);

            _steamApi = new LockedWrapper<ISteamAPIWrap>(apiWrap);

            if (uiContext != null)
            {
                // Creates UgcMonitor with this context and the mediator.
                SetSynchronizationContext(uiContext);
            }

            UserNamesService = new SteamUserNamesService(this);
        }


        /// <summary>
        /// Does nothing until InitSteam has created the runner; any enum value other than Normal or
        /// Slow is ignored.
        /// </summary>
        public void SetSpeed(SteamFacadeUpdateSpeed steamFacadeUpdateSpeed)
        {
            if (_steamApiRunner == null)
            {
                return;
            }


            switch (steamFacadeUpdateSpeed)
            {
            case SteamFacadeUpdateSpeed.Normal:
                _steamApiRunner.SetNormalSpeed();
                break;

            case SteamFacadeUpdateSpeed.Slow:
                _steamApiRunner.SetSlowSpeed();
                break;
            }
        }

        #region Properties

        /// <summary>
        /// Forwarded from SteamApps.OnDlcDownloadedEvent once InitSteam has hooked it, with the DLC
        /// app id as the argument.
        /// </summary>
        public event EventHandler<uint> DlcDownloaded;


        public object SyncRoot { get { return _steamApi.SyncRoot; } }


        public BatchSubscriber BatchSubscriber { get; private set; }
        public AuthorNameServiceWrap AuthorService { get { return _steamApi.Do(api => api.AuthorNameService); } }
        public SteamUserNamesService UserNamesService { get; private set; }
        public IServerBrowserService ServerBrowserService { get { return _serverBrowserService; } }


        public uint AppID
        {
            get
            {
                return _steamApi.Do(api => api.AppID);
            }
        }

        public ISteamUgcMonitor UgcMonitor { get; private set; }
        [PublicAPI]
        public bool IsSteamInitialized { get; private set; }
        public ServerFavoritesServiceWrap ServerFavoritesService { get { return _steamApi.Do(api => api.ServerFavoritesService); } }


        public bool IsSteamClientRunning
        {
            // Reads the status checker's cached state without Do, and is false until InitSteam
            // succeeds and again after Shutdown starts.
            get { return IsSteamInitialized && _steamApi.DoWithoutLock(t => t.SteamStatusChecker.CurrentState.IsRunning); }
        }

        public bool IsOnline
        {
            get { return IsSteamInitialized && _steamApi.DoWithoutLock(t => t.SteamStatusChecker.CurrentState.IsOnline); }
        }

        #endregion Properties


        #region Methods

        public event EventHandler<SteamInitializedEventArgs> SteamInitialized;

        /// <summary>
        /// Also replaces UgcMonitor with a new SteamUgcMonitor, so calling this after InitSteam
        /// leaves a monitor that InitSteam has not initialized.
        /// </summary>
        public void SetSynchronizationContext([NotNull] IContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _uiContext = context;
            UgcMonitor = new SteamUgcMonitor(_uiContext, _mediator);
        }


        /// <summary>
        ///     Schedules a method to be executed in service's thread.
        /// </summary>
        /// <param name="command">
        ///     The <see>
        ///         <cref>Action</cref>
        ///     </see>
        ///     to be executed.
        /// </param>
        private void Post(Action command)
        {
            lock (_steamQueueLock)
            {
                _steamQueue.Enqueue(command);
            }
        }


        /// <summary>
        ///     Creates a new subscriber to handle items which share the specified tag.
        /// </summary>
        /// <param name="tag">
        ///     The tag which specifies the target group of addons which the new subscriber will be responsible for
        ///     managing.
        /// </param>
        public BatchSubscriber CreateSubscriber(string tag)
        {
            // The subscriber covers exactly one tag, unlike BatchSubscriber, which InitSteam
            // builds from every tag TagFactory returns.
            return new BatchSubscriber(_steamApi, new SteamTagListWrap(new List<string> { tag }), this);
        }

        /// <summary>
        /// Sets up in this order: init and hooks through InitCore, the shared BatchSubscriber, the
        /// tick runner, the server browser and monitors, and then the initialized notifications.
        /// Everything after InitCore runs even when it returns false. In that case
        /// IsSteamInitialized is false and the InitCore event hooks are missing, but the runner
        /// still ticks.
        /// </summary>
        public void InitSteam(string contentListCacheDirectoryPath, [CanBeNull] Version gameVersion)
        {
            var allTags = TagFactory.GetAllTags();
            var tagWrap = new SteamTagListWrap();
            foreach (var _tag in allTags)
            {
                tagWrap.Add(_tag);
            }


            // The same tag list goes to InitCore as an array; tagWrap above carries it for
            // BatchSubscriber.
            var result = _steamApi.Do(api => InitCore(allTags.ToArray(), contentListCacheDirectoryPath, api));
            BatchSubscriber = new BatchSubscriber(_steamApi, tagWrap, this);

            _steamApiRunner = new SteamAPIRunner(_steamApi);
            // Both handlers are attached before Run so that no tick is missed. Posted actions run
            // before each tick and replies are dispatched after it.
            _steamApiRunner.AfterTick += SteamApiRunnerOnAfterTick;
            _steamApiRunner.BeforeTick += SteamApiRunnerOnBeforeTick;
            _steamApiRunner.Run();

            // Set only after the runner starts, so IsOnline and IsSteamClientRunning stay false
            // until this point.
            IsSteamInitialized = result;

            _serverBrowserService = new ServerBrowserService(_steamApi.Do(t => t.MatchmakingService), _steamApi.Do(t => t.ServerRulesService),
                                                             gameVersion ?? new Version(0, 0), _steamApi.Do(t => t.ServerFavoritesService));

            UgcMonitor.Init(_steamApi);
            _steamApi.Do(HookDownloadMonitorEvents);


            var initArgs = new SteamInitializedEventArgs(result, IsOnline, IsSteamClientRunning);

            // Subscribers to SteamInitialized are notified synchronously on this thread. The same
            // arguments also go to mediator handlers as a message on the next after-tick.
            SteamInitialized.Raise(this, initArgs);
            EnqueueReply(new SteamInitializedMessage(initArgs));
            _steamApi.Do(api =>
            {
                if (api.SteamApps != null)
                {
                    // The lambda reads DlcDownloaded when Steam raises the event, so handlers
                    // added to DlcDownloaded later are still called.
                    api.SteamApps.OnDlcDownloadedEvent += (sender, appId) => DlcDownloaded?.Invoke(sender, appId);
                }
            });
        }

        private void SteamApiRunnerOnBeforeTick(object sender, EventArgs eventArgs)
        {
            // Fast path without the lock; a command queued just after this check simply runs on
            // the next tick.
            if (!_steamQueue.Any())
            {
                return;
            }


            List<Action> actions;
            lock (_steamQueueLock)
            {
                // Checked again under the lock because another thread may have changed the queue
                // since the unlocked check.
                if (!_steamQueue.Any())
                {
                    return;
                }

                // The queue is copied and cleared under the lock, and the actions run outside it.
                // An action that calls Post therefore does not block, and its command runs on the
                // following tick.
                actions = _steamQueue.ToList();
                _steamQueue.Clear();
            }


            foreach (var action in actions)
            {
                if (action != null)
                {
                    try
                    {
                        // One failing command is logged and the remaining commands of the batch
                        // still run.
                        action.Invoke();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }
                }
            }
        }

        public void StartDownloadByHandle(ulong handle, ulong publishedId, string path)
        {
            Logger.InfoFormat("StartDownloadByHandle(handle = {0}, publishedId = {1}, path = {2})", handle, publishedId, path);
            InvokeSteamOperation(api => api.FileDownloader.StartDownload(handle, publishedId, path));
        }

        public void CancelDownload(ulong handle)
        {
            Logger.InfoFormat("CancelDownload(handle = {0})", handle);
            InvokeSteamOperation(api => api.FileDownloader.CancelDownload(handle));
        }

        /// <summary>
        /// All handles are cancelled in a single Do call, in array order; an empty array does
        /// nothing.
        /// </summary>
        public void CancelDownload(params ulong[] handles)
        {
            InvokeSteamOperation(api =>
            {
                foreach (var handle in handles)
                {
                    api.FileDownloader.CancelDownload(handle);
                }
            });
        }

        public bool GetSteamIsOnline()
        {
            // Unlike IsOnline, this asks the wrap through Do instead of reading the status
            // checker's cached state.
            return IsSteamInitialized && InvokeSteamOperation(api => api.IsSteamOnline);
        }

        public bool GetIsSteamRunning()
        {
            return IsSteamInitialized && InvokeSteamOperation(api => api.IsSteamRunning);
        }


        public void UnsubscribeById(ulong publishedId)
        {
            InvokeSteamOperation(api => api.Unsubscribe(publishedId));
        }

        public void Subscribe(ulong publishedId)
        {
            InvokeSteamOperation(api => api.Subscribe(publishedId));
        }

        public IList<ulong> GetSubscribedItems()
        {
            return InvokeSteamOperation(api => api.GetSubscribedItems());
        }

        public int GetSubscribedItemsCount()
        {
            return InvokeSteamOperation(api => api.GetSubscribedItemsCount());
        }

        public bool MarkContentCorrupt(bool missingFilesOnly)
        {
            // Dereferences SteamApps without the null check used by the DLC methods below.
            return InvokeSteamOperation(api => api.SteamApps.MarkContentCorrupt(missingFilesOnly));
        }

        public ulong GetUserSteamId()
        {
            return _steamApi.DoWithoutLock(api => api.UserAccountId);
        }

        
        public Task<bool> SubscribeAsync(ulong publishedId)
        {
            return SubscribeAsync(publishedId, CancellationToken.None);
        }

        /// <summary>
        /// The task becomes true on the Subscribed event for this id, false on SubscribeFailed, or
        /// canceled when the token fires. Whichever happens first wins, because all three use
        /// TrySet. With CancellationToken.None the task waits for one of the two events.
        /// </summary>
        public Task<bool> SubscribeAsync(ulong publishedId, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            cancellationToken.Register(() => tcs.TrySetCanceled());
            // The Steam call and the registration share the _subscriptions lock with the event
            // handlers, so a handler running on another thread cannot empty the set between the
            // two.
            lock (_subscriptions)
            {
                InvokeSteamOperation(api => api.Subscribe(publishedId));
                if (!_subscriptions.ContainsKey(publishedId))
                {
                    _subscriptions.Add(publishedId, new HashSet<TaskCompletionSource<bool>>());
                }

                if (!_subscriptions[publishedId].Contains(tcs))
                {
                    _subscriptions[publishedId].Add(tcs);
                }
            }

            return tcs.Task;
        }

        /// <summary>
        /// Every item is written to the debug log as title, id and either Legacy or UGC before the
        /// list is returned.
        /// </summary>
        public IEnumerable<SteamFileInfoWrap> GetAddonContentList()
        {
            var list = InvokeSteamOperation(api => api.GetAddonContentList());
            foreach (var item in list)
            {
                Logger.DebugFormat("Steam item: {0} ({1}) {2}", item.Title, item.PublishedId, item.IsLegacyItem ? "Legacy" : "UGC");
            }

            return list;
        }

        public async Task<IEnumerable<SteamFileInfoWrap>> GetSubscribedContentListAsync()
        {
            // The same query as GetAddonContentList, without item logging, run on a thread-pool
            // thread so the caller is not blocked by the wrapper.
            return await Task.Run(() => InvokeSteamOperation(api => api.GetAddonContentList()));
        }

        public string GetCurrentGameLanguage()
        {
            // Returns null when SteamApps is not available.
            return _steamApi.DoWithoutLock(api =>
            {
                if (api.SteamApps != null)
                {
                    return api.SteamApps.GetCurrentGameLanguage();
                }

                return null;
            });
        }

        public string GetCurrentBranchName()
        {
            return _steamApi.DoWithoutLock(api =>
            {
                if (api.SteamApps != null)
                {
                    return api.SteamApps.GetCurrentBetaName();
                }

                return null;
            });
        }

        public int GetCurrentAppBuildId()
        {
            // Returns -1 when SteamApps is missing, so callers can tell that case apart from a
            // real build id.
            return _steamApi.DoWithoutLock(api => api.SteamApps == null ? -1 : api.SteamApps.GetAppBuildId());
        }


        public bool IsDlcInstalled(uint appId)
        {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null && api.SteamApps.BIsDlcInstalled(appId));
        }


        public bool IsAppSubscribed(uint appId)
        {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null && api.SteamApps.BIsAppSubscribed(appId));
        }


        /// <summary>
        /// Returns downloading = false with the byte counts left at their defaults when SteamApps
        /// is null or Steam reports no download. Otherwise the two counts are filled in through ref
        /// on the local progress value.
        /// </summary>
        public DlcDownloadProgress GetDlcDownloadProgress(uint appId)
        {
            var progress = new DlcDownloadProgress();
            progress.downloading = _steamApi.DoWithoutLock(api => api.SteamApps != null
                                                                  && api.SteamApps.GetDlcDownloadProgress(appId, ref progress.bytesDownloaded, ref progress.bytesTotal));

            return progress;
        }


        public void InstallDlc(uint appId)
        {
            _steamApi.DoWithoutLock(api => api.SteamApps?.InstallDlc(appId));
        }


        /// <summary>
        /// Writes dlcId, available and name of outInfo through ref arguments; index is expected to
        /// be below GetDlcCount.
        /// </summary>
        public bool GetDlcDataByIndex(int index, DlcInfo outInfo)
        {
            return _steamApi.DoWithoutLock(api => api.SteamApps != null
                                                  && api.SteamApps.BGetDLCDataByIndex(index, ref outInfo.dlcId, ref outInfo.available, ref outInfo.name));
        }


        public int GetDlcCount()
        {
            // Returns 0 without SteamApps, so a loop from 0 to GetDlcCount over GetDlcDataByIndex
            // does nothing in that case.
            return _steamApi.DoWithoutLock(api => api.SteamApps == null ? 0 : api.SteamApps.GetDlcCount());
        }

        /// <summary>
        /// IsSteamInitialized is cleared first, so status properties return false at once. The
        /// runner is stopped before the wrap shuts down so that no tick runs posted commands
        /// against it. Content lists are saved after Shutdown. Any failure is logged as fatal and
        /// rethrown.
        /// </summary>
        public void Shutdown(string contentListCacheDirectoryPath)
        {
            Logger.Info("Shutting down facade.");
            try
            {
                IsSteamInitialized = false;
                if (_steamApiRunner != null)
                {
                    _steamApiRunner.Stop();
                }

                _steamApi.DoWithoutLock(api =>
                {
                    api.Shutdown();
                    api.SaveContentLists(contentListCacheDirectoryPath);
                });
            }
            catch (Exception exception)
            {
                Logger.Fatal("Unexpected exception occurred while shutting down main view model.");
                Logger.Fatal(exception);
                throw;
            }
        }

        public void SuppressChangeNotifications()
        {
            _isContentChangeNotificationEnabled = false;
        }

        public void ResumeChangeNotifications()
        {
            _isContentChangeNotificationEnabled = true;
        }

        /// <summary>
        /// The command is queued and the request is made on the next before-tick. Results come back
        /// only as UgcDetailRecievedMessage or UgcDetailFailedMessage through the mediator. For
        /// example, flags = Description | Metadata sends true, true, false, false.
        /// </summary>
        public void RequestUgcDetail(ulong[] publishedIds, UgcDetailRequestFlags flags = UgcDetailRequestFlags.All)
        {
            Post(() => _steamApi.Do(api => api.DetailClient.RequestUGCDetails(publishedIds.ToList(),
                                                                              flags.HasFlag(UgcDetailRequestFlags.Description),
                                                                              flags.HasFlag(UgcDetailRequestFlags.Metadata),
                                                                              flags.HasFlag(UgcDetailRequestFlags.KeyValueTags),
                                                                              flags.HasFlag(UgcDetailRequestFlags.Children))));
        }

        /// <summary>
        /// The task completes with the detail list when DetailsReceived carries the returned
        /// request id. It completes with an empty UgcDetailReply on DetailsFailed, or at once when
        /// the client returns no request id.
        /// </summary>
        public Task<UgcDetailReply> RequestUgcDetailAsync(ulong[] publishedIds, UgcDetailRequestFlags flags = UgcDetailRequestFlags.All)
        {
            var tcs = new TaskCompletionSource<UgcDetailReply>();
            Post(() => _steamApi.Do(api =>
            {
                // The request is issued and registered under the same lock the detail handlers
                // take, so a reply arriving on another thread cannot look up the id before it is
                // stored.
                lock (_ugcDetailRequests)
                {
                    var requestId = api.DetailClient.RequestUGCDetails(publishedIds.ToList(),
                                                                        flags.HasFlag(UgcDetailRequestFlags.Description),
                                                                        flags.HasFlag(UgcDetailRequestFlags.Metadata),
                                                                        flags.HasFlag(UgcDetailRequestFlags.KeyValueTags),
                                                                        flags.HasFlag(UgcDetailRequestFlags.Children));
                    if (requestId != null)
                    {
                        _ugcDetailRequests.Add(requestId, tcs);
                    }
                    else
                    {
                        tcs.TrySetResult(new UgcDetailReply());
                    }
                }
            }));
            return tcs.Task;
        }

        #endregion Methods


        /// <summary>
        /// Both overloads run the delegate through Do on the locked wrapper; the generic one
        /// returns its result.
        /// </summary>
        private void InvokeSteamOperation(Action<ISteamAPIWrap> action)
        {
            _steamApi.Do(action);
        }

        private T InvokeSteamOperation<T>(Func<ISteamAPIWrap, T> action)
        {
            return _steamApi.Do(action);
        }

        /// <summary>
        /// Hooked during InitSteam whether or not InitCore succeeded. Each monitor event becomes a
        /// reply message, delivered on the next after-tick.
        /// </summary>
        private void HookDownloadMonitorEvents(ISteamAPIWrap api)
        {
            api.UGCDownloadMonitor.DownloadComplete += (sender, wrap) => EnqueueReply(
                new UgcDownloadCompleteMessage(new UgcDownloadCompleteEventArgs(wrap.PublishedId, wrap.Destination)));

            api.UGCDownloadMonitor.DownloadFailed += (sender, wrap) => EnqueueReply(
                new UgcDownloadFailedMessage(new UgcDownloadFailedArgs((uint)wrap.PublishedId, wrap.ErrorCode, wrap.ErrorMessage, wrap.SteamErrorCode)));

            api.UGCDownloadMonitor.DownloadItemComplete += (sender, wrap) => EnqueueReply(
                new UgcDownloadItemCompleteMessage(new UgcItemDownloadCompleteEventArgs(wrap.PublishedId)));

            api.UGCDownloadMonitor.DownloadProgressChanged += (sender, wrap) => EnqueueReply(new UgcDownloadProgressChangedMessage(
                new UgcDownloadProgressArgs(wrap.PublishedId, wrap.DownloadProgress, null)));

            api.UGCDownloadMonitor.DownloadStarted += (sender, wrap) => EnqueueReply(
                new UgcDownloadStartedMessage(new UgcDownloadStartedArgs(wrap.PublishedId)));

            api.UGCDownloadMonitor.ItemStatusChanged += (sender, wrap) => EnqueueReply(
                new UgcItemStatusChangedMessage(new UgcItemStateChangedEventArgs(wrap.PublishedId, wrap.OldState, wrap.NewState)));
        }


        /// <summary>
        /// The same tag array is passed as both of the first two Init arguments, along with a
        /// one-element legacy DLC id list. The Init result is only logged; api.IsInitialized
        /// decides success. On failure, content lists are not loaded and no events are hooked.
        /// </summary>
        private bool InitCore(string[] requiredMods, string contentListCacheDirectoryPath, ISteamAPIWrap api)
        {
            var requiredLegacyDlcs = new[] { 221100 };
            var result = api.Init(requiredMods, requiredMods, requiredLegacyDlcs, true);

            Logger.InfoFormat("Steam init result: {0}", result);
            if (!api.IsInitialized)
            {
                return false;
            }

            // Content lists are loaded from the same directory that Shutdown saves them to.
            api.LoadContentLists(contentListCacheDirectoryPath);

            HookToSteamStatusEvents(api);
            HookFileDownloaderEvents(api);
            HookSubscriptionEvents(api);
            HookItemDetailsEvents(api);
            HookAuthorNameServiceEvents(api);

            return true;
        }

        private void HookAuthorNameServiceEvents(ISteamAPIWrap api)
        {
            api.AuthorNameService.AuthorNameRetrieved += (sender, args) => EnqueueReply(new AuthorNameRetrievedMessage(args));
        }

        private void HookToSteamStatusEvents(ISteamAPIWrap api)
        {
            api.SteamStatusChecker.StatusChanged += (sender, args) =>
                                                    {
                                                            EnqueueReply(new SteamClientStatusChangedMessage(
                                                                new ClientStatusChangedEventArgs(args.CurrentState.IsRunning, args.CurrentState.IsOnline)));
                                                    };
        }

        private void HookItemDetailsEvents(ISteamAPIWrap api)
        {
            // Matching tasks are copied and their entry is removed under the lock, and they are
            // completed outside it. Each waiting task gets its own UgcDetailReply built from
            // args.List. The message is enqueued even when no task was waiting, as for
            // fire-and-forget RequestUgcDetail.
            api.DetailClient.DetailsReceived += (sender, args) =>
            {
                var items = new HashSet<TaskCompletionSource<UgcDetailReply>>();
                lock (_ugcDetailRequests)
                {
                    if (_ugcDetailRequests.ContainsKey(args.RequestId))
                    {
                        items.AddRange(_ugcDetailRequests[args.RequestId]);
                        _ugcDetailRequests.Remove(args.RequestId);
                    }
                }

                if (items.Any())
                {
                    foreach (var item in items)
                    {
                        var reply = new UgcDetailReply(args.List.Select(SteamFileInfo.FromWrapper).ToHashSet());
                        item.SetResult(reply);
                    }
                }

                EnqueueReply(new UgcDetailRecievedMessage(new UgcDetailsEventArgs(args)));
            };

            // Every task waiting on the failed request id is completed with an empty reply rather
            // than faulted, so awaiting callers see no exception.
            api.DetailClient.DetailsFailed += (sender, args) =>
            {
                Logger.Debug("Steam UGC details failed");
                var items = new HashSet<TaskCompletionSource<UgcDetailReply>>();
                lock (_ugcDetailRequests)
                {
                    if (_ugcDetailRequests.ContainsKey(args.RequestId))
                    {
                        items.AddRange(_ugcDetailRequests[args.RequestId]);
                        _ugcDetailRequests.Remove(args.RequestId);
                    }
                }

                if (items.Any())
                {
                    foreach (var item in items)
                    {
                        var reply = new UgcDetailReply();
                        item.SetResult(reply);
                    }
                }

                EnqueueReply(new UgcDetailFailedMessage(args));
            };
        }


        private void HookSubscriptionEvents(ISteamAPIWrap api)
        {
            api.SubscribedListChanged += (sender, args) => EnqueueReply(new SubscribedContentListChangedMessage(args));
            api.AddonListChanged += (sender, args) => EnqueueReply(new AddonListChangedMessage(args));


            // Two handlers are attached to Subscribed: this one completes waiting SubscribeAsync
            // tasks with true, and the one below forwards the event to the mediator.
            api.Subscribed += (s, e) =>
            {
                Logger.DebugFormat("Item subscribed: id={0}", e.PublishedId);
                lock (_subscriptions)
                {
                    if (_subscriptions.ContainsKey(e.PublishedId))
                    {
                        foreach (var subscription in _subscriptions[e.PublishedId])
                        {
                            subscription.TrySetResult(true);
                        }

                        // The set is emptied but the key is kept, so a later SubscribeAsync for
                        // the same id reuses it.
                        _subscriptions[e.PublishedId].Clear();
                    }
                }
            };


            api.Subscribed += (sender, args) => EnqueueReply(new WorkshopItemSubscribedMessage(args));
            // Completes waiting tasks with false; TrySetResult leaves tasks that were already
            // canceled as they are.
            api.SubscribeFailed += (s, e) =>
            {
                lock (_subscriptions)
                {
                    Logger.ErrorFormat("Item subscribe failed: id={0}, error={1}", e.PublishedId, e.ErrorCode);
                    if (_subscriptions.ContainsKey(e.PublishedId))
                    {
                        foreach (var subscription in _subscriptions[e.PublishedId])
                        {
                            subscription.TrySetResult(false);
                        }

                        _subscriptions[e.PublishedId].Clear();
                    }
                }
            };

            api.SubscribeFailed += (sender, args) => EnqueueReply(new WorkshopItemSubscriptionFailedMessage(args));
            api.Unsubscribed += (sender, args) => EnqueueReply(new WorkshopItemUnsubscribedMessage(args));
            api.UnsubscribeFailed += (sender, args) => EnqueueReply(new WorkshopItemUnsubscriptionFailedMessage(args));
        }


        private void HookFileDownloaderEvents(ISteamAPIWrap api)
        {
            api.FileDownloader.CopyComplete += (sender, args) => EnqueueReply(new FileDownloaderCopyCompleteMessage(args));
            api.FileDownloader.CopyFailed += (sender, args) => EnqueueReply(new FileDownloaderCopyFailedMessage(args));
            api.FileDownloader.DownloadProgressChanged += (sender, args) => EnqueueReply(new FileDownloaderDownloadProgressChangedMessage(args));
            api.FileDownloader.DownloadFailed += (sender, args) => EnqueueReply(new FileDownloaderDownloadFailedMessage(args));
        }


        /// <summary>
        /// Safe to call from any thread because _replies is a ConcurrentQueue; messages wait for
        /// the next after-tick.
        /// </summary>
        private void EnqueueReply(SteamReplyMessage message)
        {
            _replies.Enqueue(message);
        }


        private void SteamApiRunnerOnAfterTick(object sender, EventArgs e)
        {
            if(_replies.IsEmpty) { return; }
            // The loop drains until the queue is empty, so messages enqueued while it runs are
            // dispatched in the same pass.
            while (_replies.TryDequeue(out var msg))
            {
                try
                {
                    // Dispatches by the message's runtime type rather than SteamReplyMessage. A
                    // throwing handler is logged and the rest of the queue is still sent.
                    _mediator.Send(msg.GetType(), msg);
                }
                catch (Exception ioe)
                {
                    Logger.Error(ioe);
                }
            }
        }


        #region Steam api transport methods

        /// <summary>
        /// Each call asks the wrap for a new service through Do, separate from the one passed to
        /// ServerBrowserService.
        /// </summary>
        public MatchmakingServiceWrap CreateMatchmakingServiceWrap()
        {
            return _steamApi.Do(t => t.CreateMatchmakingService());
        }


        public ServerRulesServiceWrap CreateRulesManagerWrap()
        {
            return _steamApi.Do(t => t.CreateServerRulesService());
        }

        #endregion
    }
}
