/*
 * Startup and shutdown of the WPF launcher application. The constructor applies the saved UI
 * language and subscribes to the exit and second-instance events. OnStartup then enforces a single
 * instance and reloads both settings stores, restarting the process if the configuration is
 * corrupt. It also checks for hardware-acceleration blockers beside the executable and registers
 * serializer known types. Finally it either runs the game directly or shows MainWindow.
 * DisableSingleInstance is called before every restart path and in OnExit, and App_Exit persists
 * settings such as LastRun and any fallback language.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Launcher.Extensions;
using Launcher.Properties;
using SharedResources;
using Utils;
using Utils.IO;
using Application = System.Windows.Application;

namespace Launcher
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : ApplicationBase, IApp
    {
        public App(InitArgs initArgs) : base("DayZ Launcher", "bis_dayz3Launcher")
        {
            _initArgs = initArgs;
            // Runs before OnStartup on the same thread, so the main window built there already
            // sees the chosen CurrentUICulture.
            SetCulture();

            Exit += App_Exit;
            AnotherInstanceAlreadyRunning += App_AnotherInstanceAlreadyRunning_CheckServerInvite;
            Logger.Info("WELCOME TO GAME LAUNCHER");
            Logger.InfoFormat("Version: {0}", GetVersion());
        }

        /// <summary>
        /// Raised in this process when another instance is detected. It asks that instance to take
        /// focus, then lets SteamInviteHandler process any invite. Failures are only logged, so a
        /// broken connection does not stop startup.
        /// </summary>
        private void App_AnotherInstanceAlreadyRunning_CheckServerInvite(object sender, InstanceAlreadyRunningEventArgs args)
        {
            try
            {
                Logger.Info("Handling Steam invite...");
                var comClient = new LauncherComClient();
                comClient.Connect(".");
                comClient.SendFocus();
                SteamInviteHandler.CheckAndHandle();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            DisableSingleInstance();
            base.OnExit(e);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            Logger.Info("App startup...");

            var cmdLineArgsSplit = Environment.GetCommandLineArgs();

            // Runs before the settings are loaded, so a second instance is detected before any
            // configuration is read.
            EnsureOneInstance();

            Logger.Info("Loading .NET settings...");
            try
            {
                Settings.Default.Reload();
                Settings.Default.Properties.OfType<SettingsProperty>().Select(t => t.Name + " = " + Settings.Default[t.Name]).ToList();

                PresetSettings.Default.Reload();
                PresetSettings.Default.Properties.OfType<SettingsProperty>().Select(t => t.Name + " = " + PresetSettings.Default[t.Name]).ToList();
            }
            catch (ConfigurationException ex)
            {
                // The file name is taken from the inner ConfigurationException when there is one,
                // otherwise from the outer exception, and may still be null.
                var filepath = (ex.InnerException as ConfigurationException)?.Filename ?? ex.Filename;

                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.ConfigurationCorruptedEarly);
                try
                {
                    // Only a file ending in user.config is deleted, so other configuration files
                    // stay in place. A failed delete is logged, but the restart below still
                    // happens.
                    if (filepath != null && filepath.EndsWith("user.config"))
                        File.Delete(filepath);
                }
                catch (Exception wtf)
                {
                    Logger.Fatal(wtf);
                }

                DisableSingleInstance();
                // Restarts with the original arguments joined by spaces and exits with the
                // InvalidConfigForcedRestart code, so none of the startup below runs with the
                // broken settings.
                Current.RestartAndExit(string.Join(" ", e.Args), (int)LauncherExitCodes.InvalidConfigForcedRestart);
            }

            // Element 0 of GetCommandLineArgs is the executable path, and its directory is where
            // blockers are looked for.
            var file = new FileInfo(cmdLineArgsSplit[0]);
            if (IsHwAccelerationBlockerPresent(file))
            {
                _initArgs.DisableHwAcceleration = true;
                Logger.InfoFormat("Disable hardware acceleration flag is set. WPF hardware acceleration will be disabled.");
            }


            Logger.Info("Setup serialization helper...");
            JsonSerializerHelper.KnownTypes.AddRange(SerializationHelper.GetKnownTypes());

            Logger.Info("Base app startup...");
            base.OnStartup(e);

            // Skips the launcher window entirely. OnExplicitShutdown keeps the app alive after the
            // EULA dialog closes, so the game can still be started. Shutdown is then called on
            // both success and failure.
            if (_initArgs.NoLauncherUseBE)
            {
                Logger.Info("Showing BE EULA and skipping Launcher...");
                try
                {
                    new RenderFacade().SetSotwareRenderMode();
                    ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
                    // Whatever the user answers, the result is forwarded to RunGame rather than
                    // stopping here.
                    var beAccepted = BattlEyeEulaHelper.ShowBattlEyeEula(null, false, true);
                    var gameExecutor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
                    gameExecutor.RunGame(_initArgs.ExtraCommandLineArgs, beAccepted, BattlEyeLogMode.DisplayConsoleWindow);
                    Shutdown();
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    Shutdown();
                }
            }
            else
            {
                Logger.Info("Going to construct app window...");
                MainWindow = new MainWindow(_initArgs);
                MainWindow.Show();
            }
        }

        /// <summary>
        /// Both config values are semicolon-separated names relative to the executable directory,
        /// and a null value counts as empty. RemoveEmptyEntries drops blanks, so "a.dat;;cache"
        /// checks just "a.dat" and "cache". Files are checked before directories, and the first
        /// match returns true. An exception on one entry is logged and that entry is skipped.
        /// </summary>
        private bool IsHwAccelerationBlockerPresent(FileInfo appExecutable)
        {
            var appExecutableDirectory = appExecutable.Directory;
            System.Diagnostics.Trace.Assert(appExecutableDirectory != null, "Application directory information is missing.");

            var blockingFilesSplit = (Launcher.Configuration.Config.HwaBlockingFiles ?? "");
            var blockingDirectoriesSplit = (Launcher.Configuration.Config.HwaBlockingDirectories ?? "");

            var blockingFiles = blockingFilesSplit.Split(FileSystemEntrySeparators, StringSplitOptions.RemoveEmptyEntries);
            foreach (var blockingFile in blockingFiles)
            {
                try
                {
                    var blocker = Path.Combine(appExecutableDirectory.FullName, blockingFile);
                    if (File.Exists(blocker))
                    {
                        Logger.InfoFormat("Blocker for HW acceleration has been found: {0}", blocker);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            var blockingDirs = blockingDirectoriesSplit.Split(FileSystemEntrySeparators, StringSplitOptions.RemoveEmptyEntries);
            foreach (var blockingDir in blockingDirs)
            {
                try
                {
                    var blocker = Path.Combine(appExecutableDirectory.FullName, blockingDir);
                    if (Directory.Exists(blocker))
                    {
                        Logger.InfoFormat("Blocker for HW acceleration has been found: {0}", blocker);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            return false;
        }

        private void CurrentDomain_UnhandledException_ShowWindow(object sender, UnhandledExceptionEventArgs e)
        {
            ShowUnhandledExceptionWindow(e.ExceptionObject);
        }

        private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            ShowUnhandledExceptionWindow(e.Exception);
        }

        /// <summary>
        /// Dispatcher.Invoke runs the dialog on the UI thread and blocks the calling thread until
        /// the dialog closes. A null exception object shows nothing.
        /// </summary>
        private void ShowUnhandledExceptionWindow(object exceptionObject)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (exceptionObject != null)
                {
                    var wnd = new UnhandledExceptionWindow(exceptionObject.ToString());
                    wnd.ShowDialog();
                }
            }));
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                // LastRun is stored as twenty seconds before the actual exit time. A failed save
                // is logged and does not block exit.
                Settings.Default.LastRun = DateTime.Now.AddSeconds(-20);
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The stored language is lowercased before lookup. If no culture is found, or the lookup
        /// throws, the fallback culture is applied instead. A failure in the fallback is only
        /// logged, so the constructor never throws from here.
        /// </summary>
        private void SetCulture()
        {
            try
            {
                var lang = Settings.Default.CurrentLanguage.ToLowerInvariant();
                if (!SetCulture(lang))
                {
                    Logger.WarnFormat("GetSpecificCulture is null. Setting to english. [lang]={0}", lang);
                    SetFallbackCulture();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error occured while setting UI thread culture.");
                Logger.Error(e);
                try
                {
                    SetFallbackCulture();
                }
                catch (Exception ee)
                {
                    Logger.Error("Error occured while setting UI thread fallback culture.");
                    Logger.Error(ee);
                }
            }
        }

        private void SetFallbackCulture()
        {
            // This overwrites the stored CurrentLanguage, so the fallback is persisted when
            // App_Exit saves settings.
            var lang = Settings.Default.CurrentLanguage = "english".UppercaseFirst();
            SetCulture(lang);
        }

        /// <summary>
        /// The thread's UI culture changes only when Localization finds a culture. The return value
        /// tells the caller whether to fall back.
        /// </summary>
        private bool SetCulture(string lang)
        {
            var culture = Localization.GetSpecificCulture(lang);
            if (culture != null)
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;

            return culture != null;
        }

        private readonly InitArgs _initArgs;
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(App));
        private const string ConfigHwaBlockingFiles = "HwaBlockingFiles";
        private const string ConfigHwaBlockingDirectories = "HwaBlockingDirectories";
        private static readonly char[] FileSystemEntrySeparators = new[] { ';' };

        public string GetVersion()
        {
            try
            {
                var version = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetAssembly(GetType()).Location).FileVersion);
                return $"{version.Major}.{version.Minor}.{version.Build * 1000 + version.Revision}";
            }
            catch (Exception e)
            {
                return "Unable to get version: " + e.Message;
            }
        }

        /// <summary>
        /// Single-instance mode is dropped first, so the new process is not blocked by this one.
        /// </summary>
        public void Restart()
        {
            DisableSingleInstance();
            Current.Restart();
        }

        protected override void LogAdditionalStartupInfo(log4net.ILog logger)
        {
            base.LogAdditionalStartupInfo(logger);

            try
            {
                // The relative path resolves against the current working directory, not the
                // executable directory.
                if (File.Exists("steam_appid.txt"))
                {
                    var text = File.ReadAllText("steam_appid.txt");
                    Logger.InfoFormat("Steam App Id in file: '{0}'", text);
                }
                else
                {
                    Logger.InfoFormat("Steam App Id file not found");
                }

                // An unset variable is logged as "-". Any I/O error in this block is logged as a
                // warning only.
                Logger.InfoFormat("SteamAppId environment variable: '{0}'", Environment.GetEnvironmentVariable("SteamAppId") ?? "-");
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Error detecting current app id: {0}", e);
            }
        }
    }
}
