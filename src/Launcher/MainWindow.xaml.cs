/*
 * Main launcher window that builds the launcher view model and its services, wires window,
 * application and view-model events, and mirrors view-model state into the window: minimize
 * requests, taskbar progress and overlay icons, and tray icon visibility. The constructor runs the
 * safe-mode dialogs, then PreInit, InitializeComponent and SetupNavigation. HandleWindowLoaded
 * awaits ViewLoadedAsync and then enables taskbar progress and drag-and-drop. A dropped link,
 * text, mod list file, mission file or folder leads to a preset import, a mod list import, a game
 * launch with a mission, or adding local mods. Two marker elements slide beside the navigation
 * buttons to show the active page and the hovered button. Start-up failures are logged, shown in a
 * system dialog and end the process with an exit code.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Linq;
using System.Net;
using System.ServiceModel.Configuration;
using System.Threading.Tasks;
using Hardcodet.Wpf.TaskbarNotification;
using Launcher.Configuration;
using Launcher.Controls;
using Launcher.Extensions.ViewModels;
using Launcher.News;
using Launcher.Presets;
using Launcher.Properties;
using Launcher.ViewModels;
using log4net;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json.Linq;
using SharedResources;
using SteamLayerWrap;
using Utils;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;
using Point = System.Windows.Point;

namespace Launcher
{
    [TemplatePart(Name = TitleBarPartName, Type = typeof(TitleBar))]
    [TemplatePart(Name = PermanentMenuSliderPartName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = HoverMenuSliderPartName, Type = typeof(FrameworkElement))]
    public partial class MainWindow : ResizeableWindowBase
    {
        #region Private Fields

        /// <summary>
        /// These names must match the elements in the window template; OnApplyTemplate looks them
        /// up, and any part that is not found stays null.
        /// </summary>
        private const string TitleBarPartName = "PART_TitleBar";
        private const string PermanentMenuSliderPartName = "PART_PermanentMenuSlider";
        private const string HoverMenuSliderPartName = "PART_HoverMenuSlider";
        /// <summary>
        /// Built once in the constructor and also used as the DataContext, so bindings and
        /// code-behind share the same instance.
        /// </summary>
        private readonly ILauncherViewModel _launcherViewModel;
        /// <summary>
        /// Created in HandleWindowLoaded with a five-second interval; Callback stops it after its
        /// tick, so each start trims the working set once.
        /// </summary>
        private DispatcherTimer _minimizeWorkingSetDelayedExecutionTimer;
        /// <summary>
        /// Resolved from the "TaskbarIcon" resource in Window_Initialized and kept collapsed until
        /// the window is minimized while MinimizeToTray is on.
        /// </summary>
        private TaskbarIcon _taskbarIcon;
        /// <summary>
        /// Cached list of navigation buttons, filled in OnApplyTemplate and again on load;
        /// AnimateMainNavigationSliders searches it for the hovered and active buttons.
        /// </summary>
        private IEnumerable<MainNavButton> _navigationButtons;
        private TitleBar _titleBar;
        private FrameworkElement _permanentSelectedPageMarker;
        private FrameworkElement _hoverSelectedPageMarker;
        /// <summary>
        /// Each storyboard gets exactly one DoubleAnimationUsingKeyFrames with one
        /// SplineDoubleKeyFrame in PrepareMenuMarkerStoryboard; AnimateMainNavigationSliders relies
        /// on that through Single().
        /// </summary>
        private Storyboard _permanentSelectedPageMarkerStoryboard;
        private Storyboard _hoverSelectedPageMarkerStoryboard;
        private Panel _navigationButtonPanel;
        /// <summary>
        /// Null until TaskBarItemSafeToUse first runs its probe, then holds the cached result for
        /// the rest of the process.
        /// </summary>
        private static bool? TaskBarItemSafeToUseBackingField;
        private static readonly ILog Logger = LogManager.GetLogger("ShellWindow");
        /// <summary>
        /// Set by HandleSafeMode or by holding Ctrl+Shift at load; it is passed to the view model
        /// and forces software rendering in HandleWindowLoaded.
        /// </summary>
        private bool UserDebugMode { get; set; }

        public static readonly DependencyProperty BackgroundImageMarginProperty = D.Register<Thickness, MainWindow>("BackgroundImageMargin");

        public ICommand RestoreFromTray { get; private set; }

        public Thickness BackgroundImageMargin
        {
            get { return (Thickness) GetValue(BackgroundImageMarginProperty); }
            set { SetValue(BackgroundImageMarginProperty, value); }
        }

        public static readonly DependencyProperty IsWithoutContentProperty = D.Register<bool, MainWindow>("IsWithoutContent");

        public bool IsWithoutContent
        {
            get { return (bool) GetValue(IsWithoutContentProperty); }
            set { SetValue(IsWithoutContentProperty, value); }
        }

        public static readonly DependencyProperty ShowDropPadProperty = DependencyProperty.Register("ShowDropPad", typeof (bool), typeof (MainWindow), new PropertyMetadata(false));

        public bool ShowDropPad
        {
            get { return (bool) GetValue(ShowDropPadProperty); }
            set { SetValue(ShowDropPadProperty, value); }
        }

        public static readonly DependencyProperty ShowOverlayProperty = DependencyProperty.Register("ShowOverlay", typeof (bool), typeof (MainWindow), new PropertyMetadata(false));

        public bool ShowOverlay
        {
            get { return (bool) GetValue(ShowOverlayProperty); }
            set { SetValue(ShowOverlayProperty, value); }
        }

        #endregion

        /// <summary>
        /// The steps run in a fixed order: safe mode can reset settings before AppSettings wraps
        /// Settings.Default, and the view model must exist before it becomes the DataContext and
        /// before InitializeComponent creates bindings.
        /// </summary>
        public MainWindow([NotNull] InitArgs param)
            : base()
        {
            Logger.Debug("Constructing shell window...");
            // A null argument is rejected before any safe-mode dialog or service construction
            // happens.
            if (param == null) throw new ArgumentNullException("param");
            HandleSafeMode(param);
            try
            {
                Logger.Debug("Initializing view model...");
                // Known paths are rooted at the directory of the entry assembly, so they follow
                // the executable rather than the working directory.
                var paths = new KnownPathsService(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
                Logger.Debug("1");
                // The same locator instance goes to both the GameExecutor and the view model, so
                // both resolve game locations from one object.
                var locator = new GameLocator(new GameLocatorSettingsFactory());
                Logger.Debug("2");
                _launcherViewModel = new LauncherViewModel(param, UserDebugMode, DispatcherContext.FromCurrentDispatcher()
                                                       ,new GameExecutor(locator)
                                                       ,new ApplicationLocator()
                                                       ,new ProfileLoader(DispatcherContext.FromCurrentDispatcher())
                                                       ,new NewsViewModel(new NewsCacheRepository(paths), new DefaultLauncherNewsClientFactory(), DispatcherContext.FromCurrentDispatcher())
                                                       ,paths
                                                       ,new RenderFacade()
                                                       ,new LauncherHardConfigProvider()
                                                       ,locator
                                                       ,new AppSettings(Settings.Default, PresetSettings.Default)
                                                       ,new Mediator());
                Logger.Debug("3");
                // PreInit runs before the request events are subscribed and before the view model
                // is bound.
                _launcherViewModel.PreInit();
                // Dispatcher.Invoke runs the state change on the window's thread and blocks the
                // raising thread until it finishes.
                _launcherViewModel.RequestMinimize += (sender, args) => Dispatcher.Invoke(() => WindowState = WindowState.Minimized);
                _launcherViewModel.RequestUnminimize += (sender, args) => Dispatcher.Invoke(() =>
                                                                                             {
                                                                                                 // The unminimize request is ignored unless the
                                                                                                 // window is actually minimized, so a normal or
                                                                                                 // maximized window keeps its state.
                                                                                                 if (WindowState == WindowState.Minimized)
                                                                                                 {
                                                                                                     Unminimize();
                                                                                                 }
                                                                                             });
                _launcherViewModel.RequestClose += (sender, args) => Close();
                Logger.Debug("4");
                // Setting DataContext before InitializeComponent lets the XAML bindings resolve
                // against the view model as soon as they are created.
                DataContext = _launcherViewModel;
                Logger.Debug("Initializing components...");
                InitializeComponent();
                IsWithoutContent = true;
                StateChanged += HandleWindowStateChanged;
                Closed += HandleWindowClosed;
                Loaded += HandleWindowLoaded;
                // One handler serves both Activated and Deactivated because it reads the current
                // IsActive flag instead of relying on which event fired.
                Application.Current.Activated += HandleAppActivated;
                Application.Current.Deactivated += HandleAppActivated;
                _launcherViewModel.SetupNavigation();
                // A change of MainViewMode moves the selected-page marker; the null sender makes
                // the animation find the hovered or active button itself.
                _launcherViewModel.PropertyChanged += (o, eventArgs) =>
                                                      {
                                                          if (eventArgs.PropertyName == "MainViewMode")
                                                          {
                                                              AnimateMainNavigationSliders(null);
                                                          }
                                                      };
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc);
                Logger.Fatal(exc.InnerException);
                throw;
            }
            // Assigned after the try block; the command only unminimizes and does nothing for a
            // window that is already restored or maximized.
            RestoreFromTray = new RelayCommand(() =>
                                               {
                                                   if (WindowState == WindowState.Minimized)
                                                   {
                                                       this.Unminimize();
                                                   }
                                               });
        }

        private void HandleAppActivated(object sender, EventArgs e)
        {
            // The null check covers activation events raised while the view model field is still
            // unassigned.
            if (_launcherViewModel != null) _launcherViewModel.IsAppActive = ((ApplicationBase) Application.Current).IsActive;
        }

        protected override WindowPlacementData LoadPlacementSettings()
        {
            // Window placement is persisted in the MainWindowPlacement2 user setting.
            return Settings.Default.MainWindowPlacement2;
        }

        protected override void SavePlacementSettings(WindowPlacementData placementData)
        {
            // The setting is saved immediately so the placement survives even if the process ends
            // without another settings save.
            Settings.Default.MainWindowPlacement2 = placementData;
            Settings.Default.Save();
            base.SavePlacementSettings(placementData);
        }

        /// <summary>
        /// Being async void, this handler catches everything itself; each exception type maps to
        /// its own dialog and exit code instead of escaping onto the dispatcher.
        /// </summary>
        private async void HandleWindowLoaded(object sender, RoutedEventArgs args)
        {
            try
            {
                Logger.Debug("Window loaded.");
                // Holding Ctrl+Shift when the window loads also enters debug mode, even if safe
                // mode was not chosen at construction; rendering then switches to software for the
                // whole process and the window shrinks to its minimum size at 100,100.
                if (UserDebugMode || (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && Keyboard.Modifiers.HasFlag(ModifierKeys.Control)))
                {
                    UserDebugMode = true;
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                    Background = Brushes.Black;
                    Top = 100;
                    Left = 100;
                    Width = MinWidth;
                    Height = MinHeight;
                }
                // The button list is collected again after layout; removing each handler before
                // adding it keeps a button from getting duplicate handlers when OnApplyTemplate
                // already attached them.
                _navigationButtons = GetMainNavigationButtons(_navigationButtonPanel).ToList();
                foreach (var button in _navigationButtons)
                {
                    button.MouseEnter -= ButtonOnMouseEnter;
                    button.MouseLeave -= ButtonOnMouseEnter;
                    button.MouseDown -= ButtonOnMouseEnter;

                    button.MouseEnter += ButtonOnMouseEnter;
                    button.MouseLeave += ButtonOnMouseEnter;
                    button.MouseDown += ButtonOnMouseEnter;
                }
                // ConfigureAwait(true) resumes on the UI thread, which the taskbar, timer and
                // drag-and-drop setup below require.
                await _launcherViewModel.ViewLoadedAsync().ConfigureAwait(true);

                // The taskbar progress and overlay are only set up when the COM probe in
                // TaskBarItemSafeToUse succeeded.
                if (TaskBarItemSafeToUse)
                {
                    TaskbarItemInfo = new System.Windows.Shell.TaskbarItemInfo();
                    _launcherViewModel.MainProgressBarViewModel.PropertyChanged += (o, eventArgs) =>
                    {
                        // CurrentProgress is scaled by one hundredth for ProgressValue; for
                        // example 50 becomes 0.5, and any positive value shows the Normal progress
                        // state, otherwise None.
                        double progress = _launcherViewModel.MainProgressBarViewModel.CurrentProgress/100.0;
                        if (progress > 0 && progress < 100) TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Normal;
                        else TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.None;
                        TaskbarItemInfo.ProgressValue = progress;
                        // The overlay icon changes only when SummaryStatusKind itself changes; any
                        // kind other than Busy, Corrupted or Waiting removes the overlay.
                        if (eventArgs.PropertyName == "SummaryStatusKind")
                        {
                            switch (_launcherViewModel.MainProgressBarViewModel.SummaryStatusKind)
                            {
                                case MainProgressBarViewModel.StatusKind.Busy:
                                    TaskbarItemInfo.Overlay = (BitmapImage)Resources["BusyIcon"];
                                    break;
                                case MainProgressBarViewModel.StatusKind.Corrupted:
                                    TaskbarItemInfo.Overlay = (BitmapImage)Resources["CorruptedIcon"];
                                    break;
                                case MainProgressBarViewModel.StatusKind.Waiting:
                                    TaskbarItemInfo.Overlay = (BitmapImage)Resources["QueuedIcon"];
                                    break;
                                default:
                                    TaskbarItemInfo.Overlay = null;
                                    break;
                            }
                        }
                    };
                }
                // Background priority lets the working-set trim wait until the dispatcher has no
                // more urgent work.
                _minimizeWorkingSetDelayedExecutionTimer = new DispatcherTimer(TimeSpan.FromSeconds(5), DispatcherPriority.Background, Callback, Dispatcher.CurrentDispatcher);

                // Drop handling is attached only after the view model has loaded, so dropped
                // content always has a loaded view model to go to.
                Drop += HandleDrop;
                PreviewDragEnter += HandlePreviewDragEnter;
                PreviewDragLeave += (o, eventArgs) => ShowDropPad = false;
            }
            catch (FileNotFoundException exc)
            {
                Logger.Fatal(exc);
                // This specific HResult selects the missing-assembly dialog, which also shows the
                // troubleshooting link; any other missing file gets the generic file-not-found
                // dialog and exit code.
                if (exc.HResult == -2147024770)
                {
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_FileNotFoundAssemblyMissing, (int)LauncherExitCodes.FileLoadErrorUnableLoadAssembly, exc.FileName, Config.PrerequirementsTroubleshootingUrl);
                    Environment.Exit((int)LauncherExitCodes.FileLoadErrorUnableLoadAssembly);
                }
                else
                {
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_FileNotFound, (int)LauncherExitCodes.FileNotFound, exc.FileName);
                    Environment.Exit((int)LauncherExitCodes.FileNotFound);
                }
            }
            catch (FileLoadException exc)
            {
                Logger.Fatal(exc);
                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_FileLoadException, (int)LauncherExitCodes.FileLoadError, exc.FileName);
                Environment.Exit((int)LauncherExitCodes.FileLoadError);
            }
            catch (Exception exc)
            {
                Logger.Fatal(exc);
                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_GeneralError, (int)LauncherExitCodes.GeneralError);
                Environment.Exit((int)LauncherExitCodes.GeneralError);
            }
        }

        /// <summary>
        /// The finally block stops the timer even if the trim throws, so a failing trim is not
        /// retried on every tick.
        /// </summary>
        private void Callback(object sender, EventArgs eventArgs)
        {
            try
            {
                MemoryUtils.MinimizeMemoryWorkingSet();
            }
            finally
            {
                if (_minimizeWorkingSetDelayedExecutionTimer != null)
                {
                    _minimizeWorkingSetDelayedExecutionTimer.Stop();
                }
            }
        }

        private void HandleWindowStateChanged(object sender, EventArgs eventArgs)
        {
            if (_titleBar != null)
            {
                // The title bar is told about the maximized state so it can reflect it; _titleBar
                // is null when the template lacks that part.
                _titleBar.IsMaximized = WindowState == WindowState.Maximized;
            }
            HandleTrayIconWindowStateChange();
        }

        /// <summary>
        /// Only when MinimizeToTray is on and the tray icon resource was found: minimizing shows
        /// the tray icon and hides the taskbar button, and any other state reverses both.
        /// </summary>
        private void HandleTrayIconWindowStateChange()
        {
            if (Properties.Settings.Default.MinimizeToTray && _taskbarIcon != null)
            {
                if (WindowState == WindowState.Minimized)
                {
                    _taskbarIcon.Visibility = Visibility.Visible;
                    this.ShowInTaskbar = false;
                }
                else
                {
                    this.ShowInTaskbar = true;
                    _taskbarIcon.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The base sets the minimum size first; at a DPI scale of 1.5 or more the limits are
        /// overridden, so dpiScaleY 1.5 gives MinHeight 500, while 1.25 keeps the base value.
        /// </summary>
        protected override void UpdateWindowConstrains(double dpiScaleX, double dpiScaleY)
        {
            base.UpdateWindowConstrains(dpiScaleX, dpiScaleY);

            if (dpiScaleY >= 1.5)
            {
                MinHeight = 500;
            }

            if (dpiScaleX >= 1.5)
            {
                MinWidth = 900;
            }
        }

        /// <summary>
        /// Safe mode is entered when the launch arguments force it or when Ctrl+Shift is held
        /// during construction; |= keeps an already set flag. The reset and hardware-acceleration
        /// offers are separate Yes/No dialogs, and a failure in either is logged without stopping
        /// start-up.
        /// </summary>
        private void HandleSafeMode(InitArgs param)
        {
            UserDebugMode |= param.ForceSafeMode;
            UserDebugMode |= Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            if (!UserDebugMode) return;
            Logger.Info("Entering safe mode.");
            WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeMode_EnterMessage);
            if (WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeMode_ResetAllSettings) == MessageBoxResult.Yes)
            {
                try
                {
                    // Both settings stores are reset, have IsUpgradeNeeded cleared and are saved,
                    // in the same order.
                    Settings.Default.Reset();
                    Settings.Default.IsUpgradeNeeded = false;
                    Settings.Default.Save();
                    PresetSettings.Default.Reset();
                    PresetSettings.Default.IsUpgradeNeeded = false;
                    PresetSettings.Default.Save();
                    Logger.Info("Debug mode reset");
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeModeHelloMessage_ResetAllSettingsDone);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }
            if (WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeModeHelloMessage_DisableHwAcceleration) == MessageBoxResult.Yes)
            {
                try
                {
                    // Only the setting is saved here; it takes effect wherever
                    // DisableHardwareAcceleration is read later.
                    Settings.Default.DisableHardwareAcceleration = true;
                    Settings.Default.Save();
                    Logger.Info("HW acceleration disabled.");
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeModeHelloMessage_DisableHwAccelerationSaved);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                }
            }
        }

        #region Event Handlers
        /// <summary>
        /// Dropped data is tried in a fixed order: link or text, then a mod list file, then mission
        /// files, then folders; the first kind found is handled and the method returns. Every
        /// failure is logged, never thrown.
        /// </summary>
        private async void HandleDrop(object sender, DragEventArgs e)
        {
            // The drop pad shown during the drag is hidden first, whatever the drop contains.
            ShowDropPad = false;
            try
            {
                var formats = e.Data.GetFormats(true);

                string data = null;

                // Browser URL data is read as a stream before plain text is considered; trimming
                // NUL characters strips padding such as a terminator at the end of that stream.
                if (formats.Contains("UniformResourceLocator")) data = new StreamReader((Stream) e.Data.GetData("UniformResourceLocator")).ReadToEnd();
                else if (formats.Contains(DataFormats.Text)) data = (string) e.Data.GetData(DataFormats.Text);

                data = (data ?? "").Trim('\0').Trim();

                if (!string.IsNullOrWhiteSpace(data))
                {
                    // Any text starting with "http", in any case, is downloaded. The content is
                    // tried first as a preset, which must have a non-blank name, and otherwise is
                    // imported as a mod list.
                    if (data.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var wc = new WebClient();
                        try
                        {
                            var result = await wc.DownloadStringTaskAsync(data);
                            var possiblyPreset = _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.TryLoadPresetFromFile(result);
                            if (possiblyPreset != null && !string.IsNullOrWhiteSpace(possiblyPreset.PresetName))
                            {
                                await _launcherViewModel.PresetsViewModel.ImportPresetAsync(possiblyPreset);
                            }
                            else
                            {
                                await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(result);
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc);
                        }
                    }
                    else
                    {
                        // Text that is not a link is imported directly as a mod list.
                        try
                        {
                            await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(data);
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc);
                        }
                    }
                    // Non-blank text ends the handling even if files were dropped along with it.
                    return;
                }

                if (!formats.Contains(DataFormats.FileDrop)) return;

                // Missing file-drop data is treated as an empty array, so the later steps find
                // nothing and return.
                var files = (string[])e.Data.GetData(DataFormats.FileDrop) ?? new string[0];

                // Only the first existing .htm, .html or .txt file is used, and it goes through
                // the same preset-or-mod-list test as downloaded content.
                var modsFile = GetModListFile(files);
                if (modsFile != null)
                {
                    try
                    {
                        data = File.ReadAllText(modsFile);
                        var possiblyPreset = _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.TryLoadPresetFromFile(data);
                        if (possiblyPreset != null && !string.IsNullOrWhiteSpace(possiblyPreset.PresetName))
                        {
                            await _launcherViewModel.PresetsViewModel.ImportPresetAsync(possiblyPreset);
                        }
                        else
                        {
                            await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(data);
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.Error(exc);
                    }
                    return;
                }

                // Only the first mission file is offered. Cancel aborts; Yes and No both store the
                // mission in the settings, and only Yes also starts the game with the "Parameters"
                // resource.
                var missionFiles = GetMissionFiles(files).ToList();
                if (missionFiles.Count > 0)
                {
                    var x = ModernMessageBox.Show(MessageBoxTemplates.RunEditorMission, missionFiles.First());
                    if (x == MessageBoxResult.Cancel) return;


                    Settings.Default.Mission = true;
                    Settings.Default.MissionValue = missionFiles.First();
                    if (x == MessageBoxResult.Yes)
                    {
                        await Dispatcher.InvokeAsync(() =>
                                               {
                                                   _launcherViewModel.PlayGame.Execute(Resources["Parameters"] as CustomControls.Parameters);
                                               });
                        e.Handled = true;
                    }

                    return;
                }

                // Folders are collected case-insensitively so duplicates are added once; a path
                // that throws on the existence check is skipped.
                var existingDirectories = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                foreach (var file in files)
                {
                    try
                    {
                        if (Directory.Exists(file))
                        {
                            existingDirectories.Add(file);
                        }
                    }
                    catch (Exception) { }
                }
                if (!existingDirectories.Any()) return;
                e.Handled = true;
                // The folders are handed to AddLocalMod as an array; the DataContext cast needs it
                // to be a LauncherViewModel, which the constructor assigns.
                await Dispatcher.InvokeAsync(() =>
                                       {
                                           ((LauncherViewModel)DataContext).ExtensionManagementViewModel.AddLocalMod.Execute(existingDirectories.ToArray());
                                       });
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Lazily yields existing .sqm or .biedi files first, then a mission.sqm inside each
        /// dropped folder; for example, dropping folder A that contains mission.sqm yields
        /// A\mission.sqm.
        /// </summary>
        private static IEnumerable<string> GetMissionFiles(string[] files)
        {
            IEnumerable<string> existingValidFiles = files.Where(f => { return !string.IsNullOrWhiteSpace(f) && File.Exists(f) && FileSystemUtils.MatchExtension(f, ".sqm",  ".biedi"); });
            foreach (var file in existingValidFiles)
            {
                yield return file;
            }

            foreach (var directory in files)
            {
                if (Directory.Exists(directory))
                {
                    var candidate = Path.Combine(directory, "mission.sqm");
                    if (File.Exists(candidate))
                    {
                        yield return candidate;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first existing .htm, .html or .txt path, or null when there is none.
        /// </summary>
        private static string GetModListFile(string[] files)
        {
            return files.Where(f => { return !string.IsNullOrWhiteSpace(f) && File.Exists(f) && f.MatchExtension(".htm", ".html", ".txt"); }).FirstOrDefault();
        }

        /// <summary>
        /// The drag is accepted as a copy when it carries files, text, Unicode text or a URL; the
        /// drop pad is shown exactly when the drag is accepted.
        /// </summary>
        private void HandlePreviewDragEnter(object sender, DragEventArgs e)
        {
            var formats = e.Data.GetFormats(true);
            var allow = formats.Contains(DataFormats.FileDrop) || formats.Contains(DataFormats.Text) || formats.Contains(DataFormats.UnicodeText) || formats.Contains("UniformResourceLocator");
            e.Effects = allow ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
            ShowDropPad = allow;
        }

        private void TitleBar_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The click point is relative to the window, so adding Left and Top places the system
            // menu in screen coordinates.
            SystemCommands.ShowSystemMenu(this, new Point(Left + e.GetPosition(this).X, Top + e.GetPosition(this).Y));
        }

        /// <summary>
        /// Probes once by creating the COM object with this CLSID; success caches true and any
        /// exception caches false, and later calls return the cached value.
        /// </summary>
        public static bool TaskBarItemSafeToUse
        {
            get
            {
                if (!TaskBarItemSafeToUseBackingField.HasValue)
                {
                    try
                    {
                        Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("56FDF344-FD6D-11D0-958A-006097C9A090")));
                        TaskBarItemSafeToUseBackingField = true;
                    }
                    catch (Exception)
                    {
                        TaskBarItemSafeToUseBackingField = false;
                    }
                }

                return TaskBarItemSafeToUseBackingField.Value;
            }
        }
        #endregion

        #region Window Stuff

        private void HandleWindowClosed(object sender, EventArgs e)
        {
            // Closing the window shuts the view model down.
            _launcherViewModel.Shutdown();
        }

        /// <summary>
        /// Init runs here, and any failure shows the general error dialog and exits with -101. The
        /// tray icon starts collapsed until the window is minimized.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            try
            {
                _launcherViewModel.Init();
                _taskbarIcon = (TaskbarIcon)FindResource("TaskbarIcon");
                if (_taskbarIcon != null)
                {
                    _taskbarIcon.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception exc)
            {
                Logger.FatalFormat("Launcher initialization failed due to unexpected exception:");
                Logger.Fatal(exc);
                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_GeneralError, -101);
                Environment.Exit(-101);
            }
        }

        #endregion

        /// <summary>
        /// Template parts that are missing leave their fields null, and marker handling is then
        /// skipped. The navigation buttons get hover handlers here, and HandleWindowLoaded
        /// reattaches them without duplicates.
        /// </summary>
        public override void OnApplyTemplate()
        {
            Logger.Debug("Applying window template...");
            base.OnApplyTemplate();
            _titleBar = GetTemplateChild(TitleBarPartName) as TitleBar;
            if (_titleBar != null)
            {
                _titleBar.MouseRightButtonUp += TitleBar_OnMouseRightButtonUp;
            }
            _navigationButtonPanel = GetTemplateChild("PART_NavigationPanel") as Panel;
            if (_navigationButtonPanel != null)
            {
                _navigationButtons = GetMainNavigationButtons(_navigationButtonPanel).ToList();
            }

            foreach (var button in _navigationButtons)
            {
                button.MouseEnter += ButtonOnMouseEnter;
                button.MouseLeave += ButtonOnMouseEnter;
            }

            _permanentSelectedPageMarker = GetTemplateChild(PermanentMenuSliderPartName) as FrameworkElement;
            if (_permanentSelectedPageMarker != null)
            {
                _permanentSelectedPageMarkerStoryboard = new Storyboard();
                PrepareMenuMarkerStoryboard(_permanentSelectedPageMarker, _permanentSelectedPageMarkerStoryboard);
            }

            _hoverSelectedPageMarker = GetTemplateChild(HoverMenuSliderPartName) as FrameworkElement;
            if (_hoverSelectedPageMarker != null)
            {
                _hoverSelectedPageMarkerStoryboard = new Storyboard();
                PrepareMenuMarkerStoryboard(_hoverSelectedPageMarker, _hoverSelectedPageMarkerStoryboard);
            }
        }

        /// <summary>
        /// Gives the marker a TranslateTransform and a storyboard with a single spline key frame on
        /// its Y offset, then starts it. Control points (0, 0.7) and (0.7, 1) make the move start
        /// fast and ease into its target.
        /// </summary>
        private static void PrepareMenuMarkerStoryboard(FrameworkElement marker, Storyboard storyboard)
        {
            marker.RenderTransform = new TranslateTransform();

            var splineKeyFrame = new SplineDoubleKeyFrame {KeySpline = new KeySpline(0.0, 0.7, 0.7, 1.0)};
            var doubleAnimUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            doubleAnimUsingKeyFrames.KeyFrames.Add(splineKeyFrame);

            Storyboard.SetTarget(doubleAnimUsingKeyFrames, marker);
            Storyboard.SetTargetProperty(doubleAnimUsingKeyFrames, new PropertyPath("(RenderTransform).(TranslateTransform.Y)"));
            storyboard.Children.Add(doubleAnimUsingKeyFrames);
            marker.BeginStoryboard(storyboard);
        }

        private void ButtonOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            AnimateMainNavigationSliders(sender);
        }

        private static IEnumerable<MainNavButton> GetMainNavigationButtons(Panel panel)
        {
            // Only descendants of the panel's first child are searched, so the panel must have at
            // least one child.
            return panel.Children[0].VisualDescendentsOfType<MainNavButton>();
        }

        /// <summary>
        /// The hover marker follows the sender when it is a Button under the mouse, otherwise any
        /// button under the mouse, otherwise the active button, in which case it is hidden. The
        /// permanent marker slides to the active button over 200 ms, and it is hidden when there is
        /// neither a hovered nor an active button.
        /// </summary>
        private void AnimateMainNavigationSliders(object sender)
        {
            if (_permanentSelectedPageMarker == null || _hoverSelectedPageMarker == null) return;
            if (_permanentSelectedPageMarkerStoryboard == null || _hoverSelectedPageMarkerStoryboard == null) return;

            // Single() expects the one animation and key frame created by
            // PrepareMenuMarkerStoryboard.
            var permanentTimeline = _permanentSelectedPageMarkerStoryboard.Children.OfType<DoubleAnimationUsingKeyFrames>().Single();
            var permanentTarget = permanentTimeline.KeyFrames.Cast<SplineDoubleKeyFrame>().Single();

            var hoverTimeline = _hoverSelectedPageMarkerStoryboard.Children.OfType<DoubleAnimationUsingKeyFrames>().Single();
            var hoverTarget = hoverTimeline.KeyFrames.Cast<SplineDoubleKeyFrame>().Single();

            var currentButton = sender as Button;
            if (currentButton == null || !currentButton.IsMouseOver)
            {
                currentButton = _navigationButtons.FirstOrDefault(t => t.IsMouseOver);
            }

            bool isRunning = false;

            var runningOrSelected = _navigationButtons.FirstOrDefault(t => t.IsActive);
            if (currentButton == null)
            {
                currentButton = runningOrSelected;
                _hoverSelectedPageMarker.Visibility = Visibility.Hidden;
            }
            else
            {
                var button = sender as Button;
                // A hidden hover marker jumps straight to the button's offset with a zero key time
                // before it is shown, so it appears in place instead of sliding from an old
                // position; isRunning then skips the 200 ms retarget below.
                if (button != null && _hoverSelectedPageMarker.Visibility != Visibility.Visible)
                {
                    var y = button.TranslatePoint(new Point(), _navigationButtonPanel).Y;
                    ((TranslateTransform) _hoverSelectedPageMarker.RenderTransform).Y = y;
                    hoverTarget.Value = y;
                    hoverTarget.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0));
                    _hoverSelectedPageMarker.BeginStoryboard(_hoverSelectedPageMarkerStoryboard);
                    isRunning = true;

                    _hoverSelectedPageMarker.Visibility = Visibility.Visible;
                }
            }

            if (currentButton == null)
            {
                _permanentSelectedPageMarker.Visibility = Visibility.Hidden;
                return;
            }

            _permanentSelectedPageMarker.Visibility = Visibility.Visible;

            if (runningOrSelected != null)
            {
                // The offset is measured from the button's nearest StackPanel ancestor, and the
                // marker slides there over 200 ms.
                permanentTarget.Value = runningOrSelected.TranslatePoint(new Point(), runningOrSelected.FindParent<StackPanel>()).Y;
                permanentTarget.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(200));
            }
            if (!isRunning)
            {
                hoverTarget.Value = currentButton.TranslatePoint(new Point(), currentButton.FindParent<StackPanel>()).Y;
                hoverTarget.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(200));
            }

            // Both storyboards restart, so each marker moves from its current position to its new
            // target.
            _permanentSelectedPageMarker.BeginStoryboard(_permanentSelectedPageMarkerStoryboard);
            _hoverSelectedPageMarker.BeginStoryboard(_hoverSelectedPageMarkerStoryboard);
        }


        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            // The tray menu's Restore item uses the same command as the tray icon.
            RestoreFromTray.Execute(null);
        }

        private void ExitTrayMenu_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CommandBinding_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not a PresetViewModel arrives at the view model's preset-play
            // command as null.
            _launcherViewModel.PlayDayZWithPreset.Execute(e.Parameter as PresetViewModel);
        }
    }
}
