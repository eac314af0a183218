/*
 * Tests game launching and the building of its command lines. The three process tests write shell
 * scripts named after the game executables into a temporary folder, make it the current folder for
 * GameExecutor, and await its events through TaskCompletionSources with ten-second timeouts. The
 * remaining tests cover parameter definitions bound to a Settings instance through
 * AppSettingsValueAdapter, the launcher's argument parser, the log archive, the crash report text
 * and command-line splitting. Every test class in the "current folder" collection runs without
 * parallelization, because changing the process-wide current folder would otherwise disturb other
 * tests running at the same moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Reporting;
using Launcher.ViewModels;
using Launcher.ViewModels.Parameters;
using Utils;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// DisableParallelization keeps this collection from running in parallel with other
    /// collections, not only within itself.
    /// </summary>
    [CollectionDefinition("current folder", DisableParallelization = true)]
    public class CurrentFolderCollection { }

    [Collection("current folder")]
    public class GameTests
    {
        [Fact]
        public async Task NoLauncherStartsTheGameFoundInTheCurrentFolderWithTheGameArguments()
        {
            var gameFolder = Directory.CreateTempSubdirectory("dayz").FullName;
            var game = Path.Combine(gameFolder, "DayZ_x64.exe");
            // The script writes each argument on its own line to args.txt beside itself, stays
            // alive for a second, then exits with code 3.
            Script(game, "printf '%s\\n' \"$@\" > \"$(dirname \"$0\")/args.txt\"\nsleep 1\nexit 3");
            // The parser has to keep the quoted name argument, which contains a space, as a single
            // argument.
            var launcherArgs = new DayZStyleCommandLineToArgsParser().ParseCommandLine("-noLauncher \"-name=Survivor Joe\" -mod=@CF -window");
            // The processor splits the launcher's own -noLauncher switch from the arguments meant
            // for the game.
            var commandLine = new LauncherCommandParametersProcessor().Parse(launcherArgs);

            var previousFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(gameFolder);
            try
            {
                var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
                var exited = new TaskCompletionSource<int>();
                var running = new TaskCompletionSource<bool>();
                // TrySetResult keeps only the first value if an event fires again, where SetResult
                // would throw.
                executor.IsGameRunningChanged += (sender, e) => running.TrySetResult(e.State);
                executor.GameProcessExited += (sender, e) => exited.TrySetResult(e.ExitCode);

                Assert.True(commandLine.IsPresentNoLauncher);
                // false starts the game directly rather than through the BE launcher.
                Assert.Equal(RunError.Ok, executor.RunGame(commandLine.NonLauncherParameters, false, BattlEyeLogMode.DisplayConsoleWindow));
                // WaitAsync throws TimeoutException if the event has not come within ten seconds,
                // which fails the test.
                Assert.True(await running.Task.WaitAsync(TimeSpan.FromSeconds(10)));
                // The script's exit code 3 must come through GameProcessExited unchanged.
                Assert.Equal(3, await exited.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // The current folder is restored even when an assertion fails.
                Directory.SetCurrentDirectory(previousFolder);
            }
            // -noLauncher is not passed on, and the name argument arrives as one argument with its
            // space and without quotes.
            Assert.Equal(new[] { "-name=Survivor Joe", "-mod=@CF", "-window" }, File.ReadAllLines(Path.Combine(gameFolder, "args.txt")));
        }

        [Fact]
        public async Task WithBattlEyeTheBattlEyeLauncherStartsTheGameAndItsStatesAreReported()
        {
            var gameFolder = Directory.CreateTempSubdirectory("dayz-be").FullName;
            Script(Path.Combine(gameFolder, "DayZ_x64.exe"), "exit 0");
            // This script records its own arguments and prints bytes, and GameExecutor must read
            // them as the three statuses asserted below.
            Script(Path.Combine(gameFolder, "DayZ_BE.exe"), "printf '%s\\n' \"$@\" > \"$(dirname \"$0\")/args.txt\"\nprintf '\\000\\003\\013\\013blocked.dll'");

            var previousFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(gameFolder);
            try
            {
                var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
                var states = new List<BattlEyeEventArgs>();
                var ended = new TaskCompletionSource<bool>();
                executor.BattlEyeStatusChanged += (sender, e) => states.Add(e);
                // BattlEyeProcessChanged fires both when the process starts and when it ends, so
                // only the change to null completes the wait.
                executor.BattlEyeProcessChanged += (sender, e) => { if (executor.BattlEyeProcess == null) ended.TrySetResult(true); };

                // true runs the game through the DayZ_BE.exe script, and ReportStatusToOutput
                // makes the executor read statuses from that script's output.
                Assert.Equal(RunError.Ok, executor.RunGame("-window", true, BattlEyeLogMode.ReportStatusToOutput));
                await ended.Task.WaitAsync(TimeSpan.FromSeconds(10));

                // The statuses must arrive in this order.
                Assert.Equal(new[] { BattlEyeStatusCode.InstallingService, BattlEyeStatusCode.Starting, BattlEyeStatusCode.FileLoadingBlocked }, states.Select(t => t.Code));
                // The third status carries the file name as its only message.
                Assert.Equal(new[] { "blocked.dll" }, states[2].Messages);
            }
            finally
            {
                Directory.SetCurrentDirectory(previousFolder);
            }
            // The BE launcher script receives "0", "1", "1", "-exe" and the game executable's name
            // in front of the game arguments.
            Assert.Equal(new[] { "0", "1", "1", "-exe", "DayZ_x64.exe", "-window" }, File.ReadAllLines(Path.Combine(gameFolder, "args.txt")));
        }

        [Fact]
        public async Task ABattlEyeMessageCutShortEndsTheStatusReading()
        {
            var gameFolder = Directory.CreateTempSubdirectory("dayz-be").FullName;
            Script(Path.Combine(gameFolder, "DayZ_x64.exe"), "exit 0");
            // This output is shorter than a complete message.
            Script(Path.Combine(gameFolder, "DayZ_BE.exe"), "printf '\\013\\020blocked'");

            var previousFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(gameFolder);
            try
            {
                var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
                var states = new List<BattlEyeStatusCode>();
                var ended = new TaskCompletionSource<bool>();
                executor.BattlEyeStatusChanged += (sender, e) => states.Add(e.Code);
                executor.BattlEyeProcessChanged += (sender, e) => { if (executor.BattlEyeProcess == null) ended.TrySetResult(true); };

                Assert.Equal(RunError.Ok, executor.RunGame("-window", true, BattlEyeLogMode.ReportStatusToOutput));
                await ended.Task.WaitAsync(TimeSpan.FromSeconds(10));

                // Only one status may be reported, and reading must end without error so the
                // process-ended event still arrives.
                Assert.Equal(new[] { BattlEyeStatusCode.FileLoadingBlocked }, states);
            }
            finally
            {
                Directory.SetCurrentDirectory(previousFolder);
            }
        }

        private static void Script(string path, string body)
        {
            // The shebang line lets a Unix system run the file through sh, and the execute bit set
            // below is also required there.
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        [Fact]
        public void ParameterSetAndLoadedModsMakeTheGameCommandLine()
        {
            // Port is off, so no -port argument may come from the parameter definitions.
            var settings = new Launcher.Properties.Settings { Window = true, Name = true, NameValue = "Survivor Joe", Mod = true, ModValue = "@CF", Port = false };
            var group = new ParameterGroup("Basic", "basic");
            var parameters = new IBasicParameterDefinition[]
            {
                new FolderListParameterDefinition(group, Adapter(settings, s => s.Mod), Adapter(settings, s => s.ModValue)) { CommandLineParameter = "mod", FolderListSeparator = ";" },
                new BasicParameterDefinition(group, Adapter(settings, s => s.Window)) { CommandLineParameter = "window" },
                new TextValueParameterDefinition(group, Adapter(settings, s => s.Name), Adapter(settings, s => s.NameValue)) { CommandLineParameter = "name" },
                new IntegerValueParameterDefinition(group, Adapter(settings, s => s.Port), Adapter(settings, s => s.PortValue)) { CommandLineParameter = "port" },
            };
            // CanProcessMods lets the loaded mods be appended to the mod list; the proxy supplies
            // one mod folder.
            var processor = new GameParameterProcessor(LoadedMods.With(@"C:\Games\DayZ\!Workshop\@Trader Mod")) { CanProcessMods = true };

            var commandLine = processor.ProcessParameters(new GameParameterProcessorContext
            {
                ParameterProvider = Parameters(settings, parameters),
                DirectConnectIpAddress = "127.0.0.1",
                DirectConnectPort = 2402
            }, GameLauncherInvocationSource.JoinServer);

            // Worked example: "@CF" joined by ";" with the loaded mod's path, quoted as a whole
            // because the path has a space. The order is window, name, mod, then -connect and
            // -port from the direct-connect fields, not the order in which the definitions are
            // listed.
            Assert.Equal("-window \"-name=Survivor Joe\" \"-mod=@CF;C:\\Games\\DayZ\\!Workshop\\@Trader Mod\" -connect=127.0.0.1 -port=2402", commandLine);
            // ForceVanilla leaves out every mod, and without a direct-connect address no -connect
            // or -port is added.
            Assert.Equal("-window \"-name=Survivor Joe\"", processor.ProcessParameters(
                new GameParameterProcessorContext { ParameterProvider = Parameters(settings, parameters), ForceVanilla = true }, GameLauncherInvocationSource.PlayButtonVanilla));
        }

        [Fact]
        public void IntegerParameterKeepsItsValueWhenTheTextIsNoNumber()
        {
            var settings = new Launcher.Properties.Settings { Port = true, PortValue = 2302 };
            var port = new IntegerValueParameterDefinition(new ParameterGroup("Client", "client"), Adapter(settings, s => s.Port), Adapter(settings, s => s.PortValue)) { CommandLineParameter = "port" };

            // "23o2" holds a letter and is no number, so the bound setting keeps 2302.
            port.Value = "23o2";
            Assert.Equal(2302, settings.PortValue);
            port.Value = "2402";
            // A valid number is stored, and ToString renders the definition as "-port=2402".
            Assert.Equal("-port=2402", port.ToString());
        }

        [Fact]
        public void LauncherOnlyRestartArgumentsOpenTheWindowAndAreNotPassedToTheGame()
        {
            // "restart" and "restartAsPriviledged" are launcher-only commands, so nothing is left
            // to pass to the game.
            var restart = new LauncherCommandParametersProcessor().Parse(new List<string> { "restart", "restartAsPriviledged" });
            var withGameArgs = new LauncherCommandParametersProcessor().Parse(new List<string> { "restart", "-useBE", "-window" });

            Assert.True(restart.RunUIWithoutArgs);
            Assert.True(restart.HasOnlyRestartCommand);
            Assert.Equal("", restart.NonLauncherParameters);
            Assert.False(withGameArgs.RunUIWithoutArgs);
            Assert.True(withGameArgs.IsUseBattleEyeParameterPresent);
            // -useBE is recognized and consumed, so only -window reaches the game.
            Assert.Equal("-window", withGameArgs.NonLauncherParameters);
        }

        [Fact]
        public void LogArchivePacksTheLogFoldersAndFilesEvenWhileALogIsOpen()
        {
            var root = Directory.CreateTempSubdirectory("logs").FullName;
            var gameLogs = Directory.CreateDirectory(Path.Combine(root, "DayZ")).FullName;
            File.WriteAllText(Path.Combine(gameLogs, "DayZ_x64_2026.rpt"), "Error: out of memory");
            var beLog = Path.Combine(root, "BELauncher.log");
            File.WriteAllText(beLog, "BattlEye started");
            var output = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;

            string archivePath;
            // The open handle shares read and write access, so the generator has to read a file
            // that another handle keeps open. The path that does not exist adds nothing to the
            // archive.
            using (var open = new FileStream(beLog, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                archivePath = new LogArchiveGenerator(new[] { gameLogs, beLog, Path.Combine(root, "missing") }, output).Generate();

            Assert.Equal(output, Path.GetDirectoryName(archivePath));
            using (var zip = ZipFile.OpenRead(archivePath))
            {
                // A folder's files are stored under the folder's name with forward slashes, and a
                // single file sits at the archive's root.
                Assert.Equal(new[] { "BELauncher.log", "DayZ/DayZ_x64_2026.rpt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                using (var reader = new StreamReader(zip.GetEntry("DayZ/DayZ_x64_2026.rpt").Open()))
                    Assert.Equal("Error: out of memory", reader.ReadToEnd());
            }
        }

        [Fact]
        public void ErrorReportNamesTheExitCodeAndEndsWithTheGameReport()
        {
            // The unchecked cast is needed because 0xE06D7363 exceeds int.MaxValue. The two times
            // are five minutes apart, which the report must show as 00:05:00.
            var exit = new ProcessExitData(42, unchecked((int)0xE06D7363), new System.DateTime(2026, 1, 2, 10, 0, 0), new System.DateTime(2026, 1, 2, 10, 5, 0), "DayZ_x64.exe", "-window");
            var report = new BasicSystemInformationReport("line 1\nline 2\nCrash at 0x0", exit);

            report.Fill();

            var text = report.ToString();
            // The report names the exit code in hexadecimal followed by its symbolic name.
            Assert.Contains("(0xE06D7363) STATUS_CPP_EH_EXCEPTION", text);
            Assert.Contains("Running time: 00:05:00", text);
            // The game report is appended last, and its final line is followed by a newline.
            Assert.EndsWith("Crash at 0x0" + System.Environment.NewLine, text);
        }

        [Fact]
        public void CommandLineSplitsOnSpacesOutsideQuotesAndKeepsTheQuotes()
        {
            // Leading, trailing and doubled spaces must produce no empty arguments.
            var args = new DayZStyleCommandLineToArgsParser().ParseCommandLine("  DayZ_x64.exe \"-mod=@CF; @My Mod\"  -profiles=\"C:\\My Docs\" -window ");
            var container = new CommandLineContainer(string.Join(" ", args.Skip(1)));

            // Quotes stay inside their arguments exactly as written, including quotes that start
            // in the middle of one.
            Assert.Equal(new[] { "DayZ_x64.exe", "\"-mod=@CF; @My Mod\"", "-profiles=\"C:\\My Docs\"", "-window" }, args);
            // GetValue with prefix "-" and name "profiles" returns the value without its quotes.
            Assert.Equal(new[] { "C:\\My Docs" }, container.GetValue("-", "profiles"));
            // ToString quotes a whole argument whose value has a space, so -profiles="C:\My Docs"
            // becomes "-profiles=C:\My Docs".
            Assert.Equal("\"-mod=@CF; @My Mod\" \"-profiles=C:\\My Docs\" -window", container.ToString());
        }

        private static IValueAdapter<T> Adapter<T>(Launcher.Properties.IApplicationSettings settings, System.Linq.Expressions.Expression<Func<Launcher.Properties.IApplicationSettings, T>> property)
        {
            // The expression names the settings property that the adapter reads and writes.
            return new AppSettingsValueAdapter<T>(settings, property);
        }

        /// <summary>The parameters page as LauncherViewModel creates it, holding the given parameters.</summary>
        private static ParametersViewModel Parameters(Launcher.Properties.IApplicationSettings settings, IBasicParameterDefinition[] parameters)
        {
            var viewModel = new ParametersViewModel(new AppSettings(settings, null), null, null);
            // SetRange fills the view model's definitions with exactly the given parameters.
            viewModel.ParameterDefinitions.SetRange(parameters);
            return viewModel;
        }

        /// <summary>The mods page with loaded mods (only GetLoadedMods is asked).</summary>
        public class LoadedMods : System.Reflection.DispatchProxy
        {
            /// <summary>
            /// The paths are set after Create, because DispatchProxy.Create builds the instance
            /// itself through a generated subclass of LoadedMods.
            /// </summary>
            private string[] _paths;

            internal static Launcher.Extensions.ViewModels.IExtensionManagementViewModel With(params string[] paths)
            {
                var proxy = Create<Launcher.Extensions.ViewModels.IExtensionManagementViewModel, LoadedMods>();
                ((LoadedMods)(object)proxy)._paths = paths;
                return proxy;
            }

            protected override object Invoke(System.Reflection.MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == "GetLoadedMods"
                    ? _paths.Select(p => new Launcher.Extensions.ViewModels.LoadedModItem(Path.GetFileName(p), p)).ToList()
                    : throw new NotSupportedException(targetMethod.Name);
        }
    }
}
