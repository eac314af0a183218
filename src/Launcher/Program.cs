/*
 * Entry point of the launcher. It installs an assembly resolver and crash handlers, prunes old log
 * files and configures log4net. It then uses the command line to decide whether to relaunch
 * elevated, start the game directly, or show the WPF GUI. Dependent assemblies are probed in a
 * Launcher subfolder next to the executable, and every resolution attempt is recorded so crash
 * reports can include it. Main attaches the resolver before calling any method that references
 * those assemblies, which is why the work is split into RunLauncher and its callees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using log4net;
using Launcher.Properties;
using Utils;
using DateTime = System.DateTime;
using TaskCanceledException = System.Threading.Tasks.TaskCanceledException;

namespace Launcher
{
  internal class Program
  {
    private static readonly ILog Logger = LogManager.GetLogger(typeof (Program));

    /// <summary>
    /// Grows for the life of the process, with one entry per resolve request. Its text is attached
    /// to every crash report.
    /// </summary>
    private static readonly StringBuilder AssemblyResolutionLog = new StringBuilder();


    /// <summary>
    /// These fields are never read. StartGui assigns each one a type from a distinct assembly,
    /// which keeps a reference to that assembly in this code.
    /// </summary>
    private static Type _sharedResourcesType;
    private static Type _utilsType;
    private static Type _presentationCoreType;
    private static Type _presentationFrameworkType;
    private static Type _presentationUIType;
    private static Type _uiAutomationType;
    private static Type _uiAutomationProviderType;
    private static Type _windowsBaseType;

    [STAThread]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void Main(string[] args)
    {
      AppDomain currentDomain = AppDomain.CurrentDomain;
      // Registered before anything touches a type from the Launcher subfolder, because the runtime
      // raises this event only for assemblies it cannot find by itself.
      currentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;
      currentDomain.UnhandledException += HandleUnhandledException;

      TaskScheduler.UnobservedTaskException += HandleUnobservedException;

      RunLauncher();
    }

    /// <summary>
    /// NoInlining keeps this body out of Main. The JIT therefore compiles it, and loads the
    /// assemblies it references, only after Main has attached the resolver.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RunLauncher()
    {
      try
      {
        // Deletes files in the launcher's log folder whose extension is a date in yyyy-MM-dd form
        // or is rpt; all other files are kept. A missing folder makes GetFiles throw, and the
        // catch only traces that.
        string[] logFiles =
          Directory.GetFiles(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DayZ Launcher",
              "Logs"), "*.*");
        foreach (string logFile in logFiles)
        {
          CultureInfo ci = new CultureInfo("en-US");
          string extension = (Path.GetExtension(logFile) ?? "").TrimStart('.');
          DateTime datetime;
          if (DateTime.TryParseExact(extension, "yyyy-MM-dd", ci, DateTimeStyles.None, out datetime) ||
              extension == "rpt")
          {
            File.Delete(logFile);
          }
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex);
      }

      try
      {
        string currentAssemblyDir = Path.GetDirectoryName(typeof (Program).Assembly.Location);
        if (currentAssemblyDir != null)
        {
          string loggerXmlPath = Path.Combine(currentAssemblyDir, "Launcher", "logger.xml");
          // ConfigureAndWatch also reloads the configuration whenever logger.xml changes while the
          // launcher runs.
          if (File.Exists(loggerXmlPath))
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(loggerXmlPath));
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex);
      }

      HandleCommandLine();
    }

    private static Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs e)
    {
      // Resolution runs first so the log entry can say where the assembly was loaded from.
      Assembly assembly = ResolveAssembly(e);

      AssemblyResolutionLog.AppendFormat("Resolving {0}", e.Name).AppendLine();
      if (e.RequestingAssembly == null)
        AssemblyResolutionLog.AppendFormat("    requested by: unknown").AppendLine();
      else
        AssemblyResolutionLog.AppendFormat("    requested by: {0} in {1}", e.RequestingAssembly, e.RequestingAssembly.Location).AppendLine();
      if (assembly != null)
        AssemblyResolutionLog.AppendFormat("    resolved to: {0} in {1}", assembly, assembly.Location).AppendLine();
      else
        AssemblyResolutionLog.AppendFormat("    not resolved").AppendLine();
      AssemblyResolutionLog.AppendLine();

      return assembly;
    }

    private static Assembly ResolveAssembly(ResolveEventArgs e)
    {
      try
      {
        string rootFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        if (rootFolder == null)
          return null;

        string libFolderPath = Path.Combine(rootFolder, "Launcher");
        if (!Directory.Exists(libFolderPath))
          return null;

        // Only the simple name and the culture are used for probing. Version and public key token
        // play no part.
        AssemblyName name = new AssemblyName(e.Name);

        // Probe order, where the first existing file wins: culture folder, culture folder with a
        // per-assembly subfolder, Launcher itself, a per-assembly subfolder, then the same two
        // under en-US. For Foo.resources with culture de-DE, the first probe is
        // Launcher\de-DE\Foo.resources.dll.
        if (name.CultureInfo != null && !string.IsNullOrWhiteSpace(name.CultureInfo.Name))
        {
          string path6 = Path.Combine(libFolderPath, name.CultureInfo.Name, name.Name + ".dll");
          if (File.Exists(path6))
            return Assembly.UnsafeLoadFrom(path6);

          path6 = Path.Combine(libFolderPath, name.CultureInfo.Name, name.Name, name.Name + ".dll");
          if (File.Exists(path6))
            return Assembly.UnsafeLoadFrom(path6);
        }

        string path5 = Path.Combine(libFolderPath, name.Name + ".dll");
        if (File.Exists(path5))
          return Assembly.UnsafeLoadFrom(path5);

        path5 = Path.Combine(libFolderPath, name.Name, name.Name + ".dll");
        if (File.Exists(path5))
          return Assembly.UnsafeLoadFrom(path5);

        path5 = Path.Combine(libFolderPath, "en-US", name.Name + ".dll");
        if (File.Exists(path5))
          return Assembly.UnsafeLoadFrom(path5);

        path5 = Path.Combine(libFolderPath, "en-US", name.Name, name.Name + ".dll");
        if (File.Exists(path5))
          return Assembly.UnsafeLoadFrom(path5);
      }
      catch (Exception)
      {
      }
      // Returning null, including after any exception above, leaves the runtime to raise its usual
      // load failure.
      return null;
    }

    private static void HandleUnobservedException(object sender, UnobservedTaskExceptionEventArgs e)
    {
      // The report includes the assembly resolution log gathered so far.
      SimpleCrashLogger.SaveCrashReport("Unobserved Exception", e.Exception,
        AssemblyResolutionLog.ToString());

      if (e.Exception != null)
        LowLevelMessageBox.ShowError("Unexpected error occured:\n" + e.Exception.Message +
                                     "\n\nDetails are stored in a text file on your desktop.");
    }

    private static void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // Cancellation exceptions produce neither a report nor a message box.
      if (e.ExceptionObject is TaskCanceledException || e.ExceptionObject is OperationCanceledException)
        return;

      SimpleCrashLogger.SaveCrashReport("Unhandled Exception", e.ExceptionObject,
        AssemblyResolutionLog.ToString());

      Exception exception = (e.ExceptionObject as Exception);
      if (exception != null)
        LowLevelMessageBox.ShowError("Unexpected error occured:\n" + exception.Message +
                                     "\n\nDetails are stored in a text file on your desktop.");
    }

    /// <summary>
    /// Process commandLineParameters as early as possible; Only then start GUI, if needed
    /// </summary>
    private static void HandleCommandLine()
    {
      bool appStarted = false;

      try
      {
        DayZStyleCommandLineToArgsParser dayZStyleCommandLineToArgsParser = new DayZStyleCommandLineToArgsParser();
        List<string> cmdLineParametersWithExe =
          dayZStyleCommandLineToArgsParser.ParseCommandLine(Environment.CommandLine).ToList();
        List<string> cmdLineParametersWithoutExe = cmdLineParametersWithExe.Skip(1).ToList();

        LauncherCommandParametersProcessor paramProcessor = new LauncherCommandParametersProcessor();

        ICommandParameters commandLine = paramProcessor.Parse(cmdLineParametersWithoutExe);

        // Runs before any branch. When it starts an elevated copy, this instance exits at once.
        if (ElevateToSteamLevel(cmdLineParametersWithExe))
          return;

        if (commandLine.IsPresentNoLauncher)
        {
          // expecting connection and game start
          bool containsServerConnectionParameter =
            CmdLineParametersHelper.ParametersContainsServerParameter(commandLine.NonLauncherParameters);

          bool hasUseBattleEyeParameter = commandLine.IsUseBattleEyeParameterPresent;
          bool showBeEula;

          try
          {
            // Reading settings can throw, for example when the user configuration is damaged.
            // Falling back to true behaves as if the EULA were still to be shown.
            showBeEula = Settings.Default.ShowBeEULA;
          }
          catch (Exception)
          {
            showBeEula = true;
          }

          // The GUI is used only when all three hold: the BattlEye parameter is set, there is no
          // server parameter, and showBeEula is true. For example, with a server parameter present
          // the game starts directly even when showBeEula is true.
          if (hasUseBattleEyeParameter && !containsServerConnectionParameter && showBeEula)
            StartGui(InitArgs.FromParameter(commandLine)); // GUI will check parameters and start the game
          else
          {
            GameLocator gameLocator =
              new GameLocator(new GameLocatorSettingsFactory());
            GameExecutor gameStarter = new GameExecutor(gameLocator);
            gameStarter.RunGame(commandLine.NonLauncherParameters, hasUseBattleEyeParameter,
              BattlEyeLogMode.DisplayConsoleWindow);
          }
        }
        else
        {
          EmergencyHandler.CheckAppConfig();
          InitArgs args = commandLine.HasNoParameter || commandLine.HasOnlyRestartCommand
            ? InitArgs.Default()
            : InitArgs.FromParameter(commandLine);

          appStarted = true;
          StartGui(args);
        }
      }
      catch (Exception)
      {
        // Failures in parsing, elevation or the direct game start arrive here with appStarted
        // still false, and they open the default GUI instead. Failures after appStarted is set,
        // inside the running GUI, are rethrown to the unhandled-exception handler.
        if (!appStarted)
          StartGui(InitArgs.Default());
        else
          throw;
      }
    }

    private static bool ElevateToSteamLevel(List<string> cmdLineParametersWithExe)
    {
      try
      {
        List<Process> steamProcesses =
          Process.GetProcesses().Where(t => string.Equals(t.ProcessName, "steam", StringComparison.InvariantCultureIgnoreCase)).ToList();

        if (!steamProcesses.Any())
          return false;

        // True only when every steam process refuses access to its handle, as IsElevated reports.
        // An empty list was ruled out above, where All would otherwise return true.
        bool isAnySteamProcessUsingLowPrivileges = steamProcesses.All(IsElevated);
        // The restartAsPriviledged token marks a copy that has already been relaunched, so that
        // copy is not relaunched again.
        if (!isAnySteamProcessUsingLowPrivileges)
          return false;

        else if (cmdLineParametersWithExe.Contains("restartAsPriviledged", StringComparer.InvariantCultureIgnoreCase))
          return false;

        try
        {
          // Relaunches the same executable through the shell's runas verb, with restart and the
          // marker token placed before the original arguments.
          ProcessStartInfo startInfo = new ProcessStartInfo
          {
            FileName = cmdLineParametersWithExe[0],
            Arguments = "restart restartAsPriviledged " + string.Join(" ", cmdLineParametersWithExe.Skip(1)),
            Verb = "runas",
            UseShellExecute = true,
          };

          Process.Start(startInfo);
        }
        catch (Win32Exception)
        {
          // A Win32Exception here includes the user declining the elevation prompt. The launcher
          // then carries on unelevated.
          return false;
        }

        // True tells HandleCommandLine to stop and leave the work to the elevated copy.
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    public static bool IsElevated(Process process)
    {
      try
      {
        // Reading Handle opens the process. Only the access-denied error (5) counts as elevated;
        // success or any other Win32 error returns false. Exceptions of other kinds reach the
        // outer catch in ElevateToSteamLevel, which also returns false.
        IntPtr processHandle = process.Handle;
      }
      catch (Win32Exception ex)
      {
        const int ERROR_ACCESS_DENIED = 5;
        if (ex.NativeErrorCode == ERROR_ACCESS_DENIED) //means the process runs with higher privileges than the launcher
        {
          return true;
        }
      }

      return false;
    }

    private static void StartGui(InitArgs param)
    {
      _sharedResourcesType = typeof (SharedResources.ApplicationBase); // .dll reference - need for self contained build
      _utilsType = typeof (LoggerUtils); // .dll reference - need for self contained build

      _presentationCoreType = typeof (System.Windows.Clipboard); // .dll reference - need for self contained build
      _presentationFrameworkType = typeof (Microsoft.Win32.FileDialog); // .dll reference - need for self contained build
      _presentationUIType = typeof (System.Windows.Documents.FlowDocument); // .dll reference - need for self contained build
      _uiAutomationType = typeof (System.Windows.Automation.AutomationEvent); // .dll reference - need for self contained build
      _uiAutomationProviderType = typeof (System.Windows.Automation.Provider.IDockProvider); // .dll reference - need for self contained build

      _windowsBaseType = typeof (PresentationTraceLevel); // .dll reference - need for self contained build


      // Run blocks on the WPF message loop until the application shuts down, so this call returns
      // only when the GUI closes.
      App program = new App(param);
      program.InitializeComponent();
      program.Run();
    }
  }
}
