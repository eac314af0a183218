/*
 * Runs the launcher's main window. The constructor and PreInit set up settings, rendering mode,
 * commands and the COM server. Init finds the game folder and version. ViewLoadedAsync builds the
 * mod storages, the extension manager, the Steam facade, options and the server browser, and keeps
 * the play buttons disabled until it finishes. Every play command ends in PlayDayZCore, which
 * checks mod readiness, the BattlEye requirement and library bitness, builds parameters, starts
 * the game through IGameExecutor and then applies the shutdown mode. Events from the executor,
 * Steam and the extension manager are marshalled through _uiContext before they touch bound
 * properties. The FEATURE_STATISTICS symbol keeps calls to the Conditional statistics methods
 * compiled in.
 */
#define FEATURE_STATISTICS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using log4net;
using Launcher.Configuration;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Extensions.ViewModels;
using Launcher.Properties;
using Launcher.Reporting;
using Launcher.Steam;
using Launcher.Steam.Messages;
using Launcher.Steam.Servers;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Shell.Banners;
using Launcher.Views;
using Launcher.Views.MessageBoxes;
using SharedResources;
using SteamLayerWrap;
using SharedResources.Mvvm;
using Utils;
using Utils.GameData;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;
using Utils.Presentation;
using Utils.Threading.Tasks;

using dtrs = Launcher.Extensions.DirectoryTransferHelper;

namespace Launcher.ViewModels {
	/// <summary>
	/// Acts as the launcher's root view model and also serves as the dialog service and game
	/// launcher handed to child view models. PreInit must run before ViewLoadedAsync, because
	/// UpdatePlayButton casts PlayGame and PlaySg, which only InitializeCommands creates.
	/// </summary>
	internal class LauncherViewModel : ViewModel, ILauncherViewModel, IRequestCloseViewModel, IDialogService, IGameLauncher {
		#region Fields
		/// <summary>
		/// App id passed to SteamDlcManager for every query, install and download-completed check
		/// behind the PlaySg button.
		/// </summary>
		private const uint SgDlcAppId = 830660u;
		/// <summary>
		/// Length of the pause after each play attempt before the play commands are enabled again,
		/// via _playButtonSlowdownTimer.
		/// </summary>
		private static readonly TimeSpan PlayButtonCoolDownDelay = TimeSpan.FromSeconds(1d);

		private readonly IApplicationLocator _appLocator;
		private readonly IAppSettings _appSettings;
		private readonly IGameLocator _gameLocator;
		private readonly IKnownPathsService _knownPathsService;
		private readonly ILauncherHardConfigProvider _launcherHardConfigProvider;
		private readonly IMediator _mediator;
		private readonly IProfileLoader _profileLoader;
		private readonly IContext _uiContext;
		/// <summary>
		/// Filled from two threads: the extension-management step of ViewLoadedAsync and the
		/// Steam-initialized callback. Every write is made under a lock on this instance.
		/// </summary>
		private readonly StatsSummary _statsSummary = new StatsSummary();

		private BannersViewModel _bannersViewModel;
		private BattlEyeProgressBarViewModel _battlEyeProgressBarViewModel;
		private BattlEyeViewModel _battlEyeViewModel;
		private BisignRegistry _bisignRegistry;
		private SteamDlcManager _dlcManager;
		private LauncherComServer _comServer;
		private IDependencyManager _dependencyManager;
		private ExtensionManagementViewModel _extensionManagementViewModel;
		private IExtensionManager _extensionManager;
		private FileSystemUtils2 _fileSystem;
		private IGameExecutor _gameExecutor;
		private IGameParameterProcessor _gameParameterProcessor;
		private string _gameVersion;
		private bool _isAnalyticsResetNotificationBarEnabled;
		private bool _isExtensionManagementInitialized;
		private bool _isSafeModeEnabled;
		private bool _isWpfHardwareAccelerationDisabled;
		private LauncherHardConfig _launcherHardConfig;
		private MainProgressBarViewModel _mainProgressBarViewModel;
		private INewsViewModel _newsViewModel;
		private INotificationsViewModel _notificationsViewModel;
		private IParametersViewModel _parameters;
		private UniversalProgressBarViewModel _universalProgressBarViewModel;
		private OptionsViewModel _optionsViewModel;
		private ServersViewModel _serversViewModel;
		private ILoadedExtensionsManager _loadManager;
		private ILocalExtensionStorage _localExtensionStorage;
		private ISteamExtensionStorage _ses;
		private OptionsTabs _optionsActiveTab;
		private ParametersTabs _parametersActiveTab;
		private PboRegistry _pboRegistry;
		private DispatcherTimer _playButtonSlowdownTimer;
		private ILauncherSteamFacade _steamFacade;
		private SteamUgcDownloadManager _steamUgcManager;
		private string _steamBranchName;
		private ISteamDownloadManager _steamDownloadManager;
		#endregion

		#region Events
		public event EventHandler RequestClose;
		public event EventHandler ViewModelReady;
		public event EventHandler RequestMinimize;
		public event EventHandler RequestUnminimize;
		#endregion

		#region ctor
		/// <summary>
		/// Creates only the two bound collections, so that both constructors hand views non-null
		/// lists.
		/// </summary>
		protected internal LauncherViewModel() {
			this.Profiles = new ObservableCollection<string>();
			this.Languages = new ObservableCollection<LanguageViewModel>();
		}

		/// <summary>
		/// Every dependency except knownPathsService is null-checked and throws
		/// ArgumentNullException.
		/// </summary>
		public LauncherViewModel([NotNull] InitArgs initArgs, bool isSafeModeEnabled, [NotNull] IContext uiContext,
			[NotNull] IGameExecutor gameExecutor, [NotNull] IApplicationLocator appLocator, [NotNull] IProfileLoader profileLoader,
			[NotNull] INewsViewModel newsViewModel, [NotNull] IKnownPathsService knownPathsService,
			[NotNull] IWpfRenderFacade wpfRenderFacade, [NotNull] ILauncherHardConfigProvider launcherHardConfigProvider,
			[NotNull] IGameLocator gameLocator, [NotNull] IAppSettings appSettings, [NotNull] IMediator mediator) : this() {
			if(initArgs == null) {
				throw new ArgumentNullException("initArgs");
			}
			if(uiContext == null) {
				throw new ArgumentNullException("uiContext");
			}
			if(gameExecutor == null) {
				throw new ArgumentNullException("gameExecutor");
			}
			if(appLocator == null) {
				throw new ArgumentNullException("appLocator");
			}
			if(profileLoader == null) {
				throw new ArgumentNullException("profileLoader");
			}
			if(newsViewModel == null) {
				throw new ArgumentNullException("newsViewModel");
			}
			if(wpfRenderFacade == null) {
				throw new ArgumentNullException("wpfRenderFacade");
			}
			if(launcherHardConfigProvider == null) {
				throw new ArgumentNullException("launcherHardConfigProvider");
			}
			if(gameLocator == null) {
				throw new ArgumentNullException("gameLocator");
			}
			if(appSettings == null) {
				throw new ArgumentNullException("appSettings");
			}
			if(mediator == null) {
				throw new ArgumentNullException("mediator");
			}

			_appLocator = appLocator;
			_uiContext = uiContext;
			_profileLoader = profileLoader;
			_knownPathsService = knownPathsService;
			_launcherHardConfigProvider = launcherHardConfigProvider;
			_gameLocator = gameLocator;
			_appSettings = appSettings;
			_mediator = mediator;

			// Routed through HookGameExecutor so that the GameProcessStarted handler is attached
			// in one place.
			HookGameExecutor(gameExecutor);

			// In safe mode the stored settings are not loaded, so ApplicationSettings keeps
			// whatever values it already holds.
			if(!isSafeModeEnabled) {
				_appSettings.LoadSettings();
			}
			// Subscribed before the assignments below, so changes made here to Cmd, CmdValue and
			// the other settings already reach Settings_PropertyChanged.
			_appSettings.ApplicationSettings.PropertyChanged += Settings_PropertyChanged;

			// Software rendering is switched on when either the saved setting or the start
			// arguments ask for it. IsWpfHardwareAccelerationDisabled then reports the mode
			// actually in effect.
			if(_appSettings.ApplicationSettings.DisableHardwareAcceleration || initArgs.DisableHwAcceleration) {
				wpfRenderFacade.SetSotwareRenderMode();
			}

			Parameters = new ParametersViewModel(_appSettings, _appLocator, _knownPathsService);
			ParametersProvider = (ILegacyGameParametersProvider)Parameters;
			NotificationsViewModel = new NotificationsViewModel(_uiContext);

			// Any non-empty extra command line turns the Cmd setting on and stores the raw text in
			// CmdValue. An empty or null one turns Cmd off.
			ExtraCmdPresent = !string.IsNullOrEmpty(initArgs.ExtraCommandLineArgs);
			_appSettings.ApplicationSettings.Cmd = ExtraCmdPresent;
			_appSettings.ApplicationSettings.CmdValue = initArgs.ExtraCommandLineArgs;

			NewsViewModel = newsViewModel;
			LauncherVersion = _appLocator.Current.GetVersion();
			IsDevModeEnabled = initArgs.DevModeEnabled;

			IsSafeModeEnabled = isSafeModeEnabled;
			IsWpfHardwareAccelerationDisabled = wpfRenderFacade.IsSoftwareRenderMode;

			BattlEyeViewModel = new BattlEyeViewModel();
			FirstTimeInitInProgress = true;

			ActiveTheme = new VisualThemeViewModel();
			// The ActiveThemeIndex setter also loads the background image, so ActiveTheme must
			// already exist at this point.
			ActiveThemeIndex = _appSettings.ApplicationSettings.ThemeIndex;
			// The stored page index becomes both the starting view and DefaultMainViewMode. For
			// example, index 8 gives Servers and an unknown index gives News.
			MainViewMode = DefaultMainViewMode = TranslateIndexToMainViewMode(_appSettings.ApplicationSettings.DefaultPageIndex);
		}
		#endregion

		#region Child ViewModels
		public INewsViewModel NewsViewModel {
			get {
				return _newsViewModel;
			}
			private set {
				SetValue(ref _newsViewModel, value, "NewsViewModel");
			}
		}

		public INotificationsViewModel NotificationsViewModel {
			get {
				return _notificationsViewModel;
			}
			private set {
				SetValue(ref _notificationsViewModel, value, "NotificationsViewModel");
			}
		}

		/// <summary>
		/// Has no setter. ViewLoadedAsync assigns the field on the UI thread and raises the change
		/// notification itself.
		/// </summary>
		public BannersViewModel BannersViewModel {
			get {
				return _bannersViewModel;
			}
		}

		public ServersViewModel ServersViewModel {
			get {
				return _serversViewModel;
			}
			private set {
				SetValue(ref _serversViewModel, value, "ServersViewModel");
			}
		}

		public BattlEyeViewModel BattlEyeViewModel {
			get {
				return _battlEyeViewModel;
			}
			private set {
				SetValue(ref _battlEyeViewModel, value, "BattlEyeViewModel");
			}
		}

		public BattlEyeProgressBarViewModel BattlEyeProgressBarViewModel {
			get {
				return _battlEyeProgressBarViewModel;
			}
			private set {
				SetValue(ref _battlEyeProgressBarViewModel, value, "BattlEyeProgressBarViewModel");
			}
		}

		public UniversalProgressBarViewModel UniversalProgressBarViewModel {
			get {
				return _universalProgressBarViewModel;
			}
			private set {
				SetValue(ref _universalProgressBarViewModel, value, "UniversalProgressBarViewModel");
			}
		}

		public MainProgressBarViewModel MainProgressBarViewModel {
			get {
				return _mainProgressBarViewModel;
			}
			set {
				SetValue(ref _mainProgressBarViewModel, value, "MainProgressBarViewModel");
			}
		}

		public OptionsViewModel OptionsViewModel {
			get {
				return _optionsViewModel;
			}
			private set {
				SetValue(ref _optionsViewModel, value, "OptionsViewModel");
			}
		}

		public IParametersViewModel Parameters {
			get {
				return _parameters;
			}
			private set {
				SetValue(ref _parameters, value, "Parameters");
			}
		}

		/// <summary>
		/// The same object as Parameters, seen through its legacy interface. Every play entry point
		/// passes it into the parameter processor context.
		/// </summary>
		public ILegacyGameParametersProvider ParametersProvider { get; set; }
		#endregion

		/// <summary>
		/// Detaches the handler from the previous executor before swapping, so a replaced executor
		/// no longer calls back into this view model.
		/// </summary>
		private void HookGameExecutor(IGameExecutor gameExecutor) {
			if(GameExecutor != null) {
				GameExecutor.GameProcessStarted -= GameExecutorOnGameProcessStarted;
			}
			GameExecutor = gameExecutor;
			if(GameExecutor != null) {
				GameExecutor.GameProcessStarted += GameExecutorOnGameProcessStarted;
			}
		}

		private void GameExecutorOnGameProcessStarted(object sender, GameProcessStartedEventArgs e) {

		}
		
		/// <summary>
		/// Shows window without blocking and returns a task that completes when it closes. The main
		/// window is disabled and the overlay is shown in the meantime. The width is capped at 960
		/// and kept 100 below the main window's: a 1200-wide main window gives 960, an 800-wide one
		/// gives 700.
		/// </summary>
		public async Task ShowDialog(Window window, Action afterShow) {
			var tcs = new TaskCompletionSource<object>();
			_appLocator.Current.MainWindow.IsEnabled = false;
			IsModalOverlayEnabled = true;
			window.Owner = _appLocator.Current.MainWindow;
			window.SizeToContent = SizeToContent.Manual;
			window.Width = Math.Min((_appLocator.Current.MainWindow.ActualWidth - 100), 960);
			window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			window.Closed += delegate { tcs.SetResult(false); };
			_appLocator.Current.MainWindow.Focusable = false;
			((ResizeableWindowBase)_appLocator.Current.MainWindow).ForceDisableWindow();
			window.Show();

			// Focus is returned to the new window only when a callback is supplied. The callers in
			// this class pass an empty delegate so that focus moves.
			if(afterShow != null) {
				afterShow();
				window.Focus();
			}
			
			// Everything after this line re-enables the main window. A window that never closes
			// leaves the launcher disabled.
			await tcs.Task;
			_appLocator.Current.MainWindow.IsEnabled = true;
			IsModalOverlayEnabled = false;
			_appLocator.Current.MainWindow.Focusable = true;
			((ResizeableWindowBase)_appLocator.Current.MainWindow).ForceEnableWindow();
		}

		/// <summary>
		/// Loads the hard config that ViewLoadedAsync later reads for the image cache path. It also
		/// starts the COM server whose focus and invite messages bring the window back, and creates
		/// all commands.
		/// </summary>
		public void PreInit() {
			_launcherHardConfig = _launcherHardConfigProvider.GetHardConfig();
			_comServer = new LauncherComServer();
			_comServer.FocusMessageReceieved += ComServerOnFocusMessageReceieved;
			_comServer.InviteMessageReceieved += ComServerOnInviteMessageReceieved;
			_comServer.Start();

			InitializeCommands();
		}

		#region Commands
		public ICommand SetViewModeCommand { get; set; }
		public ICommand ShowUnitsServers { get; set; }
		public ICommand PlayGame { get; private set; }
		public ICommand PlaySg { get; private set; }
		public ICommand PlayDayZVanilla { get; private set; }
		public ICommand PlayDayZWithPreset { get; private set; }
		public ICommand OpenWebPage { get; private set; }
		public ICommand OpenWebPageByUrl { get; private set; }
		public ICommand OpenWebPageTracked { get; private set; }
		public ICommand LoadOrderCommand { get; set; }
		public ICommand GenerateLogArchive { get; private set; }
		public ICommand CopyVersionInfoToClipboard { get; private set; }
		public ICommand ShowSteamHint { get; private set; }
		public ICommand ForceDownload { get; private set; }
		public ICommand CreateDayZReport { get; private set; }
		public ICommand OpenNewsPost { get; set; }
		public ICommand CloseDayZInstancies { get; set; }
		public ICommand UnsubscribeAll { get; private set; }
		public ICommand UnsubscribeAllMods { get; private set; }
		public ICommand UnsubscribeAllScenarios { get; private set; }
		public ICommand SubscribeNext { get; private set; }

		/// <summary>
		/// Backing field for the dismiss-analytics command. Nothing in this class assigns it, so
		/// the property stays null here.
		/// </summary>
		private ICommand _dismissAnalyticsEventNotificationCommand;
		public ICommand DismissAnalyticsEventNotificationCommand {
			get {
				return _dismissAnalyticsEventNotificationCommand;
			}
			private set {
				SetValue(ref _dismissAnalyticsEventNotificationCommand, value, "DismissAnalyticsEventNotificationCommand");
			}
		}

		/// <summary>
		/// Must run on the UI thread: the slowdown timer is bound to Dispatcher.CurrentDispatcher,
		/// so its ticks run on the thread that calls this method.
		/// </summary>
		private void InitializeCommands() {
			// This DispatcherTimer constructor starts the timer immediately, so it is stopped at
			// once. Only PlayDayZCore's finally block starts it.
			_playButtonSlowdownTimer = new DispatcherTimer(PlayButtonCoolDownDelay, DispatcherPriority.Input,
				OnPlaySlowDownTimerTick, Dispatcher.CurrentDispatcher);
			_playButtonSlowdownTimer.Stop();

			// Does nothing unless a game instance is running and the user confirms. The closing
			// itself runs on a pool thread so the UI stays responsive.
			CloseDayZInstancies = new RelayCommand(async () => {
				if(GameExecutor == null || !GameExecutor.IsGameRunning) {
					return;
				}
				if(ModernMessageBox.Show(MessageBoxTemplates.CloseGame) != MessageBoxResult.Yes) {
					return;
				}
				await Task.Run(() => {
					GameExecutor.CloseGameInstancies();
				});
			}, null);

			// Setting the owner can throw, for example before the main window exists. The error is
			// ignored and the report is then shown without an owner.
			CreateDayZReport = new RelayCommand(() => {
				var reportWindow = new DayZErrorReport(new GameErrorReportViewModel(GameFolder, null));
				try {
					reportWindow.Owner = Application.Current.MainWindow;
				} catch(Exception) {
				}
				reportWindow.ShowDialog();
			}, null);

			ShowSteamHint = new RelayCommand(() => {
				Window hintWindow = new FixWaitingForSteamGuideWindow();
				hintWindow.Owner = _appLocator.Current.MainWindow;
				hintWindow.ShowDialog();
			}, null);

			// All four play commands share PlayDayZCommandCanExecute, so they are enabled and
			// disabled together through _enablePlayButton.
			PlayGame = new RelayCommand<object>(PlayDayZCommandExecute, PlayDayZCommandCanExecute);
			PlaySg = new RelayCommand<object>(PlaySgExecute, PlayDayZCommandCanExecute);
			PlayDayZVanilla = new RelayCommand<object>(PlayDayZVanillaExecute, PlayDayZCommandCanExecute);
			PlayDayZWithPreset = new RelayCommand<PresetViewModel>(async pvm => {
				await PlayDayZWithPresetExecuteAsync(pvm).ConfigureAwait(true);
			}, PlayDayZCommandCanExecute);

			OpenWebPage = new RelayCommand<object>(OpenWebPageExecute, null);
			OpenWebPageByUrl = new RelayCommand<string>(url => {
				BrowserUtils.TryOpenUrl(url);
			}, null);
			OpenWebPageTracked = new RelayCommand<object>(OpenWebPageTrackedExecute, null);

			// Expects the published id as a decimal string, and ulong.Parse throws otherwise. When
			// ForceDownload returns true it shows the item state and download progress; otherwise
			// it reports the item as installed.
			ForceDownload = new RelayCommand<string>(publishedId => {
				ulong id = ulong.Parse(publishedId);
				if(SteamUgcManager.ForceDownload(id, DownloadPriority.High)) {
					ModernMessageBox.Show("Wait", "");
					ModernMessageBox.Show(UgcItemStatus.From(_steamFacade.UgcMonitor.GetItemStateDirect(id)).ToString(), "");
					DownloadProgressWrap progress = _steamFacade.UgcMonitor.GetDownloadProgress(id);
					ModernMessageBox.Show(progress.Total + " / " + progress.Done + " + " + progress.Percentage, "");
					return;
				}
				ModernMessageBox.Show("Installed", "");
			}, p => true);

			SetViewModeCommand = new RelayCommand<MainViewMode>(p => {
				MainViewMode = p;
			}, null);

			// The archive is generated on a pool thread. ConfigureAwait(true) brings the message
			// boxes and the Explorer launch back to the UI thread. Any failure is logged and
			// reported with ExportLogsFailed.
			GenerateLogArchive = new RelayCommand(async () => {
				try {
					var generator = new LogArchiveGenerator();
					string archivePath = await Task.Run(() => generator.Generate()).ConfigureAwait(true);
					// An archive path under the Desktop folder selects the desktop wording. Either
					// way only the file name is shown, and Explorer is then opened with the file
					// selected.
					if(archivePath.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))) {
						ModernMessageBox.Show(MessageBoxTemplates.ExportLogsToDesktop, Path.GetFileName(archivePath));
					} else {
						ModernMessageBox.Show(MessageBoxTemplates.ExportLogs, Path.GetFileName(archivePath));
					}
					Process.Start(new ProcessStartInfo {
						FileName = "explorer",
						Arguments = string.Format("/e, /select, \"{0}\"", archivePath)
					});
				} catch(Exception ex) {
					Logger.Error(ex);
					ModernMessageBox.Show(MessageBoxTemplates.ExportLogsFailed);
				}
			}, null);

			// Cancels every download first, then unsubscribes each addon returned by
			// GetAddonContentList. It sets AddonSubscriptionAvailable back to true and resets the
			// batch subscriber, so dev-mode batch subscribing can start over.
			UnsubscribeAll = new RelayCommand(() => {
				if(ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeAllMods) == MessageBoxResult.Yes) {
					SteamDownloadManager.CancelAllDownload();
					foreach(var publishedId in _steamFacade.GetAddonContentList().Select(t => t.PublishedId)) {
						_steamFacade.UnsubscribeById(publishedId);
					}
					AddonSubscriptionAvailable = true;
					_steamFacade.BatchSubscriber.Reset();
				}
			}, null);

			// Fetches details for every subscribed item and unsubscribes only those tagged Mod. A
			// null subscription list ends the command after downloads are cancelled. With
			// ConfigureAwait(false), the loop after the await can run off the UI thread.
			UnsubscribeAllMods = new RelayCommand(async () => {
				if(ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeAllMods) != MessageBoxResult.Yes) {
					return;
				}
				SteamDownloadManager.CancelAllDownload();
				var subscribedItems = _steamFacade.GetSubscribedItems();
				if(subscribedItems == null) {
					return;
				}
				var reply = await _steamFacade.RequestUgcDetailAsync(subscribedItems.ToArray(), UgcDetailRequestFlags.None).ConfigureAwait(false);
				foreach(var fileInfo in reply.List) {
					if(fileInfo.HasTag("Mod")) {
						_steamFacade.UnsubscribeById(fileInfo.PublishedId);
					}
				}
			}, null);

			// Same flow as UnsubscribeAllMods, but it unsubscribes only items tagged Scenario,
			// after the same confirmation template.
			UnsubscribeAllScenarios = new RelayCommand(async () => {
				if(ModernMessageBox.Show(MessageBoxTemplates.UnsubscribeAllMods) != MessageBoxResult.Yes) {
					return;
				}
				SteamDownloadManager.CancelAllDownload();
				var subscribedItems = _steamFacade.GetSubscribedItems();
				if(subscribedItems == null) {
					return;
				}
				var reply = await _steamFacade.RequestUgcDetailAsync(subscribedItems.ToArray(), UgcDetailRequestFlags.None).ConfigureAwait(false);
				foreach(var fileInfo in reply.List) {
					if(fileInfo.HasTag("Scenario")) {
						_steamFacade.UnsubscribeById(fileInfo.PublishedId);
					}
				}
			}, null);

			// SubscribeNext exists only in dev mode and stays null otherwise. Each call asks the
			// subscriber created for the given tag for its next batch of 50, but only while Steam
			// is online.
			if(IsDevModeEnabled) {
				SubscribeNext = new RelayCommand<string>(tag => {
					try {
						if(_steamFacade.GetSteamIsOnline()) {
							_steamFacade.CreateSubscriber(tag).SubscribeNext(50);
						}
					} catch(Exception ex) {
						ModernMessageBox.Show(ex.ToString(), "Error");
					}
				}, null);
			}

			// Builds text such as "Launcher version: X", the optional safe-mode and
			// hardware-acceleration lines, "Game version: Y" and "Branch: Z". The confirmation
			// appears only if the clipboard write succeeds.
			CopyVersionInfoToClipboard = new RelayCommand(() => {
				var versionInfo = new StringBuilder();
				versionInfo.AppendFormat("Launcher version: {0}", LauncherVersion).AppendLine();
				if(IsSafeModeEnabled) {
					versionInfo.AppendLine("- Safe mode enabled");
				}
				if(IsWpfHardwareAccelerationDisabled) {
					versionInfo.AppendLine("- Hardware acceleration disabled");
				}
				versionInfo.AppendLine();
				versionInfo.AppendFormat("Game version: {0}", GameVersion).AppendLine();
				versionInfo.AppendLine();
				versionInfo.AppendFormat("Branch: {0}", SteamBranchName ?? "main / beta branch not specified").AppendLine();
				if(ClipboardUtils.SetTextToClipboardSafe(versionInfo.ToString())) {
					ModernMessageBox.Show(MessageBoxTemplates.Launcher_VersionInfoCopiedToClipboard);
				}
			}, null);

			// Collapses every expanded post before expanding the chosen one, so only one post is
			// open when the view switches to News.
			OpenNewsPost = new RelayCommand<DeveloperNewsPostViewModel>(p => {
				NewsViewModel.NewsPosts.Where(t => t.IsExpanded).ToList().Apply(t => t.IsExpanded = false);
				p.IsExpanded = true;
				MainViewMode = MainViewMode.News;
			}, null);

			// Hides the SG button and passes false to UpdatePlayButton, so every play command
			// starts disabled until ViewLoadedAsync or the cooldown timer enables it.
			UpdatePlaySgButton(DlcState.UNAVAILABLE, false);
		}

		/// <summary>
		/// Treats the parameter as a Config key, not a URL. A null, empty or non-string key throws
		/// ArgumentNullException.
		/// </summary>
		private void OpenWebPageExecute(object urlKey) {
			string key = urlKey as string;
			if(string.IsNullOrEmpty(key)) {
				throw new ArgumentNullException("urlKey");
			}
			BrowserUtils.TryOpenUrl(Config.GetValue(key));
		}

		private void OpenWebPageTrackedExecute(object urlKey) {
			string key = urlKey as string;
			if(string.IsNullOrEmpty(key)) {
				throw new ArgumentNullException("urlKey");
			}
			// Splits "key|a|b|c". The first part is looked up in Config and the others are passed
			// through, with "" for any missing part. For example, "K|x" sends Config value of K,
			// then "x", "" and "".
			string[] parts = key.Split('|');
			LauncherWebBrowserHelper.Default.TryOpenUrl(Config.GetValue(parts[0]),
				parts.ElementAtOrDefault(1) ?? "",
				parts.ElementAtOrDefault(2) ?? "",
				parts.ElementAtOrDefault(3) ?? "");
		}
		#endregion

		#region Play logic
		/// <summary>
		/// Ignores the parameter; availability depends only on _enablePlayButton.
		/// </summary>
		private bool PlayDayZCommandCanExecute(object param) {
			return _enablePlayButton;
		}

		/// <summary>
		/// Entry point for callers outside this class. It puts ParametersProvider into the context
		/// so parameter processing runs against this launcher's parameters.
		/// </summary>
		public async Task PlayAsync(IGameParameterProcessorContext context, GameLauncherInvocationSource source) {
			context.ParameterProvider = ParametersProvider;
			await PlayDayZCore(context, source);
		}

		/// <summary>
		/// Does nothing while the play button is disabled, and that check runs before the null
		/// check on context. From here on, every exit, including early returns, passes through the
		/// finally block. That block restarts the 1-second cooldown, after which the commands are
		/// enabled again.
		/// </summary>
		private async Task PlayDayZCore([NotNull] IGameParameterProcessorContext context, GameLauncherInvocationSource source) {
			if(!_enablePlayButton) {
				return;
			}
			if(context == null) {
				throw new ArgumentNullException("context");
			}

			try {
				Logger.Info("Play invoked");
				// Disabled at once so that repeated clicks cannot start a second launch while this
				// one runs.
				UpdatePlayButton(false);

				// The mod check is skipped for the SG button, for vanilla launches and before the
				// extension manager exists.
				if(source != GameLauncherInvocationSource.PlayButtonSg && !context.ForceVanilla && ExtensionManager != null) {
					ExtensionManager.CheckExtensionIntegrityOfAll();
					// Keeps only the extensions currently in the loaded set, matched by
					// identifier, so the readiness dialog judges just what would be loaded.
					var loadedExtensions = ExtensionManager.ObservableExtensions
						.Join(_loadManager.LoadedExtensions, t => t.Identifier, t => t, (l, r) => l)
						.ToList();

					var modsNotReadyViewModel = new ModsNotReadyMessageBoxViewModel(_steamFacade, ExtensionManager);
					modsNotReadyViewModel.Setup(loadedExtensions);
					if(!modsNotReadyViewModel.CanLoadAndPlay) {
						Logger.Info("Some mods are not ready to be played with.");
						await ShowDialog(new ModsNotReadyMessageBox(modsNotReadyViewModel), delegate { });
						var actionResult = modsNotReadyViewModel.NotReadyItemActionResult;
						// After the dialog the launch continues only for PlayWithoutMods or
						// Autoresolved. Any other answer aborts, and the cooldown re-enables the
						// buttons.
						if(actionResult != NotReadyItemActionResult.PlayWithoutMods && actionResult != NotReadyItemActionResult.Autoresolved) {
							return;
						}
					} else {
						Logger.Info("All mods are ready.");
					}

					// Rebuilds the loaded set from extensions that are installed, ready and whose
					// integrity check does not return ModCorruptedResult. Anything else is dropped
					// from the load list before launch.
					var allExtensions = ExtensionManager.ObservableExtensions.ToList();
					var readyIdentifiers = new List<IAddonIdentifier>();
					foreach(var loadedExtensionId in _loadManager.LoadedExtensions.ToList()) {
						var extension = allExtensions.FirstOrDefault(t => object.Equals(t.Identifier, loadedExtensionId));
						if(extension != null) {
							if(!(ExtensionManager.CheckExtensionIntegrity(extension) is ModCorruptedResult)
								&& extension.IsInstalled && extension.IsReady) {
								readyIdentifiers.Add(extension.Identifier);
							}
						}
					}
					await _loadManager.Set(readyIdentifiers);
				}

				// When the target server requires BattlEye and it is off, the user is offered to
				// enable it. Declining leads to the abort check after parameter processing.
				if(context.BattlEyeRequired && !UseBattlEye && ModernMessageBox.Show(_appLocator.Current.MainWindow,
					Strings.SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled + Environment.NewLine + Strings.SBS_Label_DoYouWantToEnableItAutomatically,
					Strings.SBS_WindowTitle_BattleyeAntiCheatRequired, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
					_parameters.IsBattlEyeEnabled = true;
				}

				Logger.Info("Platform detection");
				string gameParameters = "";
				try {
					if(context.ParameterProvider != null) {
						// Falls back to FailsafeGameParameterProcessor when no processor exists,
						// for example when extension management never reached
						// InitializeExtensionManagerAsync. CanProcessMods is false in that case
						// too.
						if(_gameParameterProcessor == null) {
							Logger.Error("Game parameter processor does not exist. Recreating.");
							_gameParameterProcessor = new FailsafeGameParameterProcessor();
						}
						_gameParameterProcessor.CanProcessMods = IsExtensionManagementInitialized;
						gameParameters = _gameParameterProcessor.ProcessParameters(context, source);
						// With BattlEye on and the EULA still pending, the EULA's answer
						// overwrites UseBattleEye. Declining it turns BattlEye off and triggers
						// the abort check below.
						if(UseBattlEye && _appSettings.ApplicationSettings.ShowBeEULA) {
							_appSettings.ApplicationSettings.UseBattleEye =
								BattlEyeEulaHelper.ShowBattlEyeEula(_appLocator.Current.MainWindow, true, false);
						}
					}
				} catch(Exception ex) {
					Logger.Warn(ex);
				}

				if(context.BattlEyeRequired && !UseBattlEye) {
					return;
				}

				// The bitness check runs only for modded launches. Any answer other than
				// PlayAnyway, including closing the dialog, aborts.
				if(!context.ForceVanilla) {
					if(CheckExtensions(_extensionManagementViewModel.GetLoadedMods()) != BitnessResolution.PlayAnyway) {
						return;
					}
				}

				Logger.DebugFormat("[DayZ params]={0}", gameParameters);
				Logger.Info("Run game");
				RunError runError = GameExecutor.RunGame(gameParameters, UseBattlEye, BattlEyeLogMode.ReportStatusToOutput);
				// Shows the message matching the run error. For a missing BattlEye executable it
				// can retry without BattlEye.
				ResolveGamePath(runError);

				// A launch that runs elevated while BattlEye is on adds two warnings to the
				// BattlEye log.
				if(runError == RunError.OkElevated && UseBattlEye && BattlEyeViewModel != null) {
					BattlEyeViewModel.Messages.Add(new BattlEyeMessageViewModel {
						Severity = BattlEyeSeverity.Warning,
						DateTime = DateTime.Now,
						Message = Strings.BEBattlEyeIsElevatedAndUnavailable
					});
					BattlEyeViewModel.Messages.Add(new BattlEyeMessageViewModel {
						Severity = BattlEyeSeverity.Warning,
						DateTime = DateTime.Now,
						Message = Strings.BEBattlEyeIsElevatedAndUnavailable2
					});
				}

				// On success, Minimize and CloseBefore act now. CloseAfter is handled later, when
				// the game stops running.
				if(runError.IsSuccess()) {
					var shutdownMode = _appSettings.ApplicationSettings.LauncherShutdownMode;
					if(shutdownMode == LauncherShutdownMode.Minimize) {
						RequestMinimize.Raise(this, EventArgs.Empty);
						return;
					}
					if(shutdownMode == LauncherShutdownMode.CloseBefore) {
						RequestClose.Raise(this, EventArgs.Empty);
						return;
					}
				} else {
					_playButtonSlowdownTimer.Stop();
					UpdatePlayButton(true);
				}
			} catch(Exception ex) {
				Logger.Error(ex);
			} finally {
				_playButtonSlowdownTimer.Start();
			}
		}

		/// <summary>
		/// Checks each loaded mod folder for extension libraries. A library counts as a mismatch
		/// when every one of its files is marked correct and is not X64. A library with an empty
		/// file list therefore counts too, since All is true on an empty list.
		/// </summary>
		private BitnessResolution CheckExtensions(IList<LoadedModItem> folders) {
			var checker = new ExtensionLibrariesChecker();
			var mismatches = new List<Tuple<string, string, Bitness>>();
			var checkResults = new Dictionary<LoadedModItem, ExtensionLibrariesCheckResult>();

			foreach(var folder in folders) {
				Bitness expectedBitness = Bitness.X64;
				var checkResult = checker.Check(folder.Path);
				checkResults.Add(folder, checkResult);
				if(checkResult.ExtensionLibraries.Any()) {
					foreach(var library in checkResult.ExtensionLibraries) {
						bool mismatch = library.Files.All(t => t.Bitness != expectedBitness && t.IsCorrect);
						if(mismatch) {
							mismatches.Add(Tuple.Create(folder.DisplayName, library.InvariantName, expectedBitness));
						}
					}
				}
			}

			// Any mismatch opens a modal dialog. The overlay is cleared on both exits; the
			// dialog's Resolution is used only when it returns true, and None otherwise.
			if(mismatches.Any()) {
				IsModalOverlayEnabled = true;
				var messageBox = new BitnessMismatchMessageBox(checkResults) {
					Owner = Application.Current.MainWindow
				};
				bool? dialogResult = messageBox.ShowDialog();
				if(dialogResult == true) {
					IsModalOverlayEnabled = false;
					return messageBox.Resolution;
				}
				IsModalOverlayEnabled = false;
				return BitnessResolution.None;
			}
			return BitnessResolution.PlayAnyway;
		}

		/// <summary>
		/// Stores the flag and asks PlaySg and PlayGame to requery CanExecute, on the UI context
		/// when there is one. The vanilla and preset commands are not updated here.
		/// </summary>
		private void UpdatePlayButton(bool b) {
			_enablePlayButton = b;
			if(_uiContext != null) {
				_uiContext.Invoke(() => ((RelayCommand<object>)PlaySg).Update());
				_uiContext.Invoke(() => ((RelayCommand<object>)PlayGame).Update());
				return;
			}
			((RelayCommand<object>)PlaySg).Update();
			((RelayCommand<object>)PlayGame).Update();
		}

		/// <summary>
		/// Maps the DLC state to the SG button's visibility and label, with unknown states treated
		/// as unavailable, then passes b on to UpdatePlayButton.
		/// </summary>
		private void UpdatePlaySgButton(DlcState state, bool b) {
			switch(state) {
				case DlcState.AVAILABLE:
					PlaySgVisibility = true;
					PlaySgContent = "Available DLC SG";
					break;
				case DlcState.DOWNLOADING:
					PlaySgVisibility = true;
					PlaySgContent = "Downloading SG";
					break;
				case DlcState.READY:
					PlaySgVisibility = true;
					PlaySgContent = "Play SG";
					break;
				case DlcState.UNAVAILABLE:
				default:
					PlaySgVisibility = false;
					PlaySgContent = "Unavailable";
					break;
			}
			UpdatePlayButton(b);
		}

		/// <summary>
		/// AVAILABLE starts the DLC install and READY launches the game as vanilla through the SG
		/// path. Afterwards the state is queried again to refresh the button, and false goes on to
		/// UpdatePlayButton.
		/// </summary>
		private async void PlaySgExecute(object param) {
			var state = _dlcManager.GetDlcState(SgDlcAppId);
			switch(state) {
				case DlcState.AVAILABLE:
					_dlcManager.InstallDlc(SgDlcAppId);
					break;
				case DlcState.READY:
					var context = new GameParameterProcessorContext {
						ParameterProvider = (ILegacyGameParametersProvider)Parameters,
						ForceVanilla = true
					};
					await PlayDayZCore(context, GameLauncherInvocationSource.PlayButtonSg).ConfigureAwait(false);
					break;
				case DlcState.UNAVAILABLE:
					break;
			}
			UpdatePlaySgButton(_dlcManager.GetDlcState(SgDlcAppId), false);
		}

		/// <summary>
		/// Launches with ForceVanilla, which skips both the mod-readiness and the bitness checks in
		/// PlayDayZCore.
		/// </summary>
		private async void PlayDayZVanillaExecute(object param) {
			var context = new GameParameterProcessorContext {
				ParameterProvider = (ILegacyGameParametersProvider)Parameters,
				ForceVanilla = true
			};
			await PlayDayZCore(context, GameLauncherInvocationSource.PlayButtonVanilla).ConfigureAwait(false);
		}

		private async void PlayDayZCommandExecute(object param) {
			var context = new GameParameterProcessorContext {
				ParameterProvider = (ILegacyGameParametersProvider)Parameters,
				ForceVanilla = false
			};
			await PlayDayZCore(context, GameLauncherInvocationSource.PlayButton).ConfigureAwait(false);
		}

		/// <summary>
		/// A null preset launches with whatever preset is active. Otherwise the preset is activated
		/// first, so the load list is switched before parameters are built.
		/// </summary>
		private async Task PlayDayZWithPresetExecuteAsync(PresetViewModel presetViewModel) {
			if(presetViewModel != null) {
				PresetsViewModel.ActivatePresetCommand.Execute(presetViewModel);
			}
			var context = new GameParameterProcessorContext {
				ParameterProvider = (ILegacyGameParametersProvider)Parameters,
				ForceVanilla = false
			};
			await PlayDayZCore(context, GameLauncherInvocationSource.PlayButtonPreset).ConfigureAwait(false);
		}

		private bool UseBattlEye {
			get {
				return _appSettings.ApplicationSettings.UseBattleEye;
			}
		}
		#endregion

		/// <summary>
		/// Subscribed in Init. A change to the AdvancedMode setting rebuilds the navigation list.
		/// </summary>
		private void SettingChanged(object sender, PropertyChangedEventArgs e) {
			if(e.PropertyName.Equals("AdvancedMode")) {
				SetupNavigationByLauncherMode();
			}
		}

		/// <summary>
		/// Finds the game, shows the message for any locator error and fills GameFolder,
		/// GameVersion and the parameter view model. Any exception is logged and rethrown to the
		/// caller.
		/// </summary>
		public void Init() {
			try {
				var gameLocationResult = _gameLocator.GetGameExecutablePath();
				ResolveGamePath(gameLocationResult.RunError);

				GameFolder = gameLocationResult.GameFolder;

				Logger.InfoFormat("DayZ game locator result: {0}", gameLocationResult);
				// When the locator gives no folder, the current working directory is used whatever
				// its name. If reading it throws, the error is logged and GameFolder stays empty.
				if(string.IsNullOrWhiteSpace(GameFolder)) {
					try {
						Logger.InfoFormat(Directory.GetCurrentDirectory());
						if(string.Equals(Path.GetFileName(Directory.GetCurrentDirectory()), "DayZ", StringComparison.InvariantCultureIgnoreCase)) {
							GameFolder = Directory.GetCurrentDirectory();
							Logger.InfoFormat("DayZ path not found. Fallback to current dir: {0}", GameFolder);
						} else {
							GameFolder = Directory.GetCurrentDirectory();
							Logger.InfoFormat("DayZ path not found. Fallback to current dir: {0}", GameFolder);
						}
					} catch (Exception ex) {
						Logger.InfoFormat("DayZ path not found. Fallback error.");
						Logger.Warn(ex);
					}
				}

				Logger.InfoFormat("DayZ path: {0}", gameLocationResult.GameFolder);

				// Needs GameFolder, because the version is read from the executable inside it.
				GameVersion = GetGameVersion();

				Parameters.Initialize(GameFolder, Profiles);

				Properties.Settings.Default.PropertyChanged += SettingChanged;
			} catch(Exception ex) {
				Logger.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// The first step starts a 30-second watchdog that calls Environment.FailFast, so a hang in
		/// any later step cannot keep the process alive. The cache, news, parameters, UGC and
		/// server saves are each wrapped separately, so one failure does not skip the rest.
		/// </summary>
		public void Shutdown() {
			Logger.Info("Shutdown initiliazed.");
			Task.Run(async () => {
				await Task.Delay(TimeSpan.FromSeconds(30d)).ConfigureAwait(false);
				Environment.FailFast("Shutdown fail-safe: Launcher forcefully terminated itself to prevent being stuck.");
			});

			if(_pboRegistry != null) {
				try {
					// The PBO and bisign caches use the same file names that InitializePboRegistry
					// and InitializeBisignRegistry read at startup.
					string pboRegPath = Path.Combine(_knownPathsService.AppDataFolderPath, "pboCache.json");
					AtomicFileSave(pboRegPath, _pboRegistry.Save);
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			if(_bisignRegistry != null) {
				try {
					string bisignPath = Path.Combine(_knownPathsService.AppDataFolderPath, "bisignCache.json");
					AtomicFileSave(bisignPath, _bisignRegistry.Save);
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			if(NewsViewModel != null) {
				try {
					NewsViewModel.SaveCache();
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			if(Parameters != null) {
				try {
					Parameters.Shutdown();
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			if(SteamUgcManager != null) {
				try {
					// Written to the path PreloadSteamUgcManager reads, so the UGC state survives
					// a restart.
					var data = SteamUgcManager.SaveData();
					File.WriteAllText(GetUgcConfigPath(), data);
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}
			if(ServersViewModel != null) {
				try {
					ServersViewModel.Save();
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}
			if(ExtensionManager != null) {
				ExtensionManager.Shutdown();
			}

			if(ServersViewModel != null) {
				ServersViewModel.Shutdown();
			}

			if(_comServer != null) {
				_comServer.Dispose();
			}

			if(_appLocator != null && _appLocator.Current != null) {
				_appLocator.Current.DisableSingleInstance();
			}

			if(_steamFacade != null) {
				_steamFacade.Shutdown(_knownPathsService.AppDataFolderPath);
			}

			Logger.Info("Shutdown finished.");
		}

		/// <summary>
		/// Runs initAction on the calling thread. Exceptions are logged and swallowed, so a failed
		/// module does not stop later ones; only IsSuccessful in the returned result shows the
		/// failure.
		/// </summary>
		private ModuleInitializationResult Initialize(string moduleName, Action initAction) {
			var result = new ModuleInitializationResult(moduleName, false);
			Logger.Info("Initializing module " + moduleName);
			try {
				initAction();
				result.IsSuccessful = true;
			} catch(Exception ex) {
				Logger.Error(ex);
			}
			Logger.Info("Initialized " + moduleName);
			return result;
		}

		/// <summary>
		/// Same contract as Initialize, but the action runs on a pool thread.
		/// </summary>
		private async Task<ModuleInitializationResult> InitializeAsync(string moduleName, Action initAction) {
			var result = new ModuleInitializationResult(moduleName, true);
			Logger.Info("Initializing module " + moduleName);
			try {
				await Task.Run(initAction);
				result.IsSuccessful = true;
			} catch(Exception ex) {
				Logger.Error(ex);
			}
			Logger.Info("Initialized " + moduleName);
			return result;
		}

		/// <summary>
		/// initTask is already running when it is passed in; this overload only awaits it, logs any
		/// failure and reports the outcome.
		/// </summary>
		private async Task<ModuleInitializationResult> InitializeAsync(string moduleName, Task initTask) {
			var result = new ModuleInitializationResult(moduleName, true);
			Logger.Info("Initializing module " + moduleName);
			try {
				await initTask;
				result.IsSuccessful = true;
			} catch(Exception ex) {
				Logger.Error(ex);
			}
			Logger.Info("Initialized " + moduleName);
			return result;
		}

		/// <summary>
		/// Runs the startup sequence once the view has loaded. News and the executor start
		/// concurrently, profiles load synchronously, and the extension-management block runs step
		/// by step. Options and the server browser follow, and everything is awaited before
		/// ViewModelReady is raised. Errors in the extension block are logged; the finally block
		/// enables the play and SG buttons even if initialization throws.
		/// </summary>
		public async Task ViewLoadedAsync() {
			Logger.Info("View loaded, commencing initialization tasks...");
			// Execute.Context must point at the UI context before any child view model that uses
			// Execute is created below.
			Execute.Context = _uiContext;

			UpdatePlayButton(false);

			try {
				List<Task> initTasks = new List<Task>();

				initTasks.Add(InitializeAsync("News", NewsViewModel.InitializeAsync()));
				initTasks.Add(InitializeAsync("Game executor and monitor", Task.Run(() => {
					InitializeExecutorAndMonitor();
				})));
				
				Initialize("Game profiles", InitializeUserGameProfiles);

				SteamExtensionStorageSettings sesSettings = null;
				try {
					Logger.Info("Constructing extension management...");
					_fileSystem = new FileSystemUtils2(new FileService(), new DirectoryService(), new PathService());

					// The facade, DLC manager, registries, storages and progress bars are created
					// before anything loads data, because later steps receive them as constructor
					// arguments.
					_steamFacade = new LauncherSteamFacade(new SteamAPIWrap(), _mediator, _uiContext);
					_dlcManager = new SteamDlcManager(_steamFacade, _uiContext);
					_dlcManager.DlcDownloaded += OnDlcDownloaded;

					try {
						// Banners are built on the UI thread, and failures are only logged. The
						// change notification is raised in every case, so the view picks up
						// whatever was built, possibly null.
						_uiContext.Invoke(delegate {
							try {
								_bannersViewModel = new BannersViewModel(_steamFacade, _knownPathsService);
								_bannersViewModel.PreInitialize();
							} catch(Exception ex) {
								Logger.Warn(ex);
							}
							NotifyPropertyChanged("BannersViewModel");
						});
					} catch(Exception ex) {
						Logger.Warn(ex);
					}

					_pboRegistry = new PboRegistry();
					_bisignRegistry = new BisignRegistry();

					SteamDownloadManager = new SteamDownloadManager(_steamFacade, _uiContext, _fileSystem, _mediator);
					LocalExtensionStorage = new LocalExtensionStorage(GameFolder, GameFolder,
						new ModPropertyUpdater(),
						_pboRegistry, _bisignRegistry);

					SteamUgcManager = new SteamUgcDownloadManager(_steamFacade, _uiContext, _fileSystem, _mediator);

					var provider = new SteamExtensionStorageSettingsSource(_knownPathsService);
					sesSettings = new SteamExtensionStorageSettings {
						GameRootFolder = GameFolder, ModFolder = GameFolder,
						ImageCacheFolder = Path.Combine(_knownPathsService.AppDataFolderPath, _launcherHardConfig.ImageCachePath)
					};
					_dependencyManager = new DependencyManager();
					_loadManager = new LoadedExtensionManager(_dependencyManager);
					var ses = _ses = new SteamExtensionStorage(_steamFacade, SteamDownloadManager, SteamUgcManager,
						FileSystemServiceContainer.FromDefault(),
						sesSettings, _mediator,
						_pboRegistry, _bisignRegistry,
						_loadManager);

					ses.SteamLegacyItemsUpgradeFailed += SesOnSteamLegacyItemsUpgradeFailed;
					// Both handlers refresh the local storage's exclusion list with the full paths
					// of every Steam extension, so mods already tracked by Steam are not listed as
					// local mods too.
					ses.ExtensionListChanged += delegate {
						LocalExtensionStorage.UpdateExcludedFiles(
							ses.Extensions
								.Where(t => t.FileSystemObject != null).Select(t => t.FileSystemObject.FullName).ToArray());
					};
					ses.ModInstalled += delegate {
						LocalExtensionStorage.UpdateExcludedFiles(ses.Extensions
							.Where(t => t.FileSystemObject != null)
							.Select(t => t.FileSystemObject.FullName)
							.ToArray());
					};

					MainProgressBarViewModel = new MainProgressBarViewModel(this, ses, SteamUgcManager.CurrentStatus);
					BattlEyeProgressBarViewModel = new BattlEyeProgressBarViewModel(_uiContext);
					UniversalProgressBarViewModel = new UniversalProgressBarViewModel(MainProgressBarViewModel, BattlEyeProgressBarViewModel);
					MainProgressBarViewModel.InvokeUpdate();
					// Saves the storage settings built above through the settings source.
					provider.Update(sesSettings);

					Logger.Info("Initializing extension management.");
					// The three loads run concurrently and must all finish before
					// InitializeExtensionManagerAsync, which receives the registries and relies on
					// the preloaded UGC data.
					var pboInitTask = InitializeAsync("PBO registry", InitializePboRegistry);
					var bisignInitTask = InitializeAsync("BISIGN registry", InitializeBisignRegistry);
					var ugcInitTask = InitializeAsync("UGC manager",
						PreloadSteamUgcManager); //Loads just UGC config file into memory, so we will save data later

					await Task.WhenAll(pboInitTask, bisignInitTask, ugcInitTask);

					// A failure here marks extension management as uninitialized, which makes
					// PlayDayZCore build parameters with CanProcessMods false. Steam is still
					// initialized afterwards.
					try {
						await InitializeExtensionManagerAsync(ses, sesSettings);

						IsExtensionManagementInitialized = true;
					} catch(Exception ex) {
						Logger.Fatal(ex);
						IsExtensionManagementInitialized = false;
					}

					Logger.Info("- Initializing connection to Steam client...");
					// InitSteam runs on a pool thread, so its Steam-initialized callback can also
					// arrive off the UI thread.
					await Task.Run(() => {
						InitSteam();
					});

					MainProgressBarViewModel.AttachExtensionManager();
					BattlEyeProgressBarViewModel.SetExecutor(GameExecutor);

					try {
						// Fills the extension half of the summary. The Steam half is set in
						// SteamFacadeOnSteamInitialized, and EnqueueStatsSummary stops unless
						// AllIsSet is true or force is passed.
						lock(_statsSummary) {
							_statsSummary.TotalLocalMods = _localExtensionStorage.Extensions.Count();
							_statsSummary.TotalWorkshopMods = ses.Extensions.Count();
							_statsSummary.TotalPresets = this.PresetsViewModel.PresetsSorted.Count();
							_statsSummary.WatchedLocalPathsCount = _localExtensionStorage.Directories.Count;
							_statsSummary.EmDataSet = true;
						}
						EnqueueStatsSummary();
					} catch(Exception ex) {
						Logger.Warn(ex);
					}
				} catch(Exception ex) {
					Logger.Fatal(ex);
					IsExtensionManagementInitialized = false;
				} finally {
					Logger.Info("Extension management initialized.");
				}
	
				// Runs after the extension block even when that block failed. sesSettings can then
				// still be null.
				Initialize("Options", () => {
					InitializeOptions(sesSettings);
				});

				// Runs after Options and is awaited with the news and executor tasks.
				// ViewModelReady waits for all of them.
				initTasks.Add(InitializeAsync("Server browser", InitServerBrowserAsync()));

				await Task.WhenAll(initTasks);
				Logger.Info("All initialization tasks completed.");

				ViewModelReady.Raise(this, EventArgs.Empty);
			} finally {
				UpdatePlayButton(true);
				UpdateSgButton(true);
			}
		}

		/// <summary>
		/// Creates the options page, which the MainViewMode setter refuses to show until it exists,
		/// then loads the list of available languages.
		/// </summary>
		private void InitializeOptions(SteamExtensionStorageSettings sesSettings) {
			OptionsViewModel = new OptionsViewModel(LocalExtensionStorage, _ses, _knownPathsService, 
				_gameLocator, sesSettings);
			LoadAvailableLocalization();
		}

		/// <summary>
		/// A missing cache file leaves the registry empty. The file is opened with
		/// FileShare.ReadWrite, so other handles on it do not block the load.
		/// </summary>
		private void InitializeBisignRegistry() {
			string bisignPath = Path.Combine(_knownPathsService.AppDataFolderPath, "bisignCache.json");
			if(File.Exists(bisignPath)) {
				using(
					var s = new FileStream(bisignPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					_bisignRegistry.Load(s);
			}
		}

		private void InitializePboRegistry() {
			string pboPath = Path.Combine(_knownPathsService.AppDataFolderPath, "pboCache.json");
			if(File.Exists(pboPath)) {
				using(
					var s = new FileStream(pboPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					_pboRegistry.Load(s);
			}
		}

		/// <summary>
		/// Subscribes to list changes before the first load, so a change made during the initial
		/// load still triggers a refresh. Both updates run on the UI thread.
		/// </summary>
		private void InitializeUserGameProfiles() {
			_profileLoader.Initialize();
			_profileLoader.ProfileListChanged += delegate {
				_uiContext.Invoke(UpdateProfilesList);
			};
			_uiContext.Invoke(UpdateProfilesList);
		}

		/// <summary>
		/// Runs on a pool thread from ViewLoadedAsync. Handlers are attached before
		/// GameExecutor.Init, so events raised during Init are not missed. The final Invoke syncs
		/// IsGameRunning with an instance that may already be running.
		/// </summary>
		private void InitializeExecutorAndMonitor() {
			GameExecutor.IsGameRunningChanged += delegate (object sender, GameStateChangedArgs args) {
				// Set from the executor's thread. The IsGameRunning setter also changes the Steam
				// update speed.
				IsGameRunning = args.State;

				_uiContext.Invoke(delegate {
					// When GameProcessExited has just flagged an unusual exit, the close or
					// unminimize step is skipped for this change. The flag is cleared afterwards.
					if(_unusualProcessExitDetected) {
						return;
					}

					if(IsGameRunning) {
						return;
					}
					
					// Only the transition to not running is acted on. CloseAfter closes the
					// launcher and Minimize brings it back; the other modes do nothing here.
					if(_appSettings.ApplicationSettings.LauncherShutdownMode == LauncherShutdownMode.CloseAfter) {
						RequestClose.Raise(this, EventArgs.Empty);
					} else if(_appSettings.ApplicationSettings.LauncherShutdownMode == LauncherShutdownMode.Minimize) {
						RequestUnminimize.Raise(this, EventArgs.Empty);
					}
				});
				_unusualProcessExitDetected = false;
			};

			GameExecutor.BattlEyeProcessChanged += GameExecutorOnBattlEyeProcessChanged;
			GameExecutor.BattlEyeStatusChanged += GameExecutorBattlEyeStatusChanged;

			GameExecutor.GameProcessExited += GameProcessExited;
			
			GameExecutor.Init();

			_uiContext.Invoke(() => IsGameRunning = GameExecutor.IsGameRunning);
		}

		/// <summary>
		/// True for News and Addons only; every other page counts as not basic.
		/// </summary>
		private bool IsNavigationItemBasic(NavigationItem item) {
			var mvm = item.MainViewMode;
			return mvm == MainViewMode.News
				|| mvm == MainViewMode.Addons;
		}

		/// <summary>
		/// Rebuilds NavigationItems from AllNavigationItems, reusing the existing collection when
		/// there is one, and then marks the current page as active. SetupNavigation must have
		/// filled AllNavigationItems first.
		/// </summary>
		private void SetupNavigationByLauncherMode() {
			if(NavigationItems == null) {
				NavigationItems = new ObservableCollection<NavigationItem>();
			} else {
				NavigationItems.Clear();
			}

			NavigationItems.AddRange(AllNavigationItems);
			NotifyPropertyChanged("NavigationItems");
			UpdateNavigatioItems(MainViewMode);
		}

		public ObservableCollection<NavigationItem> NavigationItems { get; private set; }
		public ObservableCollection<NavigationItem> AllNavigationItems { get; private set; }

		/// <summary>
		/// Defines the five navigation entries in display order. Any property change on the news
		/// view model refreshes the News badge with the unread post count, on the UI thread.
		/// </summary>
		public void SetupNavigation() {
			var news = new NavigationItem {
				DisplayName = Strings.MainMenu_News,
				MainViewMode = MainViewMode.News
			};
			var parameters = new NavigationItem {
				DisplayName = Strings.MainMenu_Parameters,
				MainViewMode = MainViewMode.Parameters
			};
			var addons = new NavigationItem {
				DisplayName = Strings.MainMenu_Mods,
				MainViewMode = MainViewMode.Addons
			};
			var battleye = new NavigationItem {
				DisplayName = Strings.MainMenu_BattlEye,
				MainViewMode = MainViewMode.BattlEyeStatus
			};
			var servers = new NavigationItem {
				DisplayName = Strings.MainMenu_Servers,
				MainViewMode = MainViewMode.Servers
			};

			AllNavigationItems = new ObservableCollection<NavigationItem> {
				news,
				parameters,
				addons,
				battleye,
				servers,
			};

			var newsNpc = NewsViewModel as INotifyPropertyChanged;
			if(newsNpc != null) {
				newsNpc.PropertyChanged += delegate(object sender, PropertyChangedEventArgs args) {
					_uiContext.Invoke(() => news.BadgeValue = NewsViewModel.UnreadNewsPostsCount);
				};
			}

			SetupNavigationByLauncherMode();
		}

		/// <summary>
		/// Marks only items whose MainViewMode equals currentValue, so pages without an entry, such
		/// as Options, leave every item inactive.
		/// </summary>
		private void UpdateNavigatioItems(MainViewMode currentValue) {
			if(NavigationItems != null) {
				foreach (var navItem in NavigationItems) {
					navItem.IsActive = navItem.MainViewMode == currentValue;
				}
			}
		}

		private bool _addonSubscriptionAvailable = true;
		/// <summary>
		/// Set to true after UnsubscribeAll and to false when the dev-mode batch subscriber reports
		/// no more items.
		/// </summary>
		public bool AddonSubscriptionAvailable {
			get {
				return _addonSubscriptionAvailable;
			}
			set {
				SetValue(ref _addonSubscriptionAvailable, value, "AddonSubscriptionAvailable");
			}
		}

		private bool _batshSubscriberReady = true;
		/// <summary>
		/// Mirrors the batch subscriber's busy flag, inverted, when dev mode is on.
		/// </summary>
		public bool BatshSubscriberReady {
			get {
				return _batshSubscriberReady;
			}
			set {
				SetValue(ref _batshSubscriberReady, value, "BatshSubscriberReady");
			}
		}

		private bool _isAppActive;
		public bool IsAppActive {
			get {
				return _isAppActive;
			}

			// The Steam update speed is recomputed only when the active state actually changes.
			set {
				var changed = SetValue(ref _isAppActive, value, "IsAppActive");
				if(changed) {
					UpdateSpeed();
				}
			}
		}

		private void UpdateSpeed() {
			UpdateSpeed(_isAppActive, MainViewMode, IsGameRunning);
		}

		/// <summary>
		/// Normal speed applies while the launcher is active, or while the Servers page is shown
		/// and the game is not running. Otherwise speed is Slow. For example, inactive on Servers
		/// with the game running gives Slow, and without the game gives Normal. This does nothing
		/// before the facade exists.
		/// </summary>
		private void UpdateSpeed(bool isAppActive, MainViewMode currentViewMode, bool isGameRunning) {
			if(_steamFacade != null) {
				_steamFacade.SetSpeed((isAppActive || (currentViewMode == MainViewMode.Servers && !isGameRunning)) ? SteamFacadeUpdateSpeed.Normal : SteamFacadeUpdateSpeed.Slow);
			}
		}

		/// <summary>
		/// Maps the stored default-page setting: 1 gives Parameters, 2 Addons, 8 Servers, 9
		/// Dashboard, and 0 or any other value, such as 5, gives News.
		/// </summary>
		private MainViewMode TranslateIndexToMainViewMode(int defaultPageIndex) {
			switch(defaultPageIndex) {
			case 1:
				return MainViewMode.Parameters;
			case 2:
				return MainViewMode.Addons;
			case 8:
				return MainViewMode.Servers;
			case 9:
				return MainViewMode.Dashboard;
			case 0:
			default:
				return MainViewMode.News;
			}
		}

		private int _activeThemeIndex;
		public int ActiveThemeIndex {
			get {
				return _activeThemeIndex;
			}
			// Every assignment reloads the background, even when the value is unchanged.
			set {
				SetValue(ref _activeThemeIndex, value, "ActiveThemeIndex");
				GetThemeByIndex(value);
			}
		}

		/// <summary>
		/// Picks bg_0 or bg_1 at random, since Next(0, 2) returns 0 or 1. The first {0} in the
		/// template is left in place for Init to fill with this assembly's name. The same brush and
		/// name are applied whatever p is.
		/// </summary>
		private void GetThemeByIndex(int p) {
			var rand = new Random();
			int a = rand.Next(0, 2);

			string uriTempl = @"pack://application:,,,/{0}" + string.Format(@";component/Themes/DefaultStyle/Images/bg_{0}.jpg", a);

			ActiveTheme.BackgroundImage = Init(uriTempl);
			ActiveTheme.BackgroundBrush = Brushes.DarkRed;
			ActiveTheme.ThemeEnglishName = "Black";
		}

		/// <summary>
		/// OnLoad reads the image fully during EndInit. The returned image does not need the pack
		/// resource stream kept open.
		/// </summary>
		private static ImageSource Init(string imageUri) {
			var image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
			image.UriSource = new Uri(string.Format(imageUri, Assembly.GetExecutingAssembly().GetName().Name), UriKind.Absolute);
			image.EndInit();
			return image;
		}

		VisualThemeViewModel _activeTheme;
		public VisualThemeViewModel ActiveTheme {
			get {
				return _activeTheme;
			}
			private set {
				SetValue(ref _activeTheme, value, "ActiveTheme");
			}
		}

		private bool _isModalOverlayEnabled;
		/// <summary>
		/// Shown while ShowDialog or the bitness dialog is open, so the view can cover the main
		/// window.
		/// </summary>
		public bool IsModalOverlayEnabled {
			get {
				return _isModalOverlayEnabled;
			}
			private set {
				SetValue(ref _isModalOverlayEnabled, value, "IsModalOverlayEnabled");
			}
		}

		public bool IsAnalyticsResetNotificationBarEnabled {
			get {
				return _isAnalyticsResetNotificationBarEnabled;
			}
			private set {
				SetValue(ref _isAnalyticsResetNotificationBarEnabled, value, "IsAnalyticsResetNotificationBarEnabled");
			}
		}

		public bool IsSafeModeEnabled {
			get {
				return _isSafeModeEnabled;
			}
			private set {
				SetValue(ref _isSafeModeEnabled, value, "IsSafeModeEnabled");
			}
		}

		public bool IsWpfHardwareAccelerationDisabled {
			get {
				return _isWpfHardwareAccelerationDisabled;
			}
			private set {
				SetValue(ref _isWpfHardwareAccelerationDisabled, value, "IsWpfHardwareAccelerationDisabled");
			}
		}

		public string GameVersion {
			get {
				return _gameVersion;
			}
			private set {
				SetValue(ref _gameVersion, value, "GameVersion");
			}
		}

		public string SteamBranchName {
			get {
				return _steamBranchName;
			}
			private set {
				SetValue(ref _steamBranchName, value, "SteamBranchName");
			}
		}

		public ParametersTabs ParametersActiveTab {
			get {
				return _parametersActiveTab;
			}
			private set {
				SetValue(ref _parametersActiveTab, value, "ParametersActiveTab");
			}
		}

		public OptionsTabs OptionsActiveTab {
			get {
				return _optionsActiveTab;
			}
			private set {
				SetValue(ref _optionsActiveTab, value, "OptionsActiveTab");
			}
		}

		public bool IsExtensionManagementInitialized {
			get {
				return _isExtensionManagementInitialized;
			}
			private set {
				SetValue(ref _isExtensionManagementInitialized, value, "IsExtensionManagementInitialized");
			}
		}

		public ILocalExtensionStorage LocalExtensionStorage {
			get {
				return _localExtensionStorage;
			}
			private set {
				SetValue(ref _localExtensionStorage, value, "LocalExtensionStorage");
			}
		}

		public ISteamDownloadManager SteamDownloadManager {
			get {
				return _steamDownloadManager;
			}
			private set {
				SetValue(ref _steamDownloadManager, value, "SteamDownloadManager");
			}
		}

		/// <summary>
		/// Virtual, so a subclass can supply its own manager. Shutdown and the server browser read
		/// it through this property.
		/// </summary>
		public virtual SteamUgcDownloadManager SteamUgcManager {
			get {
				return _steamUgcManager;
			}
			private set {
				SetValue(ref _steamUgcManager, value, "SteamUgcManager");
			}
		}

		public IExtensionManager ExtensionManager {
			get {
				return _extensionManager;
			}
			private set {
				SetValue(ref _extensionManager, value, "ExtensionManager");
			}
		}

		public ExtensionManagementViewModel ExtensionManagementViewModel {
			get {
				return _extensionManagementViewModel;
			}
			private set {
				SetValue(ref _extensionManagementViewModel, value, "ExtensionManagementViewModel");
			}
		}

		private IPresetsViewModel _presetsViewModel;
		public IPresetsViewModel PresetsViewModel {
			get {
				return _presetsViewModel;
			}
			private set {
				SetValue(ref _presetsViewModel, value, "PresetsViewModel");
			}
		}

		public IGameExecutor GameExecutor {
			get {
				return _gameExecutor;
			}
			private set {
				SetValue(ref _gameExecutor, value, "GameExecutor");
			}
		}

		public ObservableCollection<string> Profiles { get; private set; }

		public ObservableCollection<LanguageViewModel> Languages { get; private set; }
		#region SgButton stuffies
		private string _playSgContent;
		public string PlaySgContent {
			get {
				return _playSgContent;
			}
			private set {
				SetValue(ref _playSgContent, value, "PlaySgContent");
			}
		}

		private bool _playSgVisibility;
		public bool PlaySgVisibility {
			get {
				return _playSgVisibility;
			}
			private set {
				SetValue(ref _playSgVisibility, value, "PlaySgVisibility");
			}
		}

		/// <summary>
		/// Declared timer field; nothing in this class assigns or reads it.
		/// </summary>
		private Timer _sgButtonTimer;
		#endregion

		private bool _isGameRunning;
		public bool IsGameRunning
		{
			get {
				return _isGameRunning;
			}

			// The Steam update speed is recomputed on every assignment, not only on a change,
			// because it depends on this value.
			set {
				SetValue(ref _isGameRunning, value, "IsGameRunning");
				UpdateSpeed();
			}
		}

		private bool _isSteamRunning;
		public bool IsSteamRunning {
			get {
				return _isSteamRunning;
			}
			private set {
				SetValue(ref _isSteamRunning, value, "IsSteamRunning");
			}
		}

		private bool _isSteamOnline;
		public bool IsSteamOnline {
			get {
				return _isSteamOnline;
			}
			private set {
				SetValue(ref _isSteamOnline, value, "IsSteamOnline");
			}
		}
		private bool _isSteamInitialized;
		public bool IsSteamInitialized {
			get {
				return _isSteamInitialized;
			}
			private set {
				SetValue(ref _isSteamInitialized, value, "IsSteamInitialized");
			}
		}
		
		[UsedImplicitly(ImplicitUseTargetFlags.Default)]
		public string GameFolder { get; private set; }

		private bool _firstTimeInitInProgress = true;
		public bool FirstTimeInitInProgress {
			get {
				return _firstTimeInitInProgress;
			}
			set {
				this.SetValue(ref _firstTimeInitInProgress, value, "FirstTimeInitInProgress");
			}
		}

		private string _launcherVersion = "";
		[UsedInXaml]
		public string LauncherVersion {
			get {
				return _launcherVersion;
			}
			private set {
				SetValue(ref _launcherVersion, value, "LauncherVersion");
			}
		}

		/// <summary>
		/// Rereads the executable's version on every get instead of returning the cached
		/// GameVersion.
		/// </summary>
		[UsedInXaml]
		public string DayZVersion {
			get {
				return GetGameVersion();
			}
		}

		private bool _isDevModeEnabled;
		public bool IsDevModeEnabled {
			get {
				return _isDevModeEnabled;
			}
			private set {
				SetValue(ref _isDevModeEnabled, value, "IsDevModeEnabled");
			}
		}

		public bool ExtraCmdPresent { get; private set; }

		public MainViewMode DefaultMainViewMode { get; private set; }

		private MainViewMode _mainViewMode = MainViewMode.News;
		/// <summary>
		/// Options pages are ignored until OptionsViewModel exists. OptionsMods and OptionsGeneral
		/// are stored as Options with the matching tab, so the Options view never sees the sub-mode
		/// values. Each accepted set also trims the process working set and recomputes the Steam
		/// update speed.
		/// </summary>
		public MainViewMode MainViewMode {
			get {
				return _mainViewMode;
			}
			set {
				if (OptionsViewModel == null && (value == MainViewMode.Options || value == MainViewMode.OptionsMods)) {
					return;
				}

				switch (value) {
					case MainViewMode.OptionsMods:
						value = MainViewMode.Options;
						OptionsActiveTab = OptionsTabs.Mods;
						break;
					case MainViewMode.OptionsGeneral:
						value = MainViewMode.Options;
						OptionsActiveTab = OptionsTabs.General;
						break;
				}

				UpdateNavigatioItems(value);
				SetValue(ref _mainViewMode, value, "MainViewMode");
				MemoryUtils.MinimizeMemoryWorkingSet();

				switch(MainViewMode) {
				case MainViewMode.Options:
				case MainViewMode.OptionsMods:
					if (OptionsViewModel != null) {
						OptionsViewModel.Displayed();
					}
					break;
				case MainViewMode.None:
					break;
				case MainViewMode.News:
					break;
				case MainViewMode.Parameters:
					break;
				case MainViewMode.Addons:
					break;
				}

				UpdateSpeed();
			}
		}

		#region Logger
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
		#endregion
		private bool _unusualProcessExitDetected;

		private void ComServerOnFocusMessageReceieved(object sender, FocusMessageReceievedEventArgs e) {
			RequestUnminimize.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// A Steam invite arrives through the COM server. The window is restored and the address is
		/// wrapped as a "+connect" argument, so ConnectAsync parses it like a command line.
		/// </summary>
		private async void ComServerOnInviteMessageReceieved(object sender, InviteEventArgs e) {
			RequestUnminimize.Raise(this, EventArgs.Empty);
			await ConnectAsync(new CommandLineContainer("+connect " + e.ConnectAddress), e.Password, ConstructionReason.SteamInvite);
		}
		
		[CanBeNull]
		private Version GetGameVersion2() {
			try {
				var gameExecName = Path.Combine(GameFolder, "DayZ_x64.exe");
				var fileVersionInfo = FileVersionInfo.GetVersionInfo(gameExecName);
				return new Version(
					fileVersionInfo.ProductMajorPart,
					fileVersionInfo.ProductMinorPart,
					fileVersionInfo.ProductBuildPart*1000 + fileVersionInfo.ProductPrivatePart);
			} catch(Exception) {
				return null;
			}
		}

		/// <summary>
		/// Appends the build and private product parts, each padded to three digits, to the
		/// FileVersion string. FileVersion "1.2" with parts 3 and 45 gives "1.2.003045". Any
		/// failure returns "unknown".
		/// </summary>
		private string GetGameVersion() {
			try {
				var gameExecName = Path.Combine(GameFolder, "DayZ_x64.exe");
				var fileVersionInfo = FileVersionInfo.GetVersionInfo(gameExecName);
				return fileVersionInfo.FileVersion + "." +
					   fileVersionInfo.ProductBuildPart.ToString().PadLeft(3, '0') +
					   fileVersionInfo.ProductPrivatePart.ToString().PadLeft(3, '0');
			} catch(Exception) {
				return "unknown";
			}
		}


		#region Play button logic
		/// <summary>
		/// Single gate for every play command. Only UpdatePlayButton writes it.
		/// </summary>
		private bool _enablePlayButton;

		/// <summary>
		/// Ticks once, 1 second after PlayDayZCore's finally block started the timer. The timer is
		/// stopped so it does not fire again.
		/// </summary>
		private void OnPlaySlowDownTimerTick(object sender, EventArgs e) {
			_playButtonSlowdownTimer.Stop();
			UpdatePlayButton(true);
		}

		/// <summary>
		/// Shows the message matching a run or locator error, and nothing for the two success
		/// values. For a missing BattlEye executable, answering Yes reruns the game without
		/// BattlEye and handles that result recursively; unhandled values are only logged.
		/// </summary>
		private void ResolveGamePath(RunError ret) {
			switch(ret) {
				case RunError.Ok:
				case RunError.OkElevated:
					break;
				case RunError.RegistryCorrupted:
					ModernMessageBox.Show(MessageBoxTemplates.RunErrorRegistryCorrupted);
					break;
				case RunError.InstallDirNotFound:
					ModernMessageBox.Show(MessageBoxTemplates.RunErrorRegistryKeyNotFound);
					break;
				case RunError.GameExecutableNotFound:
					ModernMessageBox.Show(MessageBoxTemplates.DayZExeNotFound);
					break;
				case RunError.BEExeNotFound:
					if(ModernMessageBox.Show(MessageBoxTemplates.BEError, Strings.BEExeNotFound) == MessageBoxResult.Yes) {
						RunError runErrorRetry = GameExecutor.ReRunGameWithLastParametersWithoutBattlEye();
						ResolveGamePath(runErrorRetry);
					}
					break;
				case RunError.Cancelled:
					ModernMessageBox.Show(MessageBoxTemplates.AppStartCancelled);
					break;
				case RunError.Failed:
					ModernMessageBox.Show(MessageBoxTemplates.AppStartFailed);
					break;
				default:
					Logger.Info("Not handled: " + ret);
					break;
			}
		}

		/// <summary>
		/// A profile folder change reloads the profile list. A CurrentLanguage change offers a
		/// restart, which is why CheckCurrentLanguage detaches this handler when it sets the
		/// language silently.
		/// </summary>
		private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(e.PropertyName == "ProfilesValue" || e.PropertyName == "Profiles") {
				_profileLoader.CustomProfileFolder = _appSettings.ApplicationSettings.ProfilesValue;
				UpdateProfilesList();
			}

			if(e.PropertyName == "CurrentLanguage") {
				Restart();
			}
		}

		/// <summary>
		/// Reloads the profile names from the current profile folder, and writes the selected name
		/// back only when it is still in the new list.
		/// </summary>
		private void UpdateProfilesList() {
			string currentProfile = _appSettings.ApplicationSettings.NameValue;
			_profileLoader.CustomProfileFolder = _appSettings.ApplicationSettings.ProfilesValue;

			Profiles.SetRange(_profileLoader.LoadAllProfiles());

			if (Profiles.Contains(currentProfile)) {
				_appSettings.ApplicationSettings.NameValue = currentProfile;
			}
		}

		/// <summary>
		/// Attaches the initialized handler before InitSteam, so the callback cannot be missed. The
		/// DLC manager is initialized only after InitSteam returns.
		/// </summary>
		private void InitSteam() {
			Logger.Debug("Initializing Steam");

			_steamFacade.SteamInitialized += SteamFacadeOnSteamInitialized;
			_steamFacade.InitSteam(_knownPathsService.AppDataFolderPath, GetGameVersion2());

			_dlcManager.Init();
		}

		/// <summary>
		/// Can run off the UI thread. Bound properties are set through Invoke, and the
		/// IsSteamOnline check below reads what that Invoke assigned. Language, branch name and
		/// build id are queried only when Steam is online. FirstTimeInitInProgress is cleared
		/// whether or not Steam started.
		/// </summary>
		private void SteamFacadeOnSteamInitialized(object sender, SteamInitializedEventArgs e) {
			Logger.DebugFormat("Steam initialization done: IsInitialized={0}, IsOnline={1}, IsSteamClientRunning={2}",
				e.IsInitialized, e.IsOnline, e.IsSteamClientRunning);

			_uiContext.Invoke(delegate {
				IsSteamInitialized = _steamFacade.IsSteamInitialized;
				IsSteamOnline = _steamFacade.IsOnline;
				IsSteamRunning = _steamFacade.IsSteamClientRunning;
			});

			if(IsSteamOnline) {
				string lang = _steamFacade.GetCurrentGameLanguage();
				_uiContext.InvokeAsync(delegate {
					CheckCurrentLanguage(lang);
				});
				var steamBranchName = GetBranchName();
				_uiContext.Invoke(() => SteamBranchName = steamBranchName);
				Logger.InfoFormat("Current AppBuildId: {0}", _steamFacade.GetCurrentAppBuildId());
			}

			// The batch subscriber events are hooked only in dev mode, which is also the only mode
			// with a SubscribeNext command.
			if(IsDevModeEnabled) {
				_steamFacade.BatchSubscriber.NoMoreItems += (s, arg) => {
					AddonSubscriptionAvailable = false;
				};
				_steamFacade.BatchSubscriber.BusyChanged += (o, args) => {
					BatshSubscriberReady = !args.Parameter;
				};
			}

			InitializeStatistics(e.IsInitialized);

			_mediator.Register<SteamClientStatusChangedMessage>(this, SteamFacadeOnClientStatusChanged);
			_uiContext.Invoke(delegate {
				FirstTimeInitInProgress = false;
			});

			// Fills the Steam half of the summary under the same lock that ViewLoadedAsync uses
			// for the extension half.
			lock(_statsSummary) {
				_statsSummary.SteamInitialized = _steamFacade.IsSteamInitialized;
				_statsSummary.SteamClientIsRunning = _steamFacade.IsSteamClientRunning;
				_statsSummary.SteamIsOnline = _steamFacade.IsOnline;
				_statsSummary.SteamDataSet = true;
			}

			EnqueueStatsSummary();

			_uiContext.Invoke(() => {
				try {
					_bannersViewModel.Initialize();
				} catch(Exception ex) {
					Logger.Warn(ex);
				}
			});
		}

		[Conditional("FEATURE_STATISTICS")]
		private void EnqueueStatsSummary(bool force = false) {
			if(_statsSummary.Processed || !_statsSummary.AllIsSet && !force) {
				return;
			}
		}

		[Conditional("FEATURE_STATISTICS")]
		private void InitializeStatistics(bool isSteamInitialized) {
		}

		/// <summary>
		/// The first line of branch_override.txt in the game folder takes precedence. A missing,
		/// empty or unreadable file falls back to the branch reported by the Steam facade.
		/// </summary>
		private string GetBranchName() {
			string branchName = null;
			try {
				string branchFile = Path.Combine(GameFolder, "branch_override.txt");
				if(File.Exists(branchFile)) {
					branchName = File.ReadLines(branchFile).FirstOrDefault();
				}
			} catch(Exception ex) {
				Logger.Error(ex);
			}
			return branchName ?? _steamFacade.GetCurrentBranchName();
		}

		/// <summary>
		/// Delivered through the mediator. The online and running flags are updated, and the
		/// add-workshop-mod command plus all WPF commands requery on the UI thread. It reads
		/// ExtensionManagementViewModel without a null check.
		/// </summary>
		private void SteamFacadeOnClientStatusChanged(SteamClientStatusChangedMessage m) {
			var args = m.Args;
			if(_uiContext != null) {
				IsSteamOnline = args.IsClientOnline;
				IsSteamRunning = args.IsClientRunning;

				var commandsToUpdate = new ICommand[] { 
					ExtensionManagementViewModel.AddSteamWorkshopMod 
				};

				_uiContext.Invoke(() => {
					commandsToUpdate.OfType<IUpdateableCommand>().Apply(cmd => cmd.Update());
					CommandManager.InvalidateRequerySuggested();
				});
			}
		}

		/// <summary>
		/// Ignores Steam languages the launcher has no folder for. On first run, when the UI
		/// culture name starts with the Steam language, such as "english (united states)" with
		/// "english", the language is stored silently with the change handler detached, so no
		/// restart prompt appears. Otherwise, whenever the stored value differs, both settings are
		/// updated and the restart prompt follows.
		/// </summary>
		private void CheckCurrentLanguage(string currentSteamLang) {
			if(currentSteamLang == null) {
				throw new ArgumentNullException("currentSteamLang");
			}
			Logger.DebugFormat("[CurrentSteamLang]={0}", currentSteamLang);
			if(!IsLanguageAvailable(currentSteamLang)) {
				return;
			}

			if(string.IsNullOrEmpty(_appSettings.ApplicationSettings.CurrentSteamLanguage)) {
				var threadLang = Thread.CurrentThread.CurrentUICulture.DisplayName.ToLowerInvariant();

				Logger.DebugFormat("settings.CurrentSteamLanguage is empty. [ThreadLang]={0}", threadLang);

				if(threadLang.StartsWith(currentSteamLang.ToLowerInvariant())) {
					Logger.Debug("ThreadLang matches current Steam lang");
					_appSettings.ApplicationSettings.PropertyChanged -= Settings_PropertyChanged;

					_appSettings.ApplicationSettings.CurrentSteamLanguage = currentSteamLang;
					_appSettings.ApplicationSettings.CurrentLanguage = currentSteamLang.UppercaseFirst();

					_appSettings.ApplicationSettings.PropertyChanged += Settings_PropertyChanged;
					return;
				}
				Logger.Debug("ThreadLang is different to current Steam lang. Restart will be required");
			}
			
			if(_appSettings.ApplicationSettings.CurrentSteamLanguage != currentSteamLang) {
				_appSettings.ApplicationSettings.CurrentSteamLanguage = currentSteamLang;
				_appSettings.ApplicationSettings.CurrentLanguage = currentSteamLang.UppercaseFirst();
			}
		}

		/// <summary>
		/// Matches the Steam language name against each LanguageViewModel's LegacyName, ignoring
		/// case.
		/// </summary>
		private bool IsLanguageAvailable(string lang) {
			if(lang == null) {
				throw new ArgumentNullException("lang");
			}
			return Languages.Any(t => String.Equals(t.LegacyName, lang, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Looks for folders named like "en-US" at any depth under ProgramDataDirectory. Names that
		/// CreateSpecificCulture rejects are skipped silently, and items the collection already
		/// contains, by LanguageViewModel equality, are not added again.
		/// </summary>
		private void LoadAvailableLocalization() {
			var dirs = Directory.GetDirectories(_knownPathsService.ProgramDataDirectory, "*-*", SearchOption.AllDirectories);
			foreach(var dir in dirs) {
				try {
					var item = new LanguageViewModel(System.Globalization.CultureInfo.CreateSpecificCulture(new DirectoryInfo(dir).Name));
					if(!Languages.Contains(item)) {
						Languages.Add(item);
					}
				} catch {}
			}
		}

		/// <summary>
		/// Runs only after the user confirms. DisableSingleInstance is called before
		/// RestartWithOriginalCommandLine.
		/// </summary>
		private void Restart() {
			if(ModernMessageBox.Show(MessageBoxTemplates.RestartNow) == MessageBoxResult.Yes) {
				if(Application.Current is IApp) {
					((IApp)Application.Current).DisableSingleInstance();
				}
				Application.Current.RestartWithOriginalCommandLine();
			}
		}
		#endregion

		#region Saving Utilities
		/// <summary>
		/// Writes through saveAction into "&lt;path&gt;.temp", moves any existing target to
		/// "&lt;path&gt;.old", moves the temp file into place and then deletes the .old copy. A
		/// leftover .old from an earlier run is removed first, because File.Move throws when the
		/// destination exists.
		/// </summary>
		private void AtomicFileSave(string targetPath, Action<FileStream> saveAction) {
			string tempFile = targetPath + ".temp";
			string oldFile = targetPath + ".old";

			using(var tempFs = new FileStream(tempFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite)) {
				saveAction(tempFs);
			}

			if(File.Exists(oldFile)) {
				File.Delete(oldFile);
			}

			if(File.Exists(targetPath)) {
				File.Move(targetPath, oldFile);
			}

			File.Move(tempFile, targetPath);

			if(File.Exists(oldFile)) {
				File.Delete(oldFile);
			}
		}
		#endregion

		#region Server browser
		/// <summary>
		/// The server view model is built on the UI thread. A connect parameter is acted on only
		/// when skipserverbrowser is absent. When Steam is offline the user is told and the method
		/// returns, which also skips ServersViewModel.InitializeAsync.
		/// </summary>
		private async Task InitServerBrowserAsync() {
			_uiContext.Invoke(() => {
				ServersViewModel = new ServersViewModel(this.GameExecutor, this,
					this._steamFacade, this._uiContext, GetGameVersion2(), ExtensionManager,
					this, this, this._mediator, _knownPathsService, this.SteamUgcManager, _loadManager, _parameters);
			});

			var commandLine = new CommandLineContainer(Environment.CommandLine);
			if(!commandLine.HasParameter("skipserverbrowser") && commandLine.HasParameter("connect")) {
				if(!_steamFacade.GetSteamIsOnline()) {
					_uiContext.Invoke(() => {
						ModernMessageBox.Show(
							"Your Steam client is not running or is offline. We're unable to connect you to the server.",
							"");
					});
					return;
				}

				await ConnectAsync(commandLine, null, ConstructionReason.ConnectParameter);
			}

			await ServersViewModel.InitializeAsync();
		}

		/// <summary>
		/// Joins the server of "+connect address[:port]" (or -connect and -port) with the password, asking Steam on both of its
		/// possible query ports: for the -connect start and for a Steam invite.
		/// </summary>
		private async Task ConnectAsync(CommandLineContainer commandLine, string password, ConstructionReason reason) {
				// Any failure, including a bad address or port, is logged as a warning and the
				// connect is dropped.
				try {
					string connectParam = null;
					// Looks for a "+connect" parameter followed by a value. When it appears more
					// than once, the last one wins.
					for(int i = 0; i < commandLine.Parameters.Count; i++) {
						if(commandLine.Parameters[i].Prefix == "+" &&
							String.Equals(commandLine.Parameters[i].Name, "connect",
								StringComparison.InvariantCultureIgnoreCase) &&
							commandLine.Parameters.Count > i + 1) {
							connectParam = commandLine.Parameters[i + 1].Name;
						}
					}

					var defaultPort = "2302";
					string usedPort = null;
					string connectIp = null;
					bool hasPortInConnectArg = false;
					if(connectParam != null) {
						hasPortInConnectArg = true;
						var splitted = connectParam.Split(':');
						if(splitted.Length > 0) {
							connectIp = splitted[0];
						}
						if(splitted.Length > 1 && !string.IsNullOrWhiteSpace(splitted[1])) {
							usedPort = splitted[1];
						}
					}

					// Without "+connect", the address comes from the "-connect" value and the port
					// from "-port", with "2302" as the default.
					var connectIpFinal = connectIp ?? commandLine.GetValue("connect").FirstOrDefault() ?? connectIp;
					var connectPort = usedPort ?? commandLine.GetValue("port").FirstOrDefault() ?? defaultPort;

					var connectPortInt = int.Parse(connectPort) - (hasPortInConnectArg ? 1 : 0);

					ServerInfo info = null;

					if(connectIpFinal != null) {
						try {
							using(var mskScnQuery =
								new MatchmakingService(_steamFacade, new IPEndPoint(IPAddress.Parse(connectIpFinal),
									connectPortInt))) {
								info = await mskScnQuery.GetInfoAsync();
							}
						} catch(TimeoutException) {
							Logger.WarnFormat("Server connect {0}:{1} timeout reached.", connectIpFinal, connectPortInt);
						}
						// The second query runs only when the first one timed out or returned
						// nothing. Errors other than timeouts reach the outer catch.
						if(info == null) {
							try {
								using(var mskScnQuery =
									new MatchmakingService(_steamFacade,
										new IPEndPoint(IPAddress.Parse(connectIpFinal), connectPortInt + 1))) {
									info = await mskScnQuery.GetInfoAsync();
								}
							} catch(TimeoutException) {
								Logger.WarnFormat("Server connect {0}:{1} timeout reached.", connectIpFinal, connectPortInt + 1);
							}
						}

						// A server view model is built from the answer and joined on the UI
						// thread, with the given password and reason.
						if(info != null) {
							_uiContext.Invoke(() => {
								var server = ServersViewModel.ServerViewModelFactoryMethod(info);
								server.Password = password;
								server.Join(reason);
							});
						}

					}

				} catch(Exception ex) {
					Logger.Warn(ex);
				}
		}
		#endregion

		/// <summary>
		/// Only a completed download of the SG app id refreshes the SG button.
		/// </summary>
		private void OnDlcDownloaded(object sender, uint appId) {
			if(appId == SgDlcAppId) {
				UpdateSgButton(true);
			}
		}

		/// <summary>
		/// Sets _unusualProcessExitDetected before switching to the UI thread, so a concurrent
		/// running-state change skips its close or unminimize step. Exit codes 0 and -1 show no
		/// window. Any other code opens a modal report, and the flag is cleared only after that
		/// report closes.
		/// </summary>
		private void GameProcessExited(object sender, GameProcessExitEventArgs e) {
			if(_uiContext == null) {
				return;
			}

			_unusualProcessExitDetected = true;

			_uiContext.Invoke(delegate {
				if(e.ExitCode != 0 && e.ExitCode != -1) {
					var pd = new ProcessExitData(e.Process.Id, e.ExitCode,
						e.Process.StartTime, e.Process.ExitTime,
						e.Process.StartInfo.FileName, e.Process.StartInfo.Arguments);

					var wnd = new UnusualProcessExit(new UnusualProcessExitViewModel(GameFolder, pd));
					if(_appLocator != null && _appLocator.Current != null) {
						try {
							wnd.Owner = _appLocator.Current.MainWindow;
						} catch(Exception) {

						}
					}
					wnd.ShowDialog();
				}
				_unusualProcessExitDetected = false;
			});
		}

		/// <summary>
		/// Lists the failed items and, when the user answers OK, runs Resubscribe inside a
		/// SimpleWorkingWindow modal.
		/// </summary>
		private void SesOnSteamLegacyItemsUpgradeFailed(object sender, SteamFailedUpgradeEventArgs e) {
			_uiContext.Invoke(delegate {
				if(ModernMessageBox.Show(MessageBoxTemplates.SteamFailedToConvertLegacyItems_ResubscribeNeeded,
					String.Join(Environment.NewLine, e.Extensions.Select(t => " - " + t.DisplayName))) == MessageBoxResult.OK) {
					var window = new SimpleWorkingWindow(() => Resubscribe(e));
					window.ShowDialog();
				}
			});
		}

		/// <summary>
		/// Each item is subscribed and then unsubscribed. The unsubscribed message subscribes it
		/// again, and the Contains-and-Remove check makes that happen once per id. A failed
		/// unsubscription only removes the id. The loop polls every 500 ms and ends when the set is
		/// empty or has not shrunk for 21 polls in a row, about 10.5 seconds. Both mediator
		/// handlers are unregistered afterwards.
		/// </summary>
		private void Resubscribe(SteamFailedUpgradeEventArgs e) {
			var modsToResubscribe = new SynchronizedCollection<ulong>();
			foreach(var pid in e.Extensions.Select(t => ((SteamStorageInfo) t.StorageInfo).PublishedId)) {
				modsToResubscribe.Add(pid);
			}

			Action<WorkshopItemUnsubscribedMessage> unsubscribeHandler = delegate(WorkshopItemUnsubscribedMessage m) {
				var args = m.Args;

				if(modsToResubscribe.Contains(args.PublishedId) && modsToResubscribe.Remove(args.PublishedId)) {
					_steamFacade.Subscribe(args.PublishedId);
				}
			};

			Action<WorkshopItemUnsubscriptionFailedMessage> unsubscriptionFailedHandler = delegate(WorkshopItemUnsubscriptionFailedMessage m) {
				var args = m.Args;
				Logger.WarnFormat("pid = {0}", args.PublishedId);
				if(modsToResubscribe.Contains(args.PublishedId)) {
					modsToResubscribe.Remove(args.PublishedId);
				}
			};

			_mediator.Register(this, unsubscribeHandler);
			_mediator.Register(this, unsubscriptionFailedHandler);

			foreach(var item in e.Extensions) {
				_steamFacade.Subscribe(((SteamStorageInfo) item.StorageInfo).PublishedId);
				_steamFacade.Unsubscribe(item);
			}

			var lastCount = modsToResubscribe.Count;
			var stalled = 0;
			while(true) {
				Thread.Sleep(500);
				if(!modsToResubscribe.Any()) {
					break;
				}
				if(lastCount == modsToResubscribe.Count) {
					stalled++;
				} else if(stalled > 0) {
					stalled = 0;
				}

				if(stalled > 20) {
					Logger.WarnFormat("stalled, breaking ({0})", String.Join("; ", modsToResubscribe));
					break;
				}

				lastCount = modsToResubscribe.Count;
			}

			_mediator.Unregister(this, unsubscribeHandler);
			_mediator.Unregister(this, unsubscriptionFailedHandler);
		}

		/// <summary>
		/// Only PlayGame requeries here. The call is queued with InvokeAsync, so the executor's
		/// thread does not wait for the UI.
		/// </summary>
		private void GameExecutorOnBattlEyeProcessChanged(object sender, EventArgs eventArgs) {
			_uiContext.InvokeAsync(delegate {
				((RelayCommand<object>)PlayGame).Update();
			});
		}

		/// <summary>
		/// Reads UGC.json into the manager, or "" when the file does not exist. Read errors and
		/// preload errors are both logged, so startup goes on with whatever the manager holds.
		/// </summary>
		private void PreloadSteamUgcManager() {
			try {
				string ugcConfig = "";
				try {
					if(File.Exists(GetUgcConfigPath())) {
						ugcConfig = File.ReadAllText(GetUgcConfigPath());
					}
				} catch(Exception ex) {
					Logger.Error(ex);
				}

				SteamUgcManager.PreloadData(ugcConfig);
			} catch(Exception ex) {
				Logger.Error(ex);
			}
		}

		private string GetUgcConfigPath() {
			return Path.Combine(_knownPathsService.AppDataFolderPath, "UGC.json");
		}

		/// <summary>
		/// Builds the manager, registers the Local and Steam storages, and wires the dependency and
		/// load managers to it. GameParameterProcessor replaces any failsafe processor. Init runs
		/// on a pool thread, then presets are created and enabled for sharing, a requested folder
		/// transfer runs and the manager starts. Transfer and run failures are rethrown, so
		/// ViewLoadedAsync marks extension management as not initialized.
		/// </summary>
		private async Task InitializeExtensionManagerAsync(ISteamExtensionStorage ses, SteamExtensionStorageSettings sesSettings) {
			ExtensionManager = new ExtensionManager(_knownPathsService.AppDataFolderPath, _pboRegistry, _bisignRegistry, _loadManager);
			ExtensionManager.RegisterStorage(new StorageId("Local"), LocalExtensionStorage);
			ExtensionManager.RegisterStorage(new StorageId("Steam"), ses);
			_dependencyManager.Initialize(ExtensionManager, _loadManager);
			_loadManager.Initialize(() => ExtensionManager.ObservableExtensions);
			ExtensionManagementViewModel = new ExtensionManagementViewModel(
				ExtensionManager, _steamFacade, this, _uiContext, _appSettings, LocalExtensionStorage, this, _loadManager,
				_dependencyManager, _parameters);
			_gameParameterProcessor = new GameParameterProcessor(ExtensionManagementViewModel);
			
			await Task.Run(() => {
				ExtensionManager.Init();
			});

			if(ExtensionManager != null) {
				this.PresetsViewModel = new PresetsViewModel(_knownPathsService.AppDataFolderPath, _loadManager);
				await this.PresetsViewModel.InitializeAsync();
				
				// Two fire-and-forget tasks enable the play commands: one after the load manager's
				// next loaded-list update, the other after 10 seconds, so the buttons come back
				// even if no update ever arrives.
				Task.Factory.StartNew(async () => {
					await _loadManager.WaitForLoadedListUpdate();
					UpdatePlayButton(true);
				}).Forget();
				Task.Factory.StartNew(async () => {
					await Task.Delay(TimeSpan.FromSeconds(10d));
					UpdatePlayButton(true);
				}).Forget();
			}
			this.PresetsViewModel.EnablePresetSharing(ExtensionManager, _steamFacade);
			Logger.Info("Preset initialized");

			try {
				await TransferModFolderIfRequestedAsync(sesSettings);
			} catch(Exception ex) {
				Logger.Warn(ex);
				throw;
			}

			try {
				await ExtensionManager.Run();
				LocalExtensionStorage.UpdateExcludedFiles(
					ses.Extensions.Where(t => t.FileSystemObject != null).Select(t => t.FileSystemObject.FullName).ToArray());
			} catch(Exception ex) {
				Logger.Warn(ex);
				throw;
			}
			
			// The raising thread waits on what Invoke returns while the unload dialog runs on the
			// UI thread. The user's choices go back through args.SelectedToUnload and
			// args.Resolution.
			_dependencyManager.DependencyChangeByUnload += (sender, args) => {
				_uiContext.Invoke(async () => {
					var vm = new DependencyUnloadViewModel(args.ExtensionsToUnload, args.DependeciesAffected);
					var view = new DependencyUnloadWindow(vm);
					await ShowDialog(view, delegate() { });
					foreach(var item in vm.AffectedDependencies.Where(t => t.Unload).Select(t => t.Extension)) {
						args.SelectedToUnload.Add(item);
					}
					args.Resolution = vm.Resolution;
				}).Wait();
			};

			ExtensionManager.ModInstalled += ExtensionManagerOnModInstalled;
		}

		/// <summary>
		/// Acts only when DirectoryTransferHelper has a pending request. The space check and any
		/// move run inside a UI-thread invoke, and the storage settings are saved afterwards
		/// whatever the outcome.
		/// </summary>
		private async Task TransferModFolderIfRequestedAsync(SteamExtensionStorageSettings sesSettings) {
			var helper = new DirectoryTransferHelper(_knownPathsService.AppDataFolderPath);
			helper.LoadData();
			var oldFolder = sesSettings.ModFolder;

			if(helper.IsTransferRequested) {
				_uiContext.Invoke(() => {
					string newFolder = helper.NewFolder;

					var res = helper.CheckSpace(_ses.Extensions, newFolder);

					dtrs.TransferResult realtransferResult = null;

					// Ok or nothing-to-move runs the transfer in a modal working window over Steam
					// items that CanBeTransfered accepts. Items whose result has Act false are
					// listed to the user. ModFolder switches to the new folder after the window
					// closes in either branch of the success check.
					if(res is dtrs.OkCheckResult || res is dtrs.NothingToTransferCheckResult) {
						var window = new SimpleWorkingWindow(Task.Run(async () => {
							try {
								var prepared = _ses.Extensions
									.Where(CanBeTransfered)
									.ToList();
								realtransferResult = await helper.TransferStorageFolder(prepared, oldFolder);
							} catch(Exception ex) {
								MessageBox.Show(Strings.DirectoryTransfer_UnexpectedFatalError + "\n\n" + ex, "");
							}
						})) {
							MainLabel = Strings.DirectoryTransfer_TransferingLabel,
							Owner = _appLocator.Current.MainWindow
						};

						window.ShowDialog();

						if(realtransferResult != null && realtransferResult.Success) {
							var cannotBeMoved = realtransferResult.Results.Where(t => !t.Value.Act).ToList();
							if(cannotBeMoved.Any()) {
								ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferCannotMoveMods,
									string.Join(Environment.NewLine, cannotBeMoved.Select(t => "- " + t.Key.DisplayName)));
							}
						} else {
							MessageBox.Show(Strings.DirectoryTransfer_UnexpectedFatalError, "");
						}

						sesSettings.ModFolder = newFolder;
						helper.SaveData();
					} else {
						// Not enough space, or an unreachable target, cancels the request and
						// shows why. Sizes are converted from bytes to MB: 5368709120 bytes shows
						// as 5120.
						Utils.Fun.Switch.Create(res)
							.Case((dtrs.NotEnoughSpaceCheckResult rt) => {
								helper.CancelTransfer();

								ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperNotEnoughSpaceCheckResult,
									newFolder, rt.Drive.RootDirectory, rt.Drive.VolumeLabel,
									rt.CopyTransfer / 1024f / 1024f, rt.Drive.AvailableFreeSpace / 1024f / 1024f);
							}, true)
							.Case((dtrs.UnaccessibleCheckResult rt) => {
								helper.CancelTransfer();

								ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferHelperUnaccessibleCheckResult,
									newFolder);
							}, true);

						helper.SaveData();
					}
				});
				var provider = new SteamExtensionStorageSettingsSource(_knownPathsService);
				provider.Save(sesSettings);
			}
		}

		/// <summary>
		/// Only Steam-stored items can move, and only when they are not InSitu and their path does
		/// not contain "workshop\content".
		/// </summary>
		private bool CanBeTransfered([CanBeNull] ExtensionInfo arg) {
			if(arg == null) {
				return false;
			}

			var ssi = arg.StorageInfo as SteamStorageInfo;
			if(ssi == null) {
				return false;
			}

			if(arg.FileSystemObject != null 
				&& arg.FileSystemObject.FullName.IndexOf("workshop\\content", StringComparison.InvariantCultureIgnoreCase) > -1) {
				return false;
			}

			return !ssi.InSitu;
		}

		/// <summary>
		/// Each synchronized mod adds a notification on the UI thread.
		/// </summary>
		private void ExtensionManagerOnModInstalled(object sender, ModSynchronizedArgs modSynchronizedArgs) {
			_uiContext.Invoke(delegate {
				NotificationsViewModel.Add(new ModInstalledNotification(modSynchronizedArgs.Extension, _loadManager));
			});
		}

		/// <summary>
		/// Maps a status code to its display text. StartFailed and StartFailedWillRetry share one
		/// text, and unknown codes get the generic unknown-status text. These strings may hold
		/// format slots filled from the event's messages.
		/// </summary>
		private string BattlEyeToDisplayStrings(BattlEyeStatusCode code) {
			switch(code) {
				case BattlEyeStatusCode.InstallingService:
					return Strings.BEInstalling_LogMessage;
				case BattlEyeStatusCode.Installed:
					return Strings.BEInstalled_LogMessage;
				case BattlEyeStatusCode.InstallFailed:
					return Strings.BEInstallFailed;
				case BattlEyeStatusCode.Starting:
					return Strings.BEStarting_LogMessage;
				case BattlEyeStatusCode.StartFailed:
				case BattlEyeStatusCode.StartFailedWillRetry:
					return Strings.BEStartupFailed;
				case BattlEyeStatusCode.CommunicationFailed:
					return Strings.BESCommFailed;
				case BattlEyeStatusCode.InitializationFailed:
					return Strings.BEInitializationFailed;
				case BattlEyeStatusCode.Updating:
					return Strings.BEUpdating_LogMessage;
				case BattlEyeStatusCode.UpdateFailed:
					return Strings.BESUpdateFailed;
				case BattlEyeStatusCode.LaunchingGame:
					return Strings.BELaunching_LogMessage;
				case BattlEyeStatusCode.LaunchFailed:
					return Strings.BELaunchFailed;
				case BattlEyeStatusCode.FileLoadingBlocked:
					return Strings.BEFileBlocked_LogMessage;
				default:
					return Strings.BEUnknownStatus_LogMessage;
			}
		}

		/// <summary>
		/// Previous status code, so the file-blocking note is added only when FileLoadingBlocked
		/// first appears, not on every repeat.
		/// </summary>
		private BattlEyeStatusCode _lastBattlEyeStatusCode;

		/// <summary>
		/// Logs each status to the BattlEye view with error, info or warning severity. Any status
		/// that is not info switches the main view to the BattlEye page. Install, start, launch and
		/// initialization failures also prompt to rerun the game without BattlEye.
		/// </summary>
		private void GameExecutorBattlEyeStatusChanged(object sender, BattlEyeEventArgs e) {
			string statusMsg = BattlEyeToDisplayStrings(e.Code);

			_uiContext.Invoke(delegate {
				if(e.Code == BattlEyeStatusCode.FileLoadingBlocked && _lastBattlEyeStatusCode != BattlEyeStatusCode.FileLoadingBlocked) {
					BattlEyeViewModel.Messages.Add(new BattlEyeMessageViewModel {
						DateTime = DateTime.Now,
						Message = Strings.BEFileBlockingNote,
						StatusCode = e.Code,
						Severity = BattlEyeSeverity.Info
					});
				}

				// Message items are used as String.Format arguments only when there are any;
				// otherwise the status text is used as is.
				string msg = e.Messages.Any() ? String.Format(statusMsg, e.Messages.Select(t => (object)t).ToArray()) : statusMsg;

				BattlEyeMessageViewModel battlEyeQueueItem = new BattlEyeMessageViewModel {
					DateTime = DateTime.Now,
					Message = msg,
					StatusCode = e.Code
				};
				if(e.Code.IsError()) {
					battlEyeQueueItem.Severity = BattlEyeSeverity.Error;
				} else if(e.Code.IsInfo()) {
					battlEyeQueueItem.Severity = BattlEyeSeverity.Info;
				} else {
					battlEyeQueueItem.Severity = BattlEyeSeverity.Warning;
				}
				BattlEyeViewModel.Messages.Add(battlEyeQueueItem);

				if(battlEyeQueueItem.Severity != BattlEyeSeverity.Info) {
					MainViewMode = MainViewMode.BattlEyeStatus;
				}
			});

			// Updated after the Invoke above, so the UI code compared against the code from the
			// previous event.
			_lastBattlEyeStatusCode = e.Code;

			String errMsg = null;
			switch(e.Code) {
				case BattlEyeStatusCode.InstallFailed:
					errMsg = Strings.BEInstallFailed;
					break;
				case BattlEyeStatusCode.StartFailed:
					errMsg = Strings.BEStartupFailed;
					break;
				case BattlEyeStatusCode.LaunchFailed:
					errMsg = Strings.BELaunchFailed;
					break;
				case BattlEyeStatusCode.InitializationFailed:
					errMsg = Strings.BEInitializationFailed;
					break;
			}

			if(!string.IsNullOrEmpty(errMsg)) {
				_uiContext.Invoke(delegate {
					string msg = e.Messages.Any() ? String.Format(errMsg, e.Messages.Select(t => (object)t).ToArray()) : errMsg;
					if(ModernMessageBox.Show(MessageBoxTemplates.BEError, msg) == MessageBoxResult.Yes) {
						RunError runErrorRetry = GameExecutor.ReRunGameWithLastParametersWithoutBattlEye();
						ResolveGamePath(runErrorRetry);
					}
				});
			}
		}

		/// <summary>
		/// Does nothing until ViewLoadedAsync has created the DLC manager. After that it refreshes
		/// the SG button from the current DLC state.
		/// </summary>
		private void UpdateSgButton(bool b) {
			if(_dlcManager != null) {
				UpdatePlaySgButton(_dlcManager.GetDlcState(SgDlcAppId), b);
			}
		}

		/// <summary>
		/// Outcome returned by the Initialize helpers. IsAsync records which overload produced it,
		/// and IsSuccessful becomes true only when the action or task completed without throwing.
		/// </summary>
		private class ModuleInitializationResult {
			public ModuleInitializationResult(string moduleName, bool isAsync) {
				ModuleName = moduleName;
				IsAsync = isAsync;
			}

			public string ModuleName { get; set; }
			public bool IsAsync { get; set; }
			public bool IsSuccessful { get; set; }
		}
	}
}
