/*
 * Shows one server-browser tab: server rows from a server list source are registered in a shared
 * mod registry, added to an observable collection and displayed through a filtered, custom-sorted
 * collection view. Activate unregisters and clears the tab's rows, then starts RefreshAsync on the
 * source. The source's ExpandedRaw event then delivers batches that are registered, mod-matched
 * and added on the UI context, and Completed stamps the refresh time and clears IsRefreshing.
 * Filter changes are parsed into a ServerBrowserFilter snapshot that FilterFnc tests against each
 * row, while Sort and SortReversed drive the PingSorter. A Steam status message toggles
 * availability and cancels the parent's refresh when Steam goes offline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using Launcher.Extensions;
using Launcher.Steam.Messages;
using Launcher.Steam.Servers;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Collections;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.ViewModels.Servers
{
	/// <summary>
	/// Value converter meant to choose a row style from a width value; ShortRowStyle is returned
	/// both when the value unboxes as a double and when the cast throws (for example on null or a
	/// boxed int).
	/// </summary>
	internal class ServerRowWidthAwareStyleConverter : IValueConverter
	{
		public Style LongRowStyle { get; set; }
		public Style ShortRowStyle { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				var val = (double)value;
				return ShortRowStyle;
			}
			catch (Exception e)
			{
				return ShortRowStyle;
			}
		}
		/// <summary>
		/// One-way only; a two-way binding that writes back through this converter throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	class ServersTabViewModel : ViewModel
	{
		private static readonly ILog Logger = LogManager.GetLogger("ServersTabViewModel");

		/// <summary>
		/// Splits on whitespace runs only when an even number of double quotes follows up to the
		/// end of the string, i.e. outside quoted phrases: alpha "big map" -beta gives alpha, "big
		/// map" and -beta. ExplicitCapture keeps the lookahead group uncaptured, so Regex.Split
		/// does not insert captured text into the result.
		/// </summary>
		private static readonly Regex SplitRegex = new Regex(@"\s+(?=([^\""]*\""[^\""]*\"")*[^\""]*$)", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

		/// <summary>
		/// Throttle windows used by Activate: a non-forced activation within this time after the
		/// last completed refresh does nothing.
		/// </summary>
		private static readonly TimeSpan InternetListNoAutoRefreshTimeSpan = TimeSpan.FromMinutes(1);
		private static readonly TimeSpan ShortListNoAutoRefreshTimeSpan = TimeSpan.FromSeconds(10);

		#region Properties

		public UIObservableCollection<ServerRowViewModel> Servers { get; private set; }
		public ICollectionView ServersView { get; private set; }

		private IGameExecutor GameExecutor { get; set; }
		private IGameLauncher GameLauncher { get; set; }
		private IContext UIContext { get; set; }
		private IServerListSource ServerListSource { get; set; }

		private ServerBrowserFilter _currentServerBrowserFilter;
		/// <summary>
		/// Null until a refresh completes, and reset to null when a running refresh is cancelled. A
		/// null value fails the "greater than" tests in Activate, so the next activation always
		/// refreshes.
		/// </summary>
		private DateTime? _refreshCompleted;
		private PingSorter _sorter;
		private bool _isEmpty;
		private bool _isFilterPopupOpen;
		private CancellationToken _cancellationToken;
		private bool _sortReversed;
		private ServerBrowserTab ServerBrowserTab { get; set; }
		private bool _isServerBrowserAvailable;

		#endregion  // Properties

		private readonly NotifyingProperty<bool> IsFilterActiveProperty = N.Create<bool>("IsFilterActive", false);

		public bool IsFilterPopupOpen
		{
			get { return _isFilterPopupOpen; }
			set { SetValue(ref _isFilterPopupOpen, value); }
		}

		public bool IsFilterActive
		{
			get { return GetValue(IsFilterActiveProperty); }
			set { SetValue(IsFilterActiveProperty, value, silent: false); }
		}

		private readonly NotifyingProperty<int> MaxServerCountProperty = N.Create<int>("MaxServerCount", 0);

		public int MaxServerCount
		{
			get { return GetValue(MaxServerCountProperty); }
			set { SetValue(MaxServerCountProperty, value, silent: false); }
		}

		private readonly NotifyingProperty<int> CurrentServerCountProperty = N.Create<int>("CurrentServerCount", 0);

		public int CurrentServerCount
		{
			get { return GetValue(CurrentServerCountProperty); }
			set { SetValue(CurrentServerCountProperty, value, silent: false); }
		}

		private readonly NotifyingProperty<ServersFilterViewModel> FilterProperty = N.Create<ServersFilterViewModel>("Filter", null);

		/// <summary>
		/// Setting a new filter model resets IsFilterActive and immediately rebuilds the filter
		/// snapshot. ServersView must already exist and the value must be non-null, because
		/// ParseFilter reads its fields.
		/// </summary>
		public ServersFilterViewModel Filter
		{
			get { return GetValue(FilterProperty); }
			set
			{
				SetValue(FilterProperty, value, silent: false);
				IsFilterActive = false;
				// Set or change filter
				ParseFilter();
				ServersView.Refresh();
			}
		}

		private readonly NotifyingProperty<PingSorterMode> SortProperty = N.Create<PingSorterMode>("Sort", PingSorterMode.None);

		/// <summary>
		/// Pushes the mode into the PingSorter that serves as the view's CustomSort, then refreshes
		/// the view so the new order takes effect.
		/// </summary>
		public PingSorterMode Sort
		{
			get { return GetValue(SortProperty); }
			set
			{
				SetValue(SortProperty, value, silent: false);
				_sorter.Mode = value;
				ServersView.Refresh();
			}
		}

		public bool SortReversed
		{
			get { return _sortReversed; }
			set
			{
				SetValue(ref _sortReversed, value);
				_sorter.IsReversed = value;
				ServersView.Refresh();
			}
		}

		private readonly NotifyingProperty<bool> IsRefreshingProperty = N.Create<bool>("IsRefreshing", false);

		public bool IsRefreshing
		{
			get { return GetValue(IsRefreshingProperty); }
			private set { SetValue(IsRefreshingProperty, value, silent: false); }
		}

		/// <summary>
		/// Bundles the constructor dependencies shared by all tabs; the source and the tab kind are
		/// passed separately because they differ per tab.
		/// </summary>
		public struct ServersTabViewModelParams
		{
			private IGameExecutor _gameExecutor;
			private IGameLauncher _gameLauncher;
			private Version _gameVersion;
			private IContext _uiContext;
			private ServerModRegistry _sharedRegistry;
			private IExtensionManager _extensionManager;
			private ServersViewModel _parentViewModel;
			private IMediator _mediator;

			public ServersTabViewModelParams(IGameExecutor gameExecutor, IGameLauncher gameLauncher, Version gameVersion, IContext uiContext, ServerModRegistry sharedRegistry, IExtensionManager extensionManager, ServersViewModel parentViewModel, IMediator mediator)
			{
				this._gameExecutor = gameExecutor;
				this._gameLauncher = gameLauncher;
				this._gameVersion = gameVersion;
				this._uiContext = uiContext;
				this._sharedRegistry = sharedRegistry;
				this._extensionManager = extensionManager;
				this._parentViewModel = parentViewModel;
				this._mediator = mediator;
			}

			/// <summary>
			/// Gets the game executor.
			/// </summary>
			public IGameExecutor GameExecutor
			{
				get { return this._gameExecutor; }
			}

			/// <summary>
			/// Gets the game launcher.
			/// </summary>
			public IGameLauncher GameLauncher
			{
				get { return this._gameLauncher; }
			}

			/// <summary>
			/// Gets the game version.
			/// </summary>
			public Version GameVersion
			{
				get { return this._gameVersion; }
			}

			/// <summary>
			/// Gets the user interface context.
			/// </summary>
			public IContext UIContext
			{
				get { return this._uiContext; }
			}

			/// <summary>
			/// Gets the shared registry.
			/// </summary>
			public ServerModRegistry SharedRegistry
			{
				get { return this._sharedRegistry; }
			}

			/// <summary>
			/// Gets the extension manager.
			/// </summary>
			public IExtensionManager ExtensionManager
			{
				get { return this._extensionManager; }
			}

			/// <summary>
			/// Gets the parent view model.
			/// </summary>
			public ServersViewModel ParentViewModel
			{
				get { return this._parentViewModel; }
			}

			/// <summary>
			/// Gets the mediator.
			/// </summary>
			public IMediator Mediator
			{
				get { return this._mediator; }
			}
		}

		readonly Version _gameVersion;
		readonly ServerModRegistry _sharedRegistry;
		readonly IExtensionManager _extensionManager;
		readonly ServersViewModel _parentViewModel;
		private readonly IMediator _mediator;

		/// <summary>
		/// The order of steps matters: ServersView and _sorter are created before Filter is
		/// assigned, because the Filter setter calls ParseFilter and ServersView.Refresh.
		/// </summary>
		public ServersTabViewModel(ServersTabViewModelParams serversTabViewModelParams, IServerListSource source, ServerBrowserTab tab)
		{
			_gameVersion = serversTabViewModelParams.GameVersion;
			_sharedRegistry = serversTabViewModelParams.SharedRegistry;
			_extensionManager = serversTabViewModelParams.ExtensionManager;
			_parentViewModel = serversTabViewModelParams.ParentViewModel;
			_mediator = serversTabViewModelParams.Mediator;

			GameExecutor = serversTabViewModelParams.GameExecutor;
			GameLauncher = serversTabViewModelParams.GameLauncher;

			UIContext = serversTabViewModelParams.UIContext;

			IsServerBrowserAvailable = _parentViewModel.IsServerBrowserAvailable;

			Servers = new UIObservableCollection<ServerRowViewModel>();

			// Collection changes may arrive off the UI thread, so the count and IsEmpty are
			// updated through the UI context. IsEmpty stays true exactly while the count is zero.
			Servers.CollectionChanged += (sender, args) =>
			{
				UIContext.InvokeAsync(() =>
				{
					CurrentServerCount = Servers.Count;
					IsEmpty = CurrentServerCount == 0;
				});
			};

			ServersView = new ListCollectionView(Servers);
			// FilterFnc is evaluated for each row whenever the view refreshes. It reads only
			// _currentServerBrowserFilter, so a changed filter needs ParseFilter before Refresh.
			ServersView.Filter += FilterFnc;

			_sorter = new PingSorter();

			((ListCollectionView)ServersView).CustomSort = _sorter;

			Filter = new ServersFilterViewModel();
			// On each filter text change, the snapshot is rebuilt and reapplied. IsFilterActive is
			// true only when FilterText has non-whitespace content.
			Filter.FilterStringUpdated += (sender, args) =>
			{
				ParseFilter();
				ServersView.Refresh();
				IsFilterActive = !string.IsNullOrWhiteSpace(Filter.FilterText);
			};
			ClearFilterCommand = new RelayCommand(ExecuteClearFilterCommand);
			SaveDataCommand = new RelayCommand(ExecutaSaveDataCommand);

			ServerListSource = source;

			// Runs once per batch of servers from the source. The local extension dictionary is
			// keyed by Identifier, so duplicate identifiers make ToDictionary throw before any
			// server in the batch is registered.
			ServerListSource.ExpandedRaw += (sender, args) =>
			{
				var localModSets = _extensionManager.ObservableExtensions.ToSyncArray().ToDictionary(t => t.Identifier);
				var registeredServers = new List<ServerRegistrationInfo>();
				foreach(var server in args.Servers)
				{
					// A failure affects only that server: it is logged and the loop continues. If
					// RegisterServer succeeded, its entry is already in registeredServers, so the
					// row is still shown even when mod registration or matching throws.
					try
					{
						var entry = serversTabViewModelParams.SharedRegistry.RegisterServer(server, ServerBrowserTab);
						registeredServers.Add(entry);
						
						// Looks up the raw record whose key equals the registered entry's key. If
						// none matches, First throws and the per-server catch handles it.
						var srvInfo = args.Servers.First(t => Equals(t.Key, entry.Key));

						serversTabViewModelParams.SharedRegistry.RegisterMods(entry.Key, ConvertRawModList(srvInfo));
						Logger.DebugFormat("Server registered: {0} (mods: {1})", entry.Key, string.Join(";", entry.Mods.Select(t=>t.PublishedId)));
						ModMatchHelper.UpdateModMatch(_gameVersion, entry, localModSets);
					}
					catch(Exception e)
					{
						Logger.Error(e);
					}
				}
				// The whole batch is added in a single AddRange on the UI context.
				UIContext.InvokeAsync(() =>
				{
					Servers.AddRange(registeredServers.Select(t => t.ViewModel));
				});
			};

			// _refreshCompleted is written here, on the source's thread; only the UI flags are
			// marshalled.
			ServerListSource.Completed += (sender, args) =>
			{
				_refreshCompleted = DateTime.Now;
				UIContext.InvokeAsync(() =>
				{
					IsRefreshing = false;
					IsEmpty = CurrentServerCount == 0;
				});
			};

			ServerBrowserTab = tab;

			// Refresh goes through the parent's tab-change request, with the flag true, rather
			// than calling Activate directly.
			RefreshCommand = new RelayCommand(() => serversTabViewModelParams.ParentViewModel.ChangeTabRequest(tab, true));
			CancelCommand = new RelayCommand(() => serversTabViewModelParams.ParentViewModel.CancelRefresh());

			// Picking a new column sets that mode with ascending order; picking the current column
			// again flips the direction. For example, Ping then Ping again gives Ping reversed.
			// Each setter refreshes the view.
			ToggleSortMode = new RelayCommand<PingSorterMode>(m =>
			{
				if(Sort != m)
				{
					Sort = m;
					SortReversed = false;
				}
				else
				{
					SortReversed = !SortReversed;
				}
			});

			_mediator.Register<SteamClientStatusChangedMessage>(this, HandleSteamStatusChange);
		}

		/// <summary>
		/// Drops any mod whose name contains "server" or "extDb", ignoring case. This also drops an
		/// ordinary mod named "MyServerPack". The hash is narrowed to uint for the registry key.
		/// </summary>
		private static IEnumerable<ServerModRegistry.ModHashKey> ConvertRawModList(IServerInfo m)
		{
			return m.ModList.Where(mm => {
				if(mm.Name.IndexOf("server", StringComparison.InvariantCultureIgnoreCase) > -1) return false;	// To lame to filter out "-servermod" lines
				if(mm.Name.IndexOf("extDb", StringComparison.InvariantCultureIgnoreCase) > -1) return false;

				return true;
			}).Select(mm => new ServerModRegistry.ModHashKey { PublishedId = mm.PublishedId, ShortHash = (uint)mm.Hash });
		}

		/// <summary>
		/// Runs synchronously on the UI context. The browser counts as available only when the
		/// Steam client is both running and online. Otherwise, any refresh in progress is cancelled
		/// through the parent.
		/// </summary>
		private void HandleSteamStatusChange(SteamClientStatusChangedMessage m)
		{
			UIContext.Invoke(() =>
			{
				IsServerBrowserAvailable = m.Args.IsClientRunning && m.Args.IsClientOnline;
				if(!IsServerBrowserAvailable)
				{
					_parentViewModel.CancelRefresh();
				}
			});
		}

		/// <summary>
		/// Does nothing while the browser is unavailable. Each call registers a new callback on the
		/// token: on cancellation, if a refresh was running, the completion stamp is cleared so the
		/// next activation is not throttled.
		/// </summary>
		public void Activate(CancellationToken cancellationToken, bool force = false)
		{
			if(!IsServerBrowserAvailable) return;

			_cancellationToken = cancellationToken;
			
			_cancellationToken.Register(() =>
			{
				UIContext.Invoke(() =>
				{
					if(IsRefreshing)
					{
						_refreshCompleted = null;
					}
					IsRefreshing = false;
				});
			});

			// Official and Community tabs use the one-minute window, all others the ten-second
			// one. For example, a refresh completed 30 seconds ago blocks a non-forced activation
			// on the Official tab but not on another tab.
			var isOfficialTab = this.ServerBrowserTab == ServerBrowserTab.Official || this.ServerBrowserTab == ServerBrowserTab.Community;
			if(!force)
			{
				if(isOfficialTab)
				{
					 if(_refreshCompleted > DateTime.Now.Subtract(InternetListNoAutoRefreshTimeSpan))
					{
						return;
					}
				}
				else
				{
					if(_refreshCompleted > DateTime.Now.Subtract(ShortListNoAutoRefreshTimeSpan))
					{
						return;
					}
				}
			}

			try
			{
				// Clearing runs synchronously on the UI context before RefreshAsync starts. This
				// way the old rows are removed from the shared registry under this tab, and from
				// the list, before new batches can arrive.
				UIContext.Invoke(() =>
				{
					IsRefreshing = true;
					foreach(var srv in Servers)
					{
						_sharedRegistry.UnregisterServer(srv.ServerKey, this.ServerBrowserTab);
					}
					Servers.Clear();
				});
				// RefreshAsync is not awaited, so this catch sees only an
				// OperationCanceledException thrown synchronously while starting.
				ServerListSource.RefreshAsync(cancellationToken);
			}
			catch(OperationCanceledException)
			{
				Logger.DebugFormat("Cancelled");
			}
		}

		#region Filter

		/// <summary>
		/// Copies the filter model into a fresh ServerBrowserFilter, so FilterFnc works on a
		/// snapshot. Hiding passworded servers maps to PasswordRequired = false, which passes only
		/// servers without a password; otherwise null means no constraint.
		/// </summary>
		private void ParseFilter()
		{
			var filter = new ServerBrowserFilter()
				{
					ServerName = Filter.ServerName,
					BattlEyeEnabled = Filter.BattlEye,
					MissionName = Filter.MissionName,
					MapName = Filter.MapName,
					IPAddress = Filter.IPAddress,
					MinPlayers = Filter.MinPlayers,
					MaxPlayers = Filter.MaxPlayers,
					PasswordRequired = Filter.HidePasswordedServers ? false : (bool?)null,
					HideEmpty = Filter.HideEmptyServers,
					HideFull = Filter.HideFullServers,
					HideMonetized = Filter.HideMonetizedServers,
					OnlyOfficials = Filter.ShowOfficialServersOnly,
					Joinable = Filter.ShowOnlyServersCanConnect,
					MaxPing = Filter.Ping,
					PlayerDensity = Filter.PlayerDensity,
					GameTime = Filter.GameTime,
					IsModded = Filter.IsModded,
					ThirdPersonCamera = Filter.ThirdPersonCameraEnabled
				};

			// Free text search
			var terms = SplitRegex.Split(Filter.FreeText ?? "");
			// Terms starting with "-" become exclusions, all others inclusions, with quotes
			// trimmed: dayz "north east" -pvp gives include dayz and north east, exclude pvp. An
			// empty FreeText splits into one empty term, which FilterFnc skips.
			filter.FreeTextSearch = terms.Where(t => !t.StartsWith("-")).Select(t => t.Trim('"')).ToArray();
			filter.FreeTextSearchExclude = terms.Where(t => t.StartsWith("-")).Select(t => t.TrimStart('-').Trim('"')).ToArray();

			SetActiveFilter(filter);
		}

		private void SetActiveFilter(ServerBrowserFilter serverBrowserFilter)
		{
			_currentServerBrowserFilter = serverBrowserFilter;
		}

		/// <summary>
		/// With no snapshot, every row passes. Otherwise each criterion that is set can reject the
		/// row, and the row passes only if none does. Text checks are case-insensitive substring
		/// matches.
		/// </summary>
		private bool FilterFnc(object o)
		{
			if(_currentServerBrowserFilter == null) return true;

			var server = (ServerRowViewModel)o;
			var filters = _currentServerBrowserFilter;

			if(!string.IsNullOrWhiteSpace(filters.MapName))
			{
				if(server.Map.IndexOf(filters.MapName, StringComparison.InvariantCultureIgnoreCase) == -1)
				{
					return false;
				}
			}
			if(!string.IsNullOrWhiteSpace(filters.MissionName))
			{
				if(server.Mission.IndexOf(filters.MissionName, StringComparison.InvariantCultureIgnoreCase) == -1)
				{
					return false;
				}
			}
			if(!string.IsNullOrWhiteSpace(filters.ServerName))
			{
				// The server-name filter also accepts a row whose IpAddress text equals the filter
				// exactly, even when the name does not contain it.
				if(server.Name.IndexOf(filters.ServerName, StringComparison.InvariantCultureIgnoreCase) == -1 && server.IpAddress.ToString() != filters.ServerName)
				{
					return false;
				}
			}
			if(!string.IsNullOrWhiteSpace(filters.IPAddress))
			{
				if(server.IPAddress.IndexOf(filters.IPAddress, StringComparison.InvariantCultureIgnoreCase) == -1)
				{
					return false;
				}
			}
			if(filters.BattlEyeEnabled.HasValue)
			{
				if(server.IsAntiCheatEnabled != filters.BattlEyeEnabled.Value)
				{
					return false;
				}
			}
			if(filters.PasswordRequired.HasValue)
			{
				if(server.IsPasswordRequired != filters.PasswordRequired.Value)
				{
					return false;
				}
			}
			if(filters.DedicatedServer.HasValue)
			{
				if(server.IsDedicated != filters.DedicatedServer.Value)
				{
					return false;
				}
			}
			if(filters.MinPlayers.HasValue)
			{
				if(server.CurrentPlayers < filters.MinPlayers && filters.MinPlayers.HasValue)
				{
					return false;
				}
			}
			if(filters.MaxPlayers.HasValue)
			{
				if(server.CurrentPlayers > filters.MaxPlayers && filters.MaxPlayers.HasValue)
				{
					return false;
				}
			}
			if(filters.HideEmpty)
			{
				if(server.CurrentPlayers == 0)
				{
					return false;
				}
			}
			// A row counts as full when CurrentPlayers equals MaxPlayers.
			if(filters.HideFull)
			{
				if(server.CurrentPlayers == server.MaxPlayers)
				{
					return false;
				}
			}
			if(filters.PlayerDensity.HasValue)
			{
				if(server.PlayerDensity != filters.PlayerDensity.GetValueOrDefault() && filters.PlayerDensity.HasValue)
				{
					return false;
				}
			}
			if(filters.GameTime.HasValue)
			{
				if(server.GameTimeEnum != filters.GameTime.GetValueOrDefault() && filters.GameTime.HasValue)
				{
					return false;
				}
			}
			if(filters.ThirdPersonCamera.HasValue)
			{
				if(server.IsThirdPersonViewEnabled != filters.ThirdPersonCamera.Value)
				{
					return false;
				}
			}
			if(filters.IsModded.HasValue)
			{
				if(server.IsModded != filters.IsModded.Value)
				{
					return false;
				}
			}
			if(filters.DedicatedServer.HasValue)
			{
				if(server.IsDedicated != filters.DedicatedServer.Value)
				{
					return false;
				}
			}
			// A ping equal to MaxPing still passes; only higher pings are rejected.
			if(filters.MaxPing.HasValue)
			{
				if(server.Ping > filters.MaxPing.Value)
				{
					return false;
				}
			}
			if(filters.OnlyOfficials)
			{
				if(!server.IsOfficial)
				{
					return false;
				}
			}
			if(filters.HideMonetized)
			{
				if(server.IsMonetized)
				{
					return false;
				}
			}
			// Rows whose state implements IUnableToConnectState are treated as not joinable.
			if(filters.Joinable)
			{
				if(server.ServerState is IUnableToConnectState)
				{
					return false;
				}
			}

			// Every include term must appear in at least one of Map, Mission or Name. Terms are
			// combined with AND, fields with OR.
			if(filters.FreeTextSearch != null)
			{
				foreach(var term in filters.FreeTextSearch)
				{
					if(!string.IsNullOrWhiteSpace(term))
					{
						if(server.Map.IndexOf(term, StringComparison.InvariantCultureIgnoreCase) == -1
							&& server.Mission.IndexOf(term, StringComparison.InvariantCultureIgnoreCase) == -1
							&& server.Name.IndexOf(term, StringComparison.InvariantCultureIgnoreCase) == -1)
						{
							return false;
						}
					}
				}
			}

			// A row is rejected if any exclude term appears in any of Map, Mission or Name.
			if(filters.FreeTextSearchExclude != null)
			{
				foreach(var termNot in filters.FreeTextSearchExclude)
				{
					if(!string.IsNullOrWhiteSpace(termNot))
					{
						if(server.Map.IndexOf(termNot, StringComparison.InvariantCultureIgnoreCase) != -1)
						{
							return false;
						}
						if(server.Mission.IndexOf(termNot, StringComparison.InvariantCultureIgnoreCase) != -1)
						{
							return false;
						}
						if(server.Name.IndexOf(termNot, StringComparison.InvariantCultureIgnoreCase) != -1)
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		#endregion

		#region Commands

		public ICommand ClearFilterCommand { get; private set; }
		public ICommand RefreshCommand { get; private set; }
		public ICommand CancelCommand { get; private set; }
		public ICommand ForceRefreshCommand { get; private set; }
		public ICommand SaveDataCommand { get; private set; }
		public ICommand ToggleSortMode { get; private set; }

		private void ExecuteClearFilterCommand()
		{
			Filter.Reset();
		}

		/// <summary>
		/// Writes every row in Servers, not only those visible through the filtered view, to an XML
		/// file chosen by the user. Cancelling the dialog writes nothing, and any exception is
		/// shown in a message box.
		/// </summary>
		private void ExecutaSaveDataCommand()
		{
			try
			{
				// Snapshots the collection so the query does not enumerate it while batches may
				// still be added.
				var servers = this.Servers.ToList();
				var xml = new XDocument(
					new XElement("servers",
						from server in servers
						select new XElement("server",
							new XAttribute("name", StringNormalize(server.Name)),
							new XAttribute("mission", server.Mission),
							new XAttribute("map", server.Map),
							new XAttribute("state", server.SessionState),
							new XAttribute("ipAddress", server.IpAddress),
							new XAttribute("port", server.Port),
							new XAttribute("players", server.CurrentPlayers),
							new XAttribute("maxPlayers", server.MaxPlayers),
							new XAttribute("version", server.CurrentGameVersion),
							new XAttribute("battlEye", server.IsAntiCheatEnabled),
							new XAttribute("isDedicated", server.IsDedicated),
							new XAttribute("isPasswordRequired", server.IsPasswordRequired),
							new XAttribute("isLocked", server.IsLocked),
							new XAttribute("allowedFilePatchingMode", server.AllowedFilePatchingMode),
							new XAttribute("sameModsRequired", server.SameModsRequired),
							new XAttribute("signatureCheckRequired", server.SignatureCheckRequired),
							new XAttribute("tags", server.Tags),
							new XElement("mods",
								from mod in server.ModList
								select new XElement("mod",
									new XAttribute("name", mod.ModName),
									new XAttribute("hash", mod.Hash),
									new XAttribute("steamId", mod.SteamId)
								)
							),
							new XElement("signatures",
								from sig in server.Signatures
								select new XElement("signature", sig)
							)
						)
					)
				);

				var dialog = new SaveFileDialog
				{
					Filter = "XML file|*.xml|All files|*.*"
				};
				if(dialog.ShowDialog() == true)
				{
					xml.Save(dialog.FileName);
				}
			}
			catch(Exception e)
			{
				ModernMessageBox.Show(e.ToString(), "Save error");
			}
		}

		/// <summary>
		/// Removes every character for which char.IsControl is true, including tab and newline:
		/// "A\tB" becomes "AB". Only the name attribute passes through it, since XML 1.0 allows few
		/// control characters.
		/// </summary>
		private static string StringNormalize(string s)
		{
			return new string(s.Where(c => !char.IsControl(c)).ToArray());
		}

		#endregion

		/// <summary>
		/// Set only from the constructor and the Steam status handler; Activate returns early while
		/// it is false.
		/// </summary>
		public bool IsServerBrowserAvailable
		{
			get { return _isServerBrowserAvailable; }
			private set { SetValue(ref _isServerBrowserAvailable, value); }
		}

		public bool IsEmpty
		{
			get { return _isEmpty; }
			set { SetValue(ref _isEmpty, value); }
		}
	}

	public static class ServerStatusDeciderFactory
	{
		/// <summary>
		/// Returns a DefaultServerStatusDecider2 for the given version on every call.
		/// </summary>
		public static IServerStatusDecider Create(Version gameVersion)
		{
			return new DefaultServerStatusDecider2(gameVersion);
		}
	}
}
