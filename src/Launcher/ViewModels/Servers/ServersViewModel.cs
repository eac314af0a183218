/*
 * Runs the server browser: it builds one tab view model per ServerBrowserTab, each with its own
 * list source, restores and saves each tab's filter and sort in ServerBrowser.json in the app data
 * folder, and refreshes the selected tab. Every tab change goes through ChangeTabRequest, which
 * cancels the previous refresh before activating the new tab. Joining from a server row or by
 * direct connect ends in IGameLauncher.PlayAsync with a join context; a row join may first show
 * the mods dialog and ask for a password. InitializeAsync loads the official server list and then
 * activates the selected tab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Steam;
using Launcher.Steam.Servers;
using Launcher.Views.Servers;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The server browser: its tabs (official, community, friends, recent, favourites, LAN), the refresh of the
    /// selected tab, favourites, joining a server (mods, password) and direct connect.
    /// </summary>
    internal class ServersViewModel : ViewModel
    {
        private const string SettingsFileName = "ServerBrowser.json";
        private static readonly ILog Logger = LogManager.GetLogger("ServersViewModel");
        /// <summary>
        /// SelectedTabIndex indexes this array, so index 3 is Recent; the order also sets the order
        /// in which the tabs are built.
        /// </summary>
        private static readonly ServerBrowserTab[] TabOrder =
        {
            ServerBrowserTab.Official, ServerBrowserTab.Community, ServerBrowserTab.Friends,
            ServerBrowserTab.Recent, ServerBrowserTab.Favorites, ServerBrowserTab.Lan
        };

        private readonly IGameLauncher _gameLauncher;
        private readonly ILauncherSteamFacade _steamFacade;
        private readonly IContext _uiContext;
        private readonly IExtensionManager _extensionManager;
        private readonly ILauncherViewModel _launcherViewModel;
        private readonly IDialogService _dialogService;
        private readonly IKnownPathsService _knownPathsService;
        private readonly ISteamUgcDownloadManager _ugcDownloadManager;
        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IParametersViewModel _parameters;
        /// <summary>
        /// Shared by the row creation context and the official and community sources, and loaded by
        /// InitializeAsync.
        /// </summary>
        private readonly BiServersList _biServersList = new BiServersList();
        private readonly ServerRowViewModel.ServerRowViewModelCreationContext _creationContext;
        private readonly IDictionary<ServerBrowserTab, ServersTabViewModel> _tabs = new Dictionary<ServerBrowserTab, ServersTabViewModel>();
        /// <summary>
        /// Replaced on each tab change; only the latest one's token goes to the active tab.
        /// </summary>
        private CancellationTokenSource _refreshCancellation = new CancellationTokenSource();
        private int _selectedTabIndex;

        public ServersViewModel(IGameExecutor gameExecutor, IGameLauncher gameLauncher, ILauncherSteamFacade steamFacade, IContext uiContext,
            Version gameVersion, IExtensionManager extensionManager, ILauncherViewModel launcherViewModel, IDialogService dialogService,
            IMediator mediator, IKnownPathsService knownPathsService, ISteamUgcDownloadManager ugcDownloadManager,
            ILoadedExtensionsManager loadManager, IParametersViewModel parameters)
        {
            _gameLauncher = gameLauncher;
            _steamFacade = steamFacade;
            _uiContext = uiContext;
            _extensionManager = extensionManager;
            _launcherViewModel = launcherViewModel;
            _dialogService = dialogService;
            _knownPathsService = knownPathsService;
            _ugcDownloadManager = ugcDownloadManager;
            _loadManager = loadManager;
            _parameters = parameters;

            // Every tab's rows share this context, so join and favourite clicks come back to this
            // class's JoinServer and ToggleFavorite.
            _creationContext = new ServerRowViewModel.ServerRowViewModelCreationContext(
                ServerStatusDeciderFactory.Create(gameVersion), gameExecutor, gameLauncher, JoinServer,
                steamFacade.ServerBrowserService, ToggleFavorite, gameVersion, _biServersList, steamFacade);

            var registry = new ServerModRegistry(ServerViewModelFactoryMethod);
            var tabParams = new ServersTabViewModel.ServersTabViewModelParams(gameExecutor, gameLauncher, gameVersion, uiContext,
                registry, extensionManager, this, mediator);
            foreach (var tab in TabOrder)
            {
                // Recent has its own source, and every other tab gets a ListTypeServerListSource
                // of the mapped type. Official and community get a deferred Select over the
                // official servers, which is evaluated each time it is enumerated rather than
                // here; the other tabs get null.
                var source = tab == ServerBrowserTab.Recent
                    ? new RecentServerListSource(ServerViewModelFactoryMethod, steamFacade.ServerBrowserService)
                    : (IServerListSource)new ListTypeServerListSource(ServerViewModelFactoryMethod, steamFacade.ServerBrowserService, ToListType(tab),
                        tab == ServerBrowserTab.Official || tab == ServerBrowserTab.Community ? _biServersList.OfficialServers.Select(t => new IPEndPoint(t.Address, t.Port)) : null);
                _tabs[tab] = new ServersTabViewModel(tabParams, source, tab);
            }
            // Runs after all six tabs exist, because ApplyTabSettings writes into each tab.
            LoadSettings();

            DirectConnectCommand = new RelayCommand(DirectConnect);
        }

        public ServersTabViewModel OfficialTab { get { return _tabs[ServerBrowserTab.Official]; } }
        public ServersTabViewModel CommunityTab { get { return _tabs[ServerBrowserTab.Community]; } }
        public ServersTabViewModel FriendsTab { get { return _tabs[ServerBrowserTab.Friends]; } }
        public ServersTabViewModel RecentTab { get { return _tabs[ServerBrowserTab.Recent]; } }
        public ServersTabViewModel FavoritesTab { get { return _tabs[ServerBrowserTab.Favorites]; } }
        public ServersTabViewModel LanTab { get { return _tabs[ServerBrowserTab.Lan]; } }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                // Only an actual change of index activates a tab, without force; a value outside 0
                // to 5 throws from TabOrder.
                if (SetValue(ref _selectedTabIndex, value))
                {
                    ChangeTabRequest(TabOrder[value], false);
                }
            }
        }

        public bool IsServerBrowserAvailable
        {
            // Needs both the Steam client running and Steam online.
            get { return _steamFacade.IsSteamClientRunning && _steamFacade.IsOnline; }
        }

        public ICommand DirectConnectCommand { get; private set; }

        public ServerRowViewModel ServerViewModelFactoryMethod(IServerInfo serverInfo)
        {
            return ServerRowViewModel.Create(_creationContext, serverInfo);
        }

        public async Task InitializeAsync()
        {
            try
            {
                // A failure to load the official list is logged, and the first refresh still runs.
                await _biServersList.InitializeAsync();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Needed because the setter activates a tab only on a change, and the starting index
            // has not changed; the call runs on the UI context.
            _uiContext.Invoke(() => ChangeTabRequest(TabOrder[SelectedTabIndex], false));
        }

        public void ChangeTabRequest(ServerBrowserTab tab, bool force)
        {
            var cancellation = new CancellationTokenSource();
            // Exchange puts in the new source and returns the old one in one step, and cancelling
            // that old one stops the previous tab's refresh before the new tab starts.
            Interlocked.Exchange(ref _refreshCancellation, cancellation).Cancel();
            _tabs[tab].Activate(cancellation.Token, force);
        }

        public void CancelRefresh()
        {
            // Cancels only the latest refresh; the next tab change makes a fresh source, so later
            // refreshes still run.
            _refreshCancellation.Cancel();
        }

        public void Shutdown()
        {
            CancelRefresh();
        }

        public void Save()
        {
            var settings = new ServerBrowserSettings
            {
                OfficialTab = GetTabSettings(OfficialTab),
                CommunityTab = GetTabSettings(CommunityTab),
                FriendsTab = GetTabSettings(FriendsTab),
                RecentTab = GetTabSettings(RecentTab),
                FavoritesTab = GetTabSettings(FavoritesTab),
                LanTab = GetTabSettings(LanTab),
            };
            // Writes all six tabs at once, overwriting the earlier file.
            JsonSerializerHelper.SerializeToFile(SettingsFilePath, settings);
        }

        private string SettingsFilePath
        {
            get { return Path.Combine(_knownPathsService.AppDataFolderPath, SettingsFileName); }
        }

        private void LoadSettings()
        {
            try
            {
                // Any exception while reading or applying is logged as a warning, so tabs applied
                // before the failure keep their restored settings and the rest keep their current
                // ones.
                var settings = JsonSerializerHelper.DeserializeFromFile(SettingsFilePath, new ServerBrowserSettings());
                ApplyTabSettings(OfficialTab, settings.OfficialTab);
                ApplyTabSettings(CommunityTab, settings.CommunityTab);
                ApplyTabSettings(FriendsTab, settings.FriendsTab);
                ApplyTabSettings(RecentTab, settings.RecentTab);
                ApplyTabSettings(FavoritesTab, settings.FavoritesTab);
                ApplyTabSettings(LanTab, settings.LanTab);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        private static ServerBrowserTabSettings GetTabSettings(ServersTabViewModel tab)
        {
            // The filter is stored as a one-element array, with null text saved as "", and the
            // sort as its enum name.
            return new ServerBrowserTabSettings
            {
                Filters = new[] { tab.Filter.FilterText ?? "" },
                Sort = tab.Sort.ToString(),
                IsSortReversed = tab.SortReversed
            };
        }

        private static void ApplyTabSettings(ServersTabViewModel tab, ServerBrowserTabSettings settings)
        {
            // A tab with no stored settings is left as it is.
            if (settings == null)
            {
                return;
            }
            // Stored filters are joined by spaces into one text, so ["map:Chernarus", "noempty"]
            // becomes "map:Chernarus noempty"; a null array gives empty text.
            tab.Filter.FilterText = string.Join(" ", settings.Filters ?? new string[0]);
            PingSorterMode sort;
            // An unknown or missing sort name leaves the tab's sort unchanged, while SortReversed
            // is applied either way.
            if (Enum.TryParse(settings.Sort, out sort))
            {
                tab.Sort = sort;
            }
            tab.SortReversed = settings.IsSortReversed;
        }

        private static ListType ToListType(ServerBrowserTab tab)
        {
            switch (tab)
            {
                case ServerBrowserTab.Official:
                    return ListType.Official;
                case ServerBrowserTab.Friends:
                    return ListType.Friends;
                case ServerBrowserTab.Favorites:
                    return ListType.Favorite;
                case ServerBrowserTab.Lan:
                    return ListType.Lan;
                // Community and every tab not listed map to Community; Recent never gets here
                // because it uses its own source.
                default:
                    return ListType.Community;
            }
        }

        private bool ToggleFavorite(ServerRowViewModel server)
        {
            var service = _steamFacade.ServerBrowserService;
            if (service.IsFavorite(server.ServerKey))
            {
                service.RemoveFavorite(server.ServerKey);
            }
            else
            {
                service.AddFavorite(server.ServerKey);
            }
            // Returns the state read back from the service after the toggle.
            return service.IsFavorite(server.ServerKey);
        }

        private async void JoinServer(ServerRowViewModel server)
        {
            try
            {
                // The mods dialog opens only when the server lists mods or the player has mods
                // loaded; with neither, the join goes straight on.
                if (server.ModList.Any() || _loadManager.LoadedExtensions.Any())
                {
                    var modsViewModel = new ServerModsListViewModel(server, _steamFacade, _extensionManager, _ugcDownloadManager, _loadManager, _parameters);
                    await _dialogService.ShowDialog(new ServerModsWindow(modsViewModel), async () => await modsViewModel.LoadAsync());
                    modsViewModel.Dispose();
                    // ChangeMods switches to the addons page and still ends the join, because only
                    // Join goes on.
                    if (modsViewModel.ModalResult == ServerModsListDialogResult.ChangeMods)
                    {
                        _launcherViewModel.MainViewMode = MainViewMode.Addons;
                    }
                    if (modsViewModel.ModalResult != ServerModsListDialogResult.Join)
                    {
                        return;
                    }
                }

                string password = server.Password;
                // A password already on the row is used as it is; the dialog opens only when none
                // is set and the server requires one, and cancelling it stops the join.
                if (password == null && server.IsPasswordRequired)
                {
                    var passwordViewModel = new ServerPasswordViewModel(server) { ServerRow = server };
                    if (new ServerPasswordWindow(passwordViewModel).ShowDialog() != true)
                    {
                        return;
                    }
                    password = passwordViewModel.Password;
                }

                // The server's anti-cheat flag becomes BattlEyeRequired in the join context.
                await _gameLauncher.PlayAsync(CreateJoinContext(server.IpAddress.ToString(), (ushort)server.Port, password, server.IsAntiCheatEnabled),
                    GameLauncherInvocationSource.JoinServer);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void DirectConnect()
        {
            var viewModel = new DirectConnectViewModel();
            var window = new DirectConnectWindow(viewModel);
            if (window.ShowDialog() != true)
            {
                return;
            }
            string host;
            ushort port;
            // An address that doesn't parse ends the command without starting the game.
            if (DirectConnectViewModel.TryParse(viewModel.Address, out host, out port))
            {
                try
                {
                    // A direct connect never requires BattlEye, and the password is read from the
                    // window's password box.
                    await _gameLauncher.PlayAsync(CreateJoinContext(host, port, window.PasswordBox.Password, false), GameLauncherInvocationSource.DirectConnect);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// The game start for joining a server: its address, port and password are handed to the game's parameters.
        /// </summary>
        public static IGameParameterProcessorContext CreateJoinContext(string address, ushort port, string password, bool battlEyeRequired)
        {
            // The other context fields keep their defaults, so ForceVanilla and IgnoreConnect are
            // false and no mission or extra parameters are set.
            return new GameParameterProcessorContext
            {
                DirectConnectIpAddress = address,
                DirectConnectPort = port,
                DirectConnectPassword = password,
                BattlEyeRequired = battlEyeRequired
            };
        }
    }
}
