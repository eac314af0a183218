/*
 * Turns one raw server entry (IServerInfo) into a display row for the server browser. Create
 * copies and normalizes its fields and derives flags such as version mismatch, DLC needs and the
 * join-button mode. It also fills the mod list and signature sets, then wires RequestJoin and
 * RequestToggleFavorite to handlers from the creation context. From then on, any change to ModList
 * or to a mod's properties reruns RefreshStatus, which asks a status decider for the server state
 * and per-category mod counts. DlcRecord and ServerBrowserHelper.DlcMap supply the DLC flags that
 * are checked against installed Steam content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using Launcher.Steam;
using Launcher.Steam.Servers;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Collections;

namespace Launcher.ViewModels.Servers
{
	/// <summary>
	/// Maps each DLC flag to the Steam app id and display name used when building a row's DlcItems.
	/// A flag that has no entry here is never listed, even if a server needs it.
	/// </summary>
	internal static class ServerBrowserHelper
	{
		public static readonly IDictionary<Dlcs, DlcRecord> DlcMap = new Dictionary<Dlcs, DlcRecord>
		{
			{Dlcs.Livonia, DlcRecord.Create(Steam.SteamDlcAppIds.Bliss, "Livonia")},
		};
	}

	public partial class ServerRowViewModel : ViewModel
	{
		/// <summary>
		/// Bundles the services, callbacks and reference data that Create needs, so a row can be
		/// built from one object instead of many arguments.
		/// </summary>
		public class ServerRowViewModelCreationContext
		{
			public ServerRowViewModelCreationContext(
				IServerStatusDecider ssd,
				IGameExecutor gameExecutor,
				IGameLauncher gameLauncher,
				Action<ServerRowViewModel> joinRequestHandler,
				IServerBrowserService serverBrowserService,
				Func<ServerRowViewModel, bool> favoriteToggleRequestHandler,
				Version currentGameVersion,
				BiServersList biServersList,
                ILauncherSteamFacade launcherSteamFacade)
			{
				Ssd = ssd;
				GameExecutor = gameExecutor;
				GameLauncher = gameLauncher;
				JoinRequestHandler = joinRequestHandler;
				ServerBrowserService = serverBrowserService;
				FavoriteToggleRequestHandler = favoriteToggleRequestHandler;
				CurrentGameVersion = currentGameVersion;
				BiServersList = biServersList;
			    SteamFacade = launcherSteamFacade;
			}

            public ILauncherSteamFacade SteamFacade { get; set; }

			public IServerStatusDecider Ssd { get; private set; }

			public IGameExecutor GameExecutor { get; private set; }

			public IGameLauncher GameLauncher { get; private set; }

			/// <summary>
			/// Invoked with the row when the row raises RequestJoin. It may be null, in which case
			/// the event reaches no handler from the context.
			/// </summary>
			public Action<ServerRowViewModel> JoinRequestHandler { get; private set; }

			public IServerBrowserService ServerBrowserService { get; private set; }

			/// <summary>
			/// Its return value becomes the row's IsFavorite after a toggle. When it is null, the
			/// toggle ends with false.
			/// </summary>
			public Func<ServerRowViewModel, bool> FavoriteToggleRequestHandler { get; private set; }

			public Version CurrentGameVersion { get; private set; }

			/// <summary>
			/// Source of the monetized and banned server lists. This object or either list may be
			/// null, which leaves the matching flag false.
			/// </summary>
			public BiServersList BiServersList { get; private set; }
		}

		private const char UnicodeUnknownChar = '�';
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		/// <summary>
		/// Keeps the leading run of word characters of a signature, e.g. "mod_key-v2" gives
		/// "mod_key". Because \w already includes the underscore, the match stops at the first
		/// character of any other kind.
		/// </summary>
		private static readonly Regex SignatureCleanupRegex = new Regex(@"^\w+(_?\w+)*",
			RegexOptions.IgnoreCase
			| RegexOptions.Compiled
			| RegexOptions.Singleline
			| RegexOptions.CultureInvariant);

		/// <summary>
		/// Prefix whose presence makes CleanServerName strip leading UnicodeUnknownChar characters
		/// from a server name.
		/// </summary>
		private static readonly string UnicodeUnknownStr = UnicodeUnknownChar.ToString(CultureInfo.InvariantCulture) + " [ OFFICIAL ]";
		private static readonly string[] IgnoredModPartialName = new string[0];
		private static readonly string[] IgnoredModExactName = new string[0];
		private int _errorModCount;
		private string _map;
		private int _okModCount;
		private IServerState _serverState;
		private int _unknownModCount;
		private int _warningModCount;
		private Dlcs _dlcs;
		private bool _isRequiredDlcMissing;
		private bool _isExpansionTerrainRequired;
		private bool _isRequiredExpansionTerrainMissing;
		private ServerJoinButtonMode _joinButtonMode;

		private readonly NotifyingProperty<string> IpAddressProperty = N.Create("IpAddress", (string) null);
		private readonly NotifyingProperty<bool> IsFavoriteProperty = N.Create("IsFavorite", false);
		private readonly NotifyingProperty<int> PortProperty = N.Create("Port", 0);

		/// <summary>
		/// Sets up the collections and their change hooks before any data arrives, so that rows
		/// later filled by Create get status and DLC flags recomputed as items are added. The
		/// signature sets compare case-insensitively, so entries that differ only by case are
		/// stored once.
		/// </summary>
		public ServerRowViewModel(IGameExecutor gameExecutor, IGameLauncher gameLauncher)
		{
			ModList = new ObservableCollection<ModViewModel>();
			ModList.CollectionChanged += ModListOnCollectionChanged;

			Signatures = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
			SimlifiedSignatures = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
			DlcItems = new ObservableCollection<ServerDlcItem>();
			// Keeps IsRequiredDlcMissing in step with the list: it is true as soon as any required
			// item is not owned.
			DlcItems.CollectionChanged += (sender, args) =>
			{
				IsRequiredDlcMissing = DlcItems.Any(t => t.IsRequired && !t.IsOwned);
			};
			GameExecutor = gameExecutor;
			GameLauncher = gameLauncher;

			JoinCommand = new RelayCommand(ExecuteJoinCommand);
			ToggleFavoriteCommand = new RelayCommand(ExecuteToggleFavoriteCommand);
			GetDlcsCommand = new RelayCommand(GetDlcsCommandExecute);
		}

		private bool _shardIsOfficial = false;
		private string _shardId;

		private void GetDlcsCommandExecute()
		{
			BrowserUtils.TryOpenUrl("http://store.steampowered.com/dlc/1151700/");
		}

		public event EventHandler RequestJoin;

		public event Func<ServerRowViewModel, bool> RequestToggleFavorite;

		public System.Net.IPAddress IpAddress { get; private set; }
		public string IPAddress { get; set; }

		public int Port { get; private set; }

		private IGameExecutor GameExecutor { get; set; }

		private IGameLauncher GameLauncher { get; set; }

		public string Name { get; set; }

		public string GameTime { get; set; }

		public Launcher.Steam.Servers.GameTime GameTimeEnum { get; set; }


		/// <summary>
		/// Shows the stored map name in title case, or "-" when it is null or blank. The raw value
		/// stays unchanged in _map.
		/// </summary>
		public string Map
		{
			get
			{
				var r = !string.IsNullOrWhiteSpace(_map)
					? _map.ToTitleCase()
					: "-";
				return r;
			}
			set { _map = value; }
		}

		public int CurrentPlayers { get; set; }

		public int MaxPlayers { get; set; }

		public int Ping { get; set; }

		public string Mission { get; set; }

		public bool IsPasswordRequired { get; set; }

		/// <summary>The password that a Steam invite brings along for the join (else it is asked for when needed).</summary>
		public string Password { get; set; }

		public bool IsAntiCheatEnabled { get; set; }

		public Version GameVersion { get; set; }

		public string Tags { get; set; }

		public bool IsDedicated { get; set; }

		public AllowedFilePatchingMode AllowedFilePatchingMode { get; set; }

		public Platform Platform { get; set; }

		public bool IsLocked { get; set; }

		public float PlayersRatio { get; set; }

		public SessionState SessionState { get; set; }

		public Launcher.Steam.Servers.PlayerDensity PlayerDensity { get; set; }

		public bool IsThirdPersonViewEnabled { get; set; }

		public bool IsModded { get; set; }

		public float EnvironmentTimeMul { get; set; }

		public float EnvironmentNightTimeMul { get; set; }

		public bool IsWeaponCrosshairEnabled { get; set; }

		public int ServerVersion { get; set; }

		public ObservableCollection<ServerDlcItem> DlcItems { get; private set; }

		/// <summary>
		/// Joins the full signatures with "; ", e.g. {"a","b"} gives "a; b".
		/// </summary>
		public string SignaturesAsString
		{
			get
			{
				var delimiter = "; ";
				return string.Join(delimiter, Signatures ?? Enumerable.Empty<string>());
			}
		}

		public ServerJoinButtonMode JoinButtonMode
		{
			get { return _joinButtonMode; }
			set { SetValue(ref _joinButtonMode, value); }
		}

		/// <summary>
		/// Builds a comma-separated summary from the flags. For example, an official dedicated
		/// Linux server gives the dedicated label, "Linux", then the official label. Platforms
		/// other than these three add nothing.
		/// </summary>
		public string ServerCharacteristic
		{
			get
			{
				var l = new List<string>();

				if (IsDedicated) l.Add((string) ApplicationResources["SBS_Label_Dedicated"]);
				if (Platform == Platform.Windows) l.Add("Windows");
				else if (Platform == Platform.Linux) l.Add("Linux");
				else if (Platform == Platform.MacOS) l.Add("Mac");
				if (IsMonetized) l.Add((string) ApplicationResources["SBS_Label_Monetized"]);
				if (IsOfficial) l.Add((string) ApplicationResources["SBS_Label_Official"]);

				return string.Join(", ", l);
			}
		}
		/// <summary>
		/// Setting the id also caches whether it is official; isShardOfficial and ShardLabel read
		/// that cached flag.
		/// </summary>
		public string ShardId
		{
			get { return _shardId; }
			set
			{
				_shardId = value;
				_shardIsOfficial = IsOfficialShard(_shardId);
			}
		}

		/// <summary>The rule of IsOfficial: an official shard's id is a number of three digits below 100.</summary>
		public static bool IsOfficialShard(string shardId)
		{
			var shard = 0;
			return shardId.Length == 3 && int.TryParse(shardId, out shard) && shard < 100;
		}

		public bool isShardOfficial
		{
			get { return _shardIsOfficial; }
		}

		/// <summary>
		/// Looks up the official or private shard label in ApplicationResources, chosen by the
		/// cached flag.
		/// </summary>
		public string ShardLabel
		{
			get
			{
				var l = _shardIsOfficial
					? "SBS_Label_ServerShardOfficial"
					: "SBS_Label_ServerShardPrivate";
				return (string)ApplicationResources[l];
			}
		}

		public bool IsFavorite
		{
			get { return GetValue(IsFavoriteProperty); }
			set { SetValue(IsFavoriteProperty, value); }
		}

		public TimeSpan RemainingTime { get; set; }

		public string DlcString { get; set; }

		public string Mods { get; set; }

		public bool SameModsRequired { get; set; }

		public int GlobalHash { get; set; }

		public bool SignatureCheckRequired { get; set; }

		public HashSet<string> Signatures { get; private set; }

		public HashSet<string> SimlifiedSignatures { get; private set; }

		public ObservableCollection<ModViewModel> ModList { get; private set; }

		/// <summary>
		/// The mod counts are written by RefreshStatus from the status decider's result and notify
		/// bindings through SetValue.
		/// </summary>
		public int OkModCount
		{
			get { return _okModCount; }
			internal set { SetValue(ref _okModCount, value); }
		}

		public int WarningModCount
		{
			get { return _warningModCount; }
			internal set { SetValue(ref _warningModCount, value); }
		}

		public int ErrorModCount
		{
			get { return _errorModCount; }
			internal set { SetValue(ref _errorModCount, value); }
		}

		public ICommand JoinCommand { get; private set; }

		public ICommand ToggleFavoriteCommand { get; private set; }

		public IServerState ServerState
		{
			get { return _serverState; }
			internal set { SetValue(ref _serverState, value); }
		}

		public int UnknownModCount
		{
			get { return _unknownModCount; }
			set { SetValue(ref _unknownModCount, value); }
		}

		public bool IsLegacyVersion { get; set; }

		public bool IsOfficial { get; set; }

		public bool IsBanned { get; set; }

		public bool IsMonetized { get; set; }

		public bool IsGameVersionMismatch { get; set; }

		public Version CurrentGameVersion { get; set; }

		public bool IsAdvancedFlightModelEnabled { get; set; }

		public ServerKey ServerKey { get; private set; }

		public ICommand GetDlcsCommand { get; set; }

		/// <summary>
		/// Only the DlcItems change handler sets this.
		/// </summary>
		public bool IsRequiredDlcMissing
		{
			get { return _isRequiredDlcMissing; }
			private set { SetValue(ref _isRequiredDlcMissing, value); }
		}

		public bool IsExpansionTerrainRequired
		{
			get { return _isExpansionTerrainRequired; }
			set { SetValue(ref _isExpansionTerrainRequired, value); }
		}

		/// <summary>
		/// Create sets this equal to IsExpansionTerrainRequired, so the join button shows
		/// ExpansionTerrainMissing for every server that needs the expansion terrain.
		/// </summary>
		public bool IsRequiredExpansionTerrainMissing
		{
			get { return _isRequiredExpansionTerrainMissing; }
			set { SetValue(ref _isRequiredExpansionTerrainMissing, value); }
		}

		/// <summary>
		/// Builds a row from one server entry, and the order of steps matters. The version fields
		/// are set before ModList is filled, because adding mods triggers RefreshStatus, which uses
		/// CurrentGameVersion. The events are wired last.
		/// </summary>
		public static ServerRowViewModel Create(ServerRowViewModelCreationContext serverRowViewModelCreationContext, IServerInfo serverInfo)
		{
			var sr = new ServerRowViewModel(serverRowViewModelCreationContext.GameExecutor, serverRowViewModelCreationContext.GameLauncher);
            
			// A failure in this block is logged and the rest of the row is still filled, leaving
			// the core fields at their defaults.
			try
			{
				//Core properties
				sr.ServerKey = serverInfo.Key;
				sr.IpAddress = serverInfo.ConnectionEndPoint.Address;
				sr.Port = serverInfo.ConnectionEndPoint.Port;
			    sr.ConnectionPort = serverInfo.ConnectionEndPoint.Port;
			    sr.QueryPort = serverInfo.Key.Port;
				sr.Ping = serverInfo.Ping;
				sr.CurrentPlayers = serverInfo.CurrentPlayers;
				sr.MaxPlayers = serverInfo.MaxPlayers;
				sr.Name = CleanServerName(serverInfo);
			}
			catch (Exception)
			{
				Logger.ErrorFormat("Core properties setup failed.");
			}

			// A missing state tag becomes 0 cast to SessionState.
			sr.SessionState = (SessionState) (serverInfo.GameTags.ServerState ?? 0);

			// While the server is editing or selecting a mission, both mission and map show "-".
			if (sr.SessionState == SessionState.EditingMission || sr.SessionState == SessionState.SelectingMission)
			{
				sr.Mission = "-";
				sr.Map = "-";
			}
			else
			{
				sr.Mission = (serverInfo.Mission ?? "-").Trim();

				// The terrain reported as "enoch" is shown under the name Livonia.
				if (serverInfo.Map.Equals("enoch", StringComparison.OrdinalIgnoreCase))
					sr.Map = "Livonia";
				else
					sr.Map = serverInfo.Map;
			}

			// Mission names containing '%' are URL-decoded, e.g. "My%20Mission" becomes "My
			// Mission". If decoding throws, the raw text stays.
			if (sr.Mission.Contains("%"))
			{
				try { sr.Mission = WebUtility.UrlDecode(sr.Mission); }
				catch (Exception) { }
			}

			sr.Tags = serverInfo.Tags;
			sr.ServerVersion = serverInfo.ServerVersion;
			sr.IsPasswordRequired = serverInfo.RequirePassword;
			sr.IsAntiCheatEnabled = serverInfo.GameTags.BattlEye ?? false;
			sr.GameTime = serverInfo.GameTags.gameTime;
			sr.GameTimeEnum = GameTimeEnumParser.Parse(serverInfo.GameTags.gameTime);
			// The required version packs major and minor as major*100+minor. For example, 112 with
			// build 5 gives (112-12)/100=1 and 112%100=12, so the result is 1.12.5.
			sr.GameVersion = new Version((serverInfo.RequiredVersion - serverInfo.RequiredVersion % 100) / 100,
				serverInfo.RequiredVersion % 100,
				serverInfo.RequiredBuild);
			sr.CurrentGameVersion = serverRowViewModelCreationContext.CurrentGameVersion;
			// A mismatch is flagged when major or minor differ, or when they match and the
			// server's build is non-zero and newer. For example, a client on 1.12.3 mismatches a
			// server on 1.12.5 but not one on 1.12.0 or 1.12.2.
			sr.IsGameVersionMismatch = sr.GameVersion.Major != serverRowViewModelCreationContext.CurrentGameVersion.Major
				|| sr.GameVersion.Minor != serverRowViewModelCreationContext.CurrentGameVersion.Minor
				|| (sr.GameVersion.Major == serverRowViewModelCreationContext.CurrentGameVersion.Major
					&& sr.GameVersion.Minor == serverRowViewModelCreationContext.CurrentGameVersion.Minor
					&& sr.GameVersion.Build != 0
					&& sr.GameVersion.Build > serverRowViewModelCreationContext.CurrentGameVersion.Build);
			sr.IsLegacyVersion = false;
			sr.IsLocked = serverInfo.GameTags.Lock ?? false;
			sr.IsDedicated = serverInfo.GameTags.Dedicated ?? false;
			sr.RemainingTime = TimeSpan.FromMinutes(serverInfo.GameTags.TimeRemaining ?? 0);
			sr.AllowedFilePatchingMode = (AllowedFilePatchingMode) (serverInfo.GameTags.AllowedFilePatching ?? 0);
			// The divisor is at least 1, so a server reporting MaxPlayers 0 yields CurrentPlayers
			// instead of infinity or NaN; 30 of 60 players gives 0.5.
			sr.PlayersRatio = serverInfo.CurrentPlayers / Math.Max(1, (float) serverInfo.MaxPlayers);
			
			sr.IsExpansionTerrainRequired = serverInfo.RequiresExpansionTerrain;
			sr.IsRequiredExpansionTerrainMissing = sr.IsExpansionTerrainRequired;
			// Setting Dlcs also fills DlcString.
			sr.Dlcs = serverInfo.DownloadableContent;
			// Only DLCs that are both flagged by the server and listed in DlcMap become items.
			// Each is marked required, and owned according to the Steam install check, in the
			// map's order.
			var dlcItems = new OrderedSet<ServerDlcItem>();
			foreach (var map in ServerBrowserHelper.DlcMap)
			{
				if (!serverInfo.DownloadableContent.HasFlag(map.Key))
				{
					continue;
				}
				var isDlcInstalled = serverRowViewModelCreationContext.SteamFacade.IsDlcInstalled(map.Value.SteamAppId);

				dlcItems.Add(new ServerDlcItem
				{
					Dlc = map.Key,
					DlcName = map.Value.DisplayName,
					IsOwned = isDlcInstalled,
					IsRequired = true
				});
			}

			// Adding the items fires the DlcItems handler, which sets IsRequiredDlcMissing.
			sr.DlcItems.AddRange(dlcItems);

			// A missing expansion terrain takes priority over the lock state when choosing the
			// join button mode.
			if (sr.IsRequiredExpansionTerrainMissing)
			{
				sr.JoinButtonMode = ServerJoinButtonMode.ExpansionTerrainMissing;
			}
			else
			{
				sr.JoinButtonMode = sr.IsLocked ? ServerJoinButtonMode.Locked : ServerJoinButtonMode.Join;
			}
			sr.Mods = string.Join("; ", serverInfo.ModList.Select(t => t.Name));
			sr.SignatureCheckRequired = serverInfo.GameTags.VerifySignatures ?? false;
			sr.SameModsRequired = serverInfo.GameTags.EqualModRequired ?? false;
			sr.GlobalHash = serverInfo.GameTags.GlobalHash ?? 0;
			// Setting ShardId computes the official flag, which IsOfficial then copies.
			sr.ShardId = serverInfo.GameTags.shardID;
			sr.IsOfficial = sr.isShardOfficial;
			sr.IPAddress = serverInfo.ConnectionEndPoint.Address.ToString();
			sr.IsModded = serverInfo.ModList.Count() > 0;
			sr.PlayerDensity = PlayerDensityParser.Parse(sr.CurrentPlayers, sr.MaxPlayers);
			// Third-person view counts as enabled unless the server explicitly disables it.
			sr.IsThirdPersonViewEnabled = serverInfo.GameTags.disable3rdPerson.HasValue ? !serverInfo.GameTags.disable3rdPerson.Value : true;
			sr.EnvironmentTimeMul = (serverInfo.GameTags.environmentTimeMul ?? 0);
			sr.EnvironmentNightTimeMul = (serverInfo.GameTags.environmentNightTimeMul ?? 0);
			sr.IsFavorite = serverRowViewModelCreationContext.ServerBrowserService.IsFavorite(sr.ServerKey);

			// A server is flagged monetized or banned when the IP of its query key equals an
			// entry's IP; the port plays no part.
			sr.IsMonetized = serverRowViewModelCreationContext.BiServersList != null
				&& serverRowViewModelCreationContext.BiServersList.MonetizedServers != null
				&& serverRowViewModelCreationContext.BiServersList.MonetizedServers.Any(t => t.IpAddress == sr.ServerKey.IpAddress);

			sr.IsBanned = serverRowViewModelCreationContext.BiServersList != null
				&& serverRowViewModelCreationContext.BiServersList.BannedServers != null
				&& serverRowViewModelCreationContext.BiServersList.BannedServers.Any(t => t.IpAddress == sr.ServerKey.IpAddress);

			sr.IsModListOverflowed = serverInfo.IsModListOverflowed;
			sr.IsSignatureListOverflowed = serverInfo.IsSignatureListOverflowed;

			// The platform tag 'm', 'l' or 'w' picks the platform. Any other letter leaves the
			// default value.
			switch (serverInfo.GameTags.Platform)
			{
				case 'm':
					sr.Platform = Platform.MacOS;
					break;
				case 'l':
					sr.Platform = Platform.Linux;
					break;
				case 'w':
					sr.Platform = Platform.Windows;
					break;
			}

			// Mods keep the server's order despite the parallel query. When the server demands
			// equal mods, every mod is kept; otherwise IsIgnoredMod decides which are dropped.
			// Each mod starts with MatchType None.
			var modViewModelList =
				serverInfo.ModList
					.AsParallel()
					.AsOrdered()
					.Where(t => (serverInfo.GameTags.EqualModRequired ?? false) || !IsIgnoredMod(t.Name))
					.Select(t => new ModViewModel
					{
						ModName = t.Name,
						Hash = (uint) t.Hash,
						SteamId = t.PublishedId,
						IsOptional = t.IsOptionalOnServer,
						IsRequired = t.IsRequiredByMission,
						MatchType = ExtensionMatchType.None
					});
			// Each added mod gets a PropertyChanged hook and triggers RefreshStatus through
			// ModListOnCollectionChanged.
			sr.ModList.AddRange(modViewModelList);

			// The entry "a3" (in any case) is skipped. Every other signature is stored in full,
			// and its simplified prefix is stored too when the regex matches, i.e. when the
			// signature begins with a word character.
			foreach (var signature in serverInfo.SignatureList)
			{
				if (signature.Equals("a3", StringComparison.InvariantCultureIgnoreCase))
				{
					continue;
				}

				sr.Signatures.Add(signature);

				var match = SignatureCleanupRegex.Match(signature);
				if (match.Success)
				{
					sr.SimlifiedSignatures.Add(match.Value);
				}
			}
			// The handlers are read from the context each time an event fires. If a handler is
			// null, a join does nothing and a favorite toggle returns false.
			sr.RequestJoin += (s, a) =>
			{
				if (serverRowViewModelCreationContext.JoinRequestHandler != null)
					serverRowViewModelCreationContext.JoinRequestHandler((ServerRowViewModel) s);
			};
			sr.RequestToggleFavorite += s =>
				serverRowViewModelCreationContext.FavoriteToggleRequestHandler != null
				&& serverRowViewModelCreationContext.FavoriteToggleRequestHandler(s);
			return sr;
		}
		public bool IsSignatureListOverflowed { get; private set; }
		public bool IsModListOverflowed { get; private set; }
		/// <summary>
		/// The value None shows the localized "none" label, or "-" when no resources are available.
		/// Any other value shows the enum's name text.
		/// </summary>
		public Dlcs Dlcs
		{
			get { return _dlcs; }
			set
			{
				SetValue(ref _dlcs, value);
				DlcString = _dlcs == Dlcs.None
					? (ApplicationResources != null ? ApplicationResources["SBS_Label_None"].ToString() : "-")
					: Dlcs.ToString();
			}
		}

		/// <summary>
		/// QueryPort comes from the server key and ConnectionPort from the connection endpoint, so
		/// the two can differ.
		/// </summary>
		public int QueryPort { get; private set; }

		public int ConnectionPort { get; private set; }

		/// <summary>
		/// Returns "-" for a null name. A name that starts with the official prefix loses its
		/// leading unknown characters and gains one leading space; for example, X followed by " [
		/// OFFICIAL ] Foo", with X the unknown character, becomes " [ OFFICIAL ] Foo". Other names
		/// are only trimmed.
		/// </summary>
		private static string CleanServerName(IServerInfo serverInfo)
		{
			var name = serverInfo.Name ?? "-";
			if (name.StartsWith(UnicodeUnknownStr)) return " " + name.TrimStart(UnicodeUnknownChar).Trim();
			return name.Trim();
		}

		/// <summary>
		/// Creates a decider for the current game version on every call, then copies its state and
		/// four counts into notifying properties.
		/// </summary>
		public void RefreshStatus()
		{
			var ssResult = ServerStatusDeciderFactory.Create(CurrentGameVersion).GetServerState(this);
			ServerState = ssResult.ServerState;
			OkModCount = ssResult.OkCount;
			WarningModCount = ssResult.WarningCount;
			ErrorModCount = ssResult.ErrorCount;
			UnknownModCount = ssResult.UnknownCount;
		}

		/// <summary>
		/// Raises RequestJoin the same way as JoinCommand does.
		/// </summary>
		public void Join(ConstructionReason constructionReason)
		{
			RequestJoin.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Hooks each added mod's PropertyChanged and unhooks removed mods, then recomputes status
		/// for every kind of change. When OldItems is null, as on a Reset, an empty array is used
		/// instead.
		/// </summary>
		private void ModListOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (var modViewModel in e.NewItems.OfType<ModViewModel>())
					{
						modViewModel.PropertyChanged += MvmOnPropertyChanged;
					}
					break;
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Reset:
					foreach (var modViewModel in (e.OldItems ?? new object[0]).OfType<ModViewModel>())
					{
						modViewModel.PropertyChanged -= MvmOnPropertyChanged;
					}
					break;
			}

			RecalcModStats();
		}

		/// <summary>
		/// Any property change on a mod reruns the full status check.
		/// </summary>
		private void MvmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RecalcModStats();
		}

		private void RecalcModStats()
		{
			RefreshStatus();
		}

		private void ExecuteJoinCommand()
		{
			RequestJoin.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Flips the flag at once for the view. Then, if a listener exists, replaces the flag with
		/// the listener's answer, so the listener's value always decides the final state.
		/// </summary>
		private void ExecuteToggleFavoriteCommand()
		{
			IsFavorite = !IsFavorite;

			if (RequestToggleFavorite != null)
			{
				IsFavorite = RequestToggleFavorite(this);
			}
		}
	}

	/// <summary>
	/// Pairs a Steam DLC app id with the name shown for it.
	/// </summary>
	internal class DlcRecord
	{
		public uint SteamAppId { get; set; }
		public string DisplayName { get; set; }

		public static DlcRecord Create(uint steamAppId, string displayName)
		{
			return new DlcRecord
			{
				SteamAppId = steamAppId,
				DisplayName = displayName
			};
		}

		public static DlcRecord Create(SteamDlcAppIds steamAppId, string displayName)
		{
			return new DlcRecord
			{
				SteamAppId = (uint) steamAppId,
				DisplayName = displayName
			};
		}

		/// <summary>
		/// Uses the enum member's name as the display name.
		/// </summary>
		public static DlcRecord Create(SteamDlcAppIds steamAppId)
		{
			return Create(steamAppId, steamAppId.ToString());
		}
	}
}
