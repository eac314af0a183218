/*
 * Builds and drives a dialog that shows, for one server, which mods it requires and how each can
 * be satisfied, and then applies the user's choices. Each build pass matches the server's mod list
 * and signatures against installed extensions and Steam Workshop details, and fills three lists:
 * required, additional and unsupported. Every row in those lists carries an ordered set of
 * candidate actions. Triggers from the extension and load managers, or from LoadAsync, set
 * _refreshRequested and run a lock-guarded loop that rebuilds until no request is pending. Setup
 * subscribes to and waits for downloads, then loads exactly the chosen extensions and closes with
 * a Join result. The instance must be created on the UI thread because it captures that thread's
 * dispatcher, and Dispose must run to detach its event handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Servers;
using Launcher.ViewModels.Servers.Actions;
using SharedResources;
using SharedResources.Mvvm;
using SteamLayerWrap;
using Utils;
using Utils.Collections;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
    internal class ServerModsListViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        /// <summary>
        /// Values assigned to ViewName through SetView: Loading while a reload runs, Items once the
        /// lists are filled, and SetupMods during installation.
        /// </summary>
        public const string LoadingViewName = "Loading";
        public const string WorkingViewName = "Working";
        public const string ItemsViewName = "Items";
        public const string NoItemsViewName = "NoItems";

        public const string SetupModsViewName = "SetupMods";

        /// <summary>
        /// Pairs a server DLC flag with its Steam DLC app id; only Livonia is mapped here.
        /// </summary>
        private static readonly IDictionary<Steam.Servers.Dlcs, SteamDlcAppIds> DlcMap = new Dictionary<Steam.Servers.Dlcs, SteamDlcAppIds>
        {
            { Steam.Servers.Dlcs.Livonia, SteamDlcAppIds.Bliss }
        };

        /// <summary>
        /// Matches an http or https address, or one starting with www, inside the server name;
        /// HostName is taken from this when it succeeds.
        /// </summary>
        private static readonly Regex WebAddressMatchRegex = new Regex(@"(https?:\/\/(?:www\.|(?!www))[^\s\.]+\.[^\s]{2,}|www\.[^\s]+\.[^\s]{2,})", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        /// <summary>
        /// Looser fallback: any run of at least five non-space characters, a dot, then at least two
        /// more non-space characters.
        /// </summary>
        private static readonly Regex WebAddressMatchRegexSimple = new Regex(@"[^\s]{5,}\.[^\s]{2,}", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private readonly Extensions.IExtensionManager _extensionManager;
        private readonly Steam.ISteamUgcDownloadManager _ugcDownloadManager;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IParametersViewModel _parametersViewModel;
        private readonly Steam.ILauncherSteamFacade _steamFacade;
        private bool _isDataLive;
        private bool _isFixable;
        private bool _isSubscribeAllowed;
        private bool _manualChangeNeeded;
        private bool _refreshing;
        private bool _requiresAnyMod;
        private int _selectedTabIndex;
        private string _viewName;
        /// <summary>
        /// Copied from the server row in the constructor; AddLoadLibrary reads the row's own flag
        /// instead.
        /// </summary>
        private bool _isSignatureVerificationRequired;
        private bool _isDetailExpanded;
        private string _hostName;
        /// <summary>
        /// While non-null, an installation is in progress, and both LoadAsync and each build pass
        /// return without touching the lists.
        /// </summary>
        private WaitScreen _currentWaitScreen;
        private bool _dlcRequired;

        /// <summary>
        /// Serializes build loops so that two rebuilds never write the collections at the same
        /// time.
        /// </summary>
        private readonly AsyncLock _refreshLock = new AsyncLock();
        private bool _isExpansionTerrainRequired;

        private bool _isRequiredExpansionTerrainMissing;
        /// <summary>
        /// Set by every refresh trigger and cleared at the start of each pass. A request that
        /// arrives mid-build therefore causes one more pass instead of being lost.
        /// </summary>
        private bool _refreshRequested = true;
        private ServerJoinButtonMode _serverJoinButtonMode;
        /// <summary>
        /// Limits the host name lookup to the first completed build.
        /// </summary>
        private bool _firstTimeLoad = true;
        /// <summary>
        /// Set by WaitForModsToInstallAsync so that SetupModsCommandExecute can stop before
        /// changing which extensions are loaded.
        /// </summary>
        private bool _modsSubscribeFailed;

        public ServerModsListViewModel(
            [NotNull] ServerRowViewModel server,
            [NotNull] Steam.ILauncherSteamFacade steamFacade,
            [NotNull] Extensions.IExtensionManager extensionManager,
            Steam.ISteamUgcDownloadManager ugcDownloadManager,
            ILoadedExtensionsManager loadManager,
            IParametersViewModel parametersViewModel)
        {
            _steamFacade = steamFacade;
            _extensionManager = extensionManager;
            _ugcDownloadManager = ugcDownloadManager;
            _loadManager = loadManager;
            _parametersViewModel = parametersViewModel;

            // Server flags are copied once here; only ModList, Signatures and Dlcs are read again
            // on each build.
            ServerRowViewModel = server;
            SameModsRequired = server.SameModsRequired;
            IsSignatureVerificationRequired = server.SignatureCheckRequired;
            IsDedicated = server.SameModsRequired;
            IsExpansionTerrainRequired = server.IsExpansionTerrainRequired;
            IsRequiredExpansionTerrainMissing = server.IsRequiredExpansionTerrainMissing;

            RequiredItems = new ObservableCollection<ServerModsListItemViewModel>();
            AdditionalItems = new ObservableCollection<ServerModsListItemViewModel>();
            UnsupportedItems = new ObservableCollection<ServerModsListItemViewModel>();
            Dlcs = new ObservableCollection<ServerDlcItem>();

            // Subscribing is only enabled when Steam was running, initialized and online when the
            // model was constructed.
            Subscribe = new RelayCommand<ServerModsListItemViewModel>(SubscribeSingleDependencyExecute,
                livm => IsDataLive);

            CancelCommand = new RelayCommand<object>(o => DoRequestClose(ServerModsListDialogResult.None));

            // Disabled for a null row or a row whose Url is blank, so TryOpenUrl never receives
            // either.
            ShowWebPage = new RelayCommand<ServerModsListItemViewModel>(
                o => BrowserUtils.TryOpenUrl(o.Url),
                o => o != null && !string.IsNullOrWhiteSpace(o.Url));

            SetupModsCommand = new RelayCommand(SetupModsCommandExecute);
            ChangeModsCommand = new RelayCommand(ChangeModsCommandExecute);
            JoinCommand = new RelayCommand(ExecuteJoin);
            RefreshCommand = new RelayCommand(async () => { await LoadAsync(); });
            ToggleDetailsCommand = new RelayCommand(() => { IsDetailExpanded = !IsDetailExpanded; });
            NavigateToSteamDlcSiteCommand = new RelayCommand(() => BrowserUtils.TryOpenUrl("http://store.steampowered.com/dlc/1151700/"));

            // Snapshot taken once here. Each build pass computes its own local value for Steam
            // queries.
            IsDataLive = _steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline;

            IsModsOverflowSet = server.IsModListOverflowed;
            // Signature overflow is only flagged when the mod list itself did not overflow, so at
            // most one of the two flags is true.
            IsSignaturesOverflowSet = server.IsSignatureListOverflowed && !server.IsModListOverflowed;

            // These three subscriptions are undone in Dispose; without that, the managers keep
            // this model alive and keep posting rebuilds.
            _extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
            _extensionManager.ModSynchronized += ExtensionManagerOnModSynchronized;
            _loadManager.LoadedExtensionsListChanged += ExtensionManagerOnLoadedExtensionsListChanged;

            // Missing expansion terrain takes precedence over a locked server when choosing the
            // join button's mode.
            if (IsRequiredExpansionTerrainMissing)
            {
                ServerJoinButtonMode = ServerJoinButtonMode.ExpansionTerrainMissing;
            }
            else
            {
                ServerJoinButtonMode = ServerRowViewModel.IsLocked
                    ? ServerJoinButtonMode.Locked
                    : ServerJoinButtonMode.Join;
            }
            // Captures the dispatcher of the constructing thread; all later collection and view
            // updates are marshalled through it.
            UIContext = new DispatcherContext(Dispatcher.CurrentDispatcher);
        }

        public event EventHandler RequestClose;

        public ServerRowViewModel ServerRowViewModel { get; set; }

        public bool IsDataLive
        {
            get { return _isDataLive; }
            set { SetValue(ref _isDataLive, value, () => IsDataLive); }
        }

        public bool IsModsOverflowSet { get; set; }

        public bool IsSignaturesOverflowSet { get; set; }

        public bool SameModsRequired { get; set; }

        public bool IsDedicated { get; set; }

        public bool IsRequiredExpansionTerrainMissing
        {
            get { return _isRequiredExpansionTerrainMissing; }
            set { SetValue(ref _isRequiredExpansionTerrainMissing, value, () => IsRequiredExpansionTerrainMissing); }
        }

        public bool IsExpansionTerrainRequired
        {
            get { return _isExpansionTerrainRequired; }
            set { SetValue(ref _isExpansionTerrainRequired, value, () => IsExpansionTerrainRequired); }
        }

        public ServerModsListDialogResult ModalResult { get; private set; }

        public ICommand SubscribeAllCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand JoinCommand { get; private set; }
        public ICommand Subscribe { get; private set; }
        public ICommand ShowWebPage { get; private set; }

        public ICommand ChangeModsCommand { get; private set; }
        public ICommand SetupModsCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand ToggleDetailsCommand { get; private set; }
        public ICommand NavigateToSteamDlcSiteCommand { get; set; }

        public ObservableCollection<ServerModsListItemViewModel> RequiredItems { get; private set; }
        public ObservableCollection<ServerModsListItemViewModel> AdditionalItems { get; private set; }
        public ObservableCollection<ServerModsListItemViewModel> UnsupportedItems { get; private set; }
        public ObservableCollection<ServerDlcItem> Dlcs { get; private set; }
        public ListCollectionView MissingDlcs { get; private set; }

        public WaitScreen CurrentWaitScreen
        {
            get { return _currentWaitScreen; }
            set { SetValue(ref _currentWaitScreen, value, () => CurrentWaitScreen); }
        }

        public bool IsDetailExpanded
        {
            get { return _isDetailExpanded; }
            set { SetValue(ref _isDetailExpanded, value, () => IsDetailExpanded); }
        }

        public string HostName
        {
            get { return _hostName; }
            set { SetValue(ref _hostName, value, () => HostName); }
        }

        public string ViewName
        {
            get { return _viewName; }
            set { SetValue(ref _viewName, value, () => ViewName); }
        }

        public bool RequiresAnyMod
        {
            get { return _requiresAnyMod; }
            set { SetValue(ref _requiresAnyMod, value, () => RequiresAnyMod); }
        }

        public bool IsSignatureVerificationRequired
        {
            get { return _isSignatureVerificationRequired; }
            set { SetValue(ref _isSignatureVerificationRequired, value, () => IsSignatureVerificationRequired); }
        }

        public DispatcherContext UIContext { get; set; }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set { SetValue(ref _selectedTabIndex, value, () => SelectedTabIndex); }
        }

        public bool IsFixable
        {
            get { return _isFixable; }
            set { SetValue(ref _isFixable, value, () => IsFixable); }
        }

        public bool IsSubscribeAllowed
        {
            get { return _isSubscribeAllowed; }
            set { SetValue(ref _isSubscribeAllowed, value, () => IsSubscribeAllowed); }
        }

        public bool ManualChangeNeeded
        {
            get { return _manualChangeNeeded; }
            set { SetValue(ref _manualChangeNeeded, value, () => ManualChangeNeeded); }
        }

        public bool DlcRequired
        {
            get { return _dlcRequired; }
            set { SetValue(ref _dlcRequired, value, () => DlcRequired); }
        }

        public ServerJoinButtonMode ServerJoinButtonMode
        {
            get { return _serverJoinButtonMode; }
            set { SetValue(ref _serverJoinButtonMode, value, () => ServerJoinButtonMode); }
        }

        /// <summary>
        /// ModalResult is set before RequestClose is raised, so handlers can read the outcome
        /// inside the event.
        /// </summary>
        private void DoRequestClose(ServerModsListDialogResult dialogResult)
        {
            ModalResult = dialogResult;
            RequestClose.Raise(this, EventArgs.Empty);
        }


        private void ExtensionManagerOnLoadedExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The flag is raised before Refresh so that a loop already running will pick up this
            // change even if this call returns early.
            _refreshRequested = true;
            Refresh();
        }

        private void ExtensionManagerOnModSynchronized(object sender, ModSynchronizedArgs modSynchronizedArgs)
        {
            _refreshRequested = true;
            Refresh();
        }

        /// <summary>
        /// Posts a reload to the UI dispatcher and does not wait for it; reload=true switches to
        /// the Loading view first.
        /// </summary>
        private void Refresh()
        {
            UIContext.InvokeAsync(async () => await LoadAsync2CoreAsync(true));
        }

        /// <summary>
        /// Casts the row's identifier to SteamAddonIdentifier, and marks the row subscribed only
        /// when SubscribeAsync reports success.
        /// </summary>
        private async void SubscribeSingleDependencyExecute(ServerModsListItemViewModel livm)
        {
            var steamAddonIdentifier = (SteamAddonIdentifier)livm.Identifier;
            if (await _steamFacade.SubscribeAsync(steamAddonIdentifier.PublishId))
            {
                livm.IsSubscribed = true;
            }
        }

        private void ChangeModsCommandExecute()
        {
            DoRequestClose(ServerModsListDialogResult.ChangeMods);
        }

        /// <summary>
        /// The view switches first so that the user sees progress. If subscribing failed,
        /// WaitForModsToInstallAsync has already rebuilt the lists, and this method returns without
        /// closing.
        /// </summary>
        private async void SetupModsCommandExecute()
        {
            SetView(SetupModsViewName);

            await WaitForModsToInstallAsync(CancellationToken.None);
            if (_modsSubscribeFailed)
                return;

            var extensionsToTurnOn = new OrderedSet<ExtensionInfo>();
            // Walks the required, additional and unsupported rows in that order and reads each
            // row's chosen action. SubscribeAndLoadAction is checked first and resolved to the
            // now-installed extension by its Steam id; a row whose extension is not found adds
            // nothing.
            foreach (var item in RequiredItems.Concat(AdditionalItems).Concat(UnsupportedItems))
            {
                var modAction = item.CurrentAction;
                if (modAction is SubscribeAndLoadAction)
                {
                    var steamId = ((SubscribeAndLoadAction)modAction).SteamId;
                    var additionalExtension = _extensionManager.Get(new SteamAddonIdentifier(steamId));
                    if (additionalExtension != null)
                        extensionsToTurnOn.Add(additionalExtension);
                }
                else if (modAction is ILoadModAction)
                {
                    var extensionInfo = ((ILoadModAction)modAction).Extension;
                    if (extensionInfo != null)
                        extensionsToTurnOn.Add(extensionInfo);
                }
            }

            var extensionIdentifiers = extensionsToTurnOn
                .Select(t => t.Identifier)
                .ToList();

            // Replaces the loaded set with exactly these identifiers. Every loaded extension whose
            // row chose no loading action is left out.
            await _loadManager.SetExactly(extensionIdentifiers);

            DoRequestClose(ServerModsListDialogResult.Join);
        }

        /// <summary>
        /// Publishing the wait screen freezes rebuilds for the whole installation, because each
        /// build pass returns while CurrentWaitScreen is set.
        /// </summary>
        private async Task WaitForModsToInstallAsync(CancellationToken cancellationToken)
        {
            _modsSubscribeFailed = false;
            var screen = new WaitScreen(_extensionManager, _ugcDownloadManager, UIContext);
            UIContext.Invoke(() => CurrentWaitScreen = screen);
            // On failure, the screen must be cleared before the forced rebuild; otherwise
            // LoadAsync2CoreCoreAsync would see the screen and skip the pass.
            if (!await screen.SubscribeAsync(RequiredItems, AdditionalItems, UnsupportedItems, _steamFacade))
            {
                _modsSubscribeFailed = true;
                UIContext.Invoke(() =>
                {
                    CurrentWaitScreen = null;
                    return CurrentWaitScreen;
                });
                _refreshRequested = true;
                await LoadAsync2CoreAsync(true);
                return;
            }

            // Only reached after a successful subscribe; the screen stays visible until WaitAsync
            // completes and is then cleared on the UI thread.
            await screen.WaitAsync();

            UIContext.Invoke(() =>
            {
                CurrentWaitScreen = null;
                return CurrentWaitScreen;
            });
        }

        private void ExecuteJoin()
        {
            DoRequestClose(ServerModsListDialogResult.Join);
        }

        /// <summary>
        /// Ignored during an installation; otherwise runs the build loop on a thread pool thread
        /// without switching to the Loading view.
        /// </summary>
        public async Task LoadAsync()
        {
            if (CurrentWaitScreen != null) return;
            await Task.Run(async () =>
            {
                _refreshRequested = true;
                await LoadAsync2CoreAsync(false);
            });
        }

        /// <summary>
        /// A caller that finds a loop already running returns at once, relying on the flag it set
        /// to be seen by that loop's while check.
        /// </summary>
        private async Task LoadAsync2CoreAsync(bool reload = false)
        {

            if (_refreshing)
                return;
            using (await _refreshLock.LockAsync())
            {
                _refreshing = true;
                try
                {
                    // Clearing the flag before each pass means a trigger arriving during the pass
                    // sets it again and causes exactly one more iteration.
                    while (_refreshRequested)
                    {
                        _refreshRequested = false;
                        await LoadAsync2CoreCoreAsync(reload);
                    }
                }
                finally
                {
                    _refreshing = false;
                }
            }
        }

        private async Task LoadAsync2CoreCoreAsync(bool reload = false)
        {

            // Checked again per pass because an installation may have started after the loop
            // began.
            if (CurrentWaitScreen != null)
                return;
            if (reload)
                SetView(LoadingViewName);
            var isDataLive = _steamFacade.IsSteamClientRunning && _steamFacade.IsSteamInitialized && _steamFacade.IsOnline;

            // Snapshots taken here keep a single pass consistent even if the managers change while
            // it awaits Steam.
            var allExtensions = _extensionManager.ObservableExtensions.ToList();
            var loadedExtensions = _loadManager.LoadedExtensions.ToList();

            var serverMods = ServerRowViewModel.ModList;
            var signatures = ServerRowViewModel.Signatures;
            var simlifiedSignatures = ServerRowViewModel.SimlifiedSignatures;

            // Remembers the user's current choices so they survive the rebuild: required rows
            // keyed by display name, the others by extension, first occurrence kept on duplicates.
            var previousRequiredItemsAction = new Dictionary<string, IServerModAction>();
            foreach (var item in RequiredItems)
            {
                if (!previousRequiredItemsAction.ContainsKey(item.DisplayName))
                    previousRequiredItemsAction.Add(item.DisplayName, item.CurrentAction);
            }
            var previousAdditionalItemsAction = new Dictionary<ExtensionInfo, IServerModAction>();
            foreach (var item in AdditionalItems)
            {
                if (!previousAdditionalItemsAction.ContainsKey(item.Extension))
                    previousAdditionalItemsAction.Add(item.Extension, item.CurrentAction);
            }
            var previousUnsupportedItemsAction = new Dictionary<ExtensionInfo, IServerModAction>();
            foreach (var item in UnsupportedItems)
            {
                if (!previousUnsupportedItemsAction.ContainsKey(item.Extension))
                    previousUnsupportedItemsAction.Add(item.Extension, item.CurrentAction);
            }

            var listOfMods1 = new OrderedSet<ServerModsListItemViewModel>();

            var modMatching = new ModMatching(allExtensions, null);
            // Extensions whose signatures appear in the server's signature list; used both to flag
            // mismatches and to seed the additional list.
            var extensionBySignatures = modMatching.GetBySignatures(signatures);

            var steamIds = allExtensions
                .OfType<SteamAddonIdentifier>()
                .Select(t => t.PublishId)
                .ToHashSet();

            // Steam details are requested for server mods whose Steam ids are not in steamIds, and
            // only when Steam is live.
            var steamInfo = await GetSteamInfoForModsAsync(isDataLive, steamIds);

            var steamInfoForServerMods = steamInfo
                .ToDictionarySafe(t => t.PublishedId, t => t);

            // First pass over the server mods collects the Steam ids that the suggestion registry
            // maps them to, so their details can be fetched before items are built.
            var suggestedModRegistry = new SuggestedModsRegistry();

            var suggestedModSteamIds = new HashSet<ulong>();
            foreach (var mod in serverMods)
            {
                var modMatchMask = suggestedModRegistry.ResolveMod(ServerRowViewModel, mod);
                if (modMatchMask?.Data != null && modMatchMask.Data.SteamId != null)
                    suggestedModSteamIds.Add(modMatchMask.Data.SteamId.Value);
            }

            Dictionary<ulong, SteamFileInfo> infoForSuggestedMods = new Dictionary<ulong, SteamFileInfo>();
            if (suggestedModSteamIds.Any())
            {
                // Each returned file is indexed by PublishedId; when an id repeats, the first file
                // is kept.
                foreach (var file in await GetSteamInfoForModsAsync(isDataLive, suggestedModSteamIds))
                {
                    if (!infoForSuggestedMods.ContainsKey(file.PublishedId))
                        infoForSuggestedMods.Add(file.PublishedId, file);
                }
            }

            // Candidate actions are gathered in priority order: an installed extension matched by
            // Steam id, or else subscribing through the fetched Steam details. Hash matches come
            // next, then name matches.
            foreach (var mod in serverMods)
            {
                var actions = new OrderedSet<IServerModAction>();
                var itemViewModel = new ServerModsListItemViewModel
                {
                    DisplayName = mod.ModName,
                    IsSteam = mod.SteamId != 0
                };

                var viaSteamId = modMatching.GetBySteamId(mod.SteamId);
                if (viaSteamId != null)
                {
                    AddLoadLibraryActions(new[] { viaSteamId }, extensionBySignatures, actions);
                }
                else if (steamInfoForServerMods.ContainsKey(mod.SteamId))
                {
                    var steamFileInfo = steamInfoForServerMods[mod.SteamId];
                    actions.Add(new SubscribeAndLoadAction(steamFileInfo));
                }

                // A hash of zero or less is treated as absent, and no hash lookup is made.
                if (mod.Hash > 0)
                {
                    var viaHash = modMatching.GetByHash(mod.Hash);
                    AddLoadLibraryActions(viaHash, extensionBySignatures, actions);
                }

                var viaName = modMatching.GetByName(mod.ModName);
                AddLoadLibraryActions(viaName, extensionBySignatures, actions);

                // Fallback when nothing matched. For example, a mod with SteamId 0, Hash 0, no
                // name match and no suggestion ends up with ActionRequired, Ignore, FindOnWorkshop
                // and FindOnWeb, in that order.
                if (!actions.Any())
                {
                    IServerModAction finalAction = null;

                    var suggestedMod = suggestedModRegistry.ResolveMod(ServerRowViewModel, mod);
                    if (suggestedMod != null)
                    {
                        // Three cases: the suggested Steam item is already installed, so it is
                        // loaded; no details were fetched, so it is subscribed by name and id
                        // alone; or details exist, so it is subscribed with them.
                        if (suggestedMod.Data.SteamId != null)
                        {
                            var viaSteamId2 = modMatching.GetBySteamId(suggestedMod.Data.SteamId.Value);
                            finalAction = viaSteamId2 != null
                                ? (IServerModAction)new LoadFromLibraryAction(viaSteamId2)
                                : (
                                    !infoForSuggestedMods.ContainsKey(suggestedMod.Data.SteamId.Value)
                                        ? (IServerModAction)new SubscribeAndLoadAction(suggestedMod.DisplayName,
                                            suggestedMod.Data.SteamId.Value, "", 0)
                                        : new SubscribeAndLoadAction(
                                            infoForSuggestedMods[suggestedMod.Data.SteamId.Value]));
                        }
                        else if (!string.IsNullOrWhiteSpace(suggestedMod.Data.ManualDownloadUrl))
                        {
                            // For a suggestion with only a manual download URL, EasyActionRequired
                            // is placed ahead of the download action.
                            actions.Add(new EasyActionRequired(suggestedMod.DisplayName));
                            finalAction = new ManualDownloadFromWebAction(suggestedMod.DisplayName,
                                suggestedMod.Data.ManualDownloadUrl);
                        }
                    }

                    if (finalAction == null)
                    {
                        finalAction = new ActionRequired(mod.ModName);
                    }
                    actions.Add(finalAction);

                    actions.Add(new IgnoreAction());
                    actions.Add(new FindOnWorkshopAction(itemViewModel.DisplayName));
                    actions.Add(new FindOnWebAction(itemViewModel.DisplayName));
                }
                else
                {
                    // Matched rows also get the same three generic actions, after the matched
                    // ones.
                    actions.Add(new IgnoreAction());
                    actions.Add(new FindOnWorkshopAction(itemViewModel.DisplayName));
                    actions.Add(new FindOnWebAction(itemViewModel.DisplayName));
                }

                itemViewModel.AvailableActions.AddRange(actions);
                listOfMods1.Add(itemViewModel);
            }

            var addtionalMods = new OrderedSet<ServerModsListItemViewModel>();
            // Signature-matched extensions not already attached to a required row start the
            // additional list.
            var requiredModsModel = extensionBySignatures
                .Except(listOfMods1.Select(t => t.Extension))
                .ToHashSet();

            // When the server neither requires identical mods nor verifies signatures, every
            // currently loaded extension is also offered as additional.
            if (!SameModsRequired && !IsSignatureVerificationRequired)
            {
                var loadedModsNotRequired = allExtensions
                    .Where(t => loadedExtensions.Contains(t.Identifier))
                    .Where(t => !requiredModsModel.Contains(t))
                    .ToHashSet();
                requiredModsModel.UnionWith(loadedModsNotRequired);
            }

            // Extensions that required rows will load, taken from the chosen action or, when none
            // is chosen, the first available one.
            var loadedMods = listOfMods1.Select(t => t.CurrentAction ?? t.AvailableActions?.FirstOrDefault())
                .OfType<ILoadModAction>()
                .Where(t => t.Extension != null)
                .Select(t => t.Extension).ToHashSet();

            var steamIdsLoadedExtensions = loadedMods
                .Select(t => t.Identifier)
                .OfType<SteamAddonIdentifier>()
                .Select(t => t.PublishId)
                .ToHashSet();

            // An extension is skipped if a required row already loads it, or loads another
            // extension with the same Steam publish id.
            foreach (var extensionInfo in requiredModsModel)
            {
                if (loadedMods.Contains(extensionInfo))
                    continue;
                var steamAddonIdentifier = extensionInfo.Identifier as SteamAddonIdentifier;
                var steamIdLoaded = steamAddonIdentifier == null ? 0 : steamAddonIdentifier.PublishId;
                if (steamAddonIdentifier != null && steamIdsLoadedExtensions.Contains(steamIdLoaded))
                    continue;
                var itemViewModel = new ServerModsListItemViewModel
                {
                    Extension = extensionInfo,
                    IsSteam = steamIdLoaded != 0,
                    State = ServerModItemViewModelState.SignatureMatch,
                    DisplayName = extensionInfo.DisplayName
                };
                // Loaded extensions list KeepLoaded before Unload; extensions that are not loaded
                // list Ignore before LoadFromLibrary.
                if (loadedExtensions.Contains(extensionInfo.Identifier))
                {
                    itemViewModel.AvailableActions.Add(new KeepLoadedAction(extensionInfo));
                    itemViewModel.AvailableActions.Add(new UnloadAction());
                }
                else
                {
                    itemViewModel.AvailableActions.Add(new IgnoreAction());
                    itemViewModel.AvailableActions.Add(new LoadFromLibraryAction(extensionInfo));
                }
                addtionalMods.Add(itemViewModel);
            }

            var unrelatedMods = allExtensions
                .Where(t => loadedExtensions.Contains(t.Identifier))
                .Where(t => !requiredModsModel.Contains(t))
                .ToHashSet();

            var unsupportedMods = new OrderedSet<ServerModsListItemViewModel>();
            foreach (var extensionInfo in unrelatedMods)
            {
                var itemViewModel = new ServerModsListItemViewModel
                {
                    Extension = extensionInfo,
                    State = ServerModItemViewModelState.SignatureMatch,
                    DisplayName = extensionInfo.DisplayName,
                    IsSteam = extensionInfo.Identifier is SteamAddonIdentifier
                };

                if (loadedExtensions.Contains(extensionInfo.Identifier))
                {
                    // Lenient servers list such an extension as additional, with KeepLoaded first;
                    // strict servers list it as unsupported, with Unload first.
                    if (!SameModsRequired && !IsSignatureVerificationRequired)
                    {
                        itemViewModel.AvailableActions.Add(new KeepLoadedAction(extensionInfo));
                        itemViewModel.AvailableActions.Add(new UnloadAction());
                        addtionalMods.Add(itemViewModel);
                    }
                    else
                    {
                        itemViewModel.AvailableActions.Add(new UnloadAction());
                        itemViewModel.AvailableActions.Add(new KeepLoadedAction(extensionInfo));
                        unsupportedMods.Add(itemViewModel);
                    }
                }
            }

            // A remembered choice is restored only if the rebuilt row offers an equal action, so
            // that choices which no longer apply fall away.
            foreach (var pair in previousRequiredItemsAction)
            {
                var item = listOfMods1.FirstOrDefault(t => t.DisplayName == pair.Key);
                if (item is not null &&
                    item.AvailableActions.Any(t => object.Equals(t, pair.Value)))
                    item.CurrentAction = pair.Value;
            }

            foreach (var pair in previousAdditionalItemsAction)
            {
                var item = addtionalMods.FirstOrDefault(t => t.Extension is not null && t.Extension == pair.Key);
                if (item is not null &&
                    item.AvailableActions.Any(t => object.Equals(t, pair.Value)))
                    item.CurrentAction = pair.Value;
            }

            foreach (var pair in previousUnsupportedItemsAction)
            {
                var item = unsupportedMods.FirstOrDefault(t => t.Extension is not null && t.Extension == pair.Key);
                if (item is not null &&
                    item.AvailableActions.Any(t => object.Equals(t, pair.Value)))
                    item.CurrentAction = pair.Value;
            }

            if (_firstTimeLoad)
            {
                // Host name lookup runs in the background and is not awaited: first the server
                // name is tried against both regexes, then a reverse DNS lookup on the IP. Any
                // exception leaves the name null.
                Task.Factory.StartNew(() =>
                {
                    string hostName = null;
                    try
                    {
                        var match = WebAddressMatchRegex.Match(ServerRowViewModel.Name);
                        if (match.Success)
                        {
                            hostName = match.Value;
                        }
                        else
                        {
                            match = WebAddressMatchRegexSimple.Match(ServerRowViewModel.Name);
                            if (match.Success)
                            {
                                hostName = match.Value;
                            }
                            else
                            {
                                var hostEntry = Dns.GetHostEntry(ServerRowViewModel.IpAddress);
                                hostName = hostEntry.HostName;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    UIContext.Invoke(() => HostName = hostName);
                });
            }
            // One entry per item of ServerBrowserHelper.DlcMap: owned means installed locally, and
            // required means the server's Dlcs flags include it.
            var dlcs = new OrderedSet<ServerDlcItem>();
            foreach (var t in ServerBrowserHelper.DlcMap)
            {
                var owned = _steamFacade.IsDlcInstalled(t.Value.SteamAppId);
                var required = ServerRowViewModel.Dlcs.HasFlag(t.Key);
                dlcs.Add(new ServerDlcItem { Dlc = t.Key, DlcName = t.Value.DisplayName, IsOwned = owned, IsRequired = required });
            }

            // All collection updates happen in one UI-thread call so that bindings never see a
            // partly rebuilt set of lists.
            UIContext.Invoke(() =>
            {
                Dlcs.SetRange(dlcs);
                DlcRequired = dlcs.Any(t => t.IsRequired && !t.IsOwned);
                // GetDefaultView returns the shared default view of Dlcs, so this filter applies
                // to every binding that uses that default view.
                MissingDlcs = (ListCollectionView)CollectionViewSource.GetDefaultView(Dlcs);
                MissingDlcs.Filter = o => ((ServerDlcItem)o).IsRequired && !((ServerDlcItem)o).IsOwned;
                RequiredItems.SetRange(listOfMods1);
                AdditionalItems.SetRange(addtionalMods);
                UnsupportedItems.SetRange(unsupportedMods);
            });
            
            // The Items view is only shown after the lists are filled. _firstTimeLoad is cleared
            // here, so a pass that returned early does not count.
            SetView(ItemsViewName);
            _firstTimeLoad = false;
        }

        /// <summary>
        /// Builds one action per extension, then puts plain LoadFromLibraryAction entries first;
        /// OrderBy is stable, so for example [mismatch A, plain B] becomes [B, A].
        /// </summary>
        private void AddLoadLibraryActions(ICollection<ExtensionInfo> extensions, ICollection<ExtensionInfo> signaedExtensions, OrderedSet<IServerModAction> actions)
        {
            var temp = new OrderedSet<IServerModAction>();
            foreach (var extensionInfo in extensions)
            {
                AddLoadLibrary(signaedExtensions, extensionInfo, temp);
            }

            actions.AddRange(temp.OrderBy(t => t.GetType() == typeof(LoadFromLibraryAction) ? 0 : 1));
        }

        private void AddLoadLibrary(ICollection<ExtensionInfo> extensionBySignatures, ExtensionInfo extensionInfo, OrderedSet<IServerModAction> actions)
        {

            IServerModAction action;
            // A mismatch action is only chosen when the server row requires signature checks and
            // the extension is not among the signature matches.
            if (ServerRowViewModel.SignatureCheckRequired && !extensionBySignatures.Contains(extensionInfo))
            {
                action = new LoadFromLibrarySignatureMismatchAction(extensionInfo);
            }
            else
            {
                action = new LoadFromLibraryAction(extensionInfo);
            }
            actions.Add(action);
        }

        private void SetView(string view)
        {
            UIContext.Invoke(() => ViewName = view);
        }

        /// <summary>
        /// Picks server mods with a positive Steam id that is not in knownSteamIds. Steam is
        /// queried only when that leaves at least one id and Steam is live; otherwise the result is
        /// an empty set.
        /// </summary>
        private async Task<ISet<SteamFileInfo>> GetSteamInfoForModsAsync(bool isDataLive, ISet<ulong> knownSteamIds)
        {
            var steamModIds = ServerRowViewModel.ModList
                .Where(modViewModel => modViewModel != null && modViewModel.SteamId > 0)
                .Where(modViewModel => !knownSteamIds.Contains(modViewModel.SteamId))
                .Select(modViewModel => modViewModel.SteamId)
                .ToArray();

            return steamModIds.Any() & isDataLive
                ? (await _steamFacade.RequestUgcDetailAsync(steamModIds,
                    UgcDetailRequestFlags.KeyValueTags)).List
                : new HashSet<SteamFileInfo>();
        }

        /// <summary>
        /// Subscribed and detached like the other handlers, but it does nothing, so a change to the
        /// extension list alone starts no rebuild.
        /// </summary>
        private void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Detaches all three manager handlers; after this, no further rebuilds are posted by those
        /// managers.
        /// </summary>
        public void Dispose()
        {
            _extensionManager.ExtensionsListChanged -= ExtensionManagerOnExtensionsListChanged;
            _extensionManager.ModSynchronized -= ExtensionManagerOnModSynchronized;
            _loadManager.LoadedExtensionsListChanged -= ExtensionManagerOnLoadedExtensionsListChanged;
        }
    }
}
