using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Reporting;
using Launcher.ViewModels;
using Launcher.ViewModels.Parameters;
using Xunit;

namespace Launcher.Tests
{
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
            File.WriteAllText(game, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$(dirname \"$0\")/args.txt\"\nexit 3\n");
            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(game, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            var launcherArgs = new DayZStyleCommandLineToArgsParser().ParseCommandLine("-noLauncher \"-name=Survivor Joe\" -mod=@CF -window");
            var commandLine = new LauncherCommandParametersProcessor().Parse(launcherArgs);

            var previousFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(gameFolder);
            try
            {
                var executor = new GameExecutor(new GameLocator(new GameLocatorSettingsFactory()));
                var exited = new TaskCompletionSource<int>();
                executor.GameProcessExited += (sender, e) => exited.TrySetResult(e.ExitCode);

                Assert.True(commandLine.IsPresentNoLauncher);
                Assert.Equal(RunError.Ok, executor.RunGame(commandLine.NonLauncherParameters, false, BattlEyeLogMode.DisplayConsoleWindow));
                Assert.True(executor.IsGameRunning);
                Assert.Equal(3, await exited.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                Directory.SetCurrentDirectory(previousFolder);
            }
            Assert.Equal(new[] { "-name=Survivor Joe", "-mod=@CF", "-window" }, File.ReadAllLines(Path.Combine(gameFolder, "args.txt")));
        }

        [Fact]
        public void ParameterSetAndLoadedModsMakeTheGameCommandLine()
        {
            var settings = new ParameterSettings { Window = true, Name = true, NameValue = "Survivor Joe", Mod = true, ModValue = "@CF", PortValue = 2302 };
            var group = new ParameterGroup("Basic", "basic");
            var parameters = new IBasicParameterDefinition[]
            {
                new FolderListParameterDefinition(group, Adapter(settings, s => s.Mod), Adapter(settings, s => s.ModValue)) { CommandLineParameter = "mod", FolderListSeparator = ";" },
                new BasicParameterDefinition(group, Adapter(settings, s => s.Window)) { CommandLineParameter = "window" },
                new TextValueParameterDefinition(group, Adapter(settings, s => s.Name), Adapter(settings, s => s.NameValue)) { CommandLineParameter = "name" },
                new IntegerValueParameterDefinition(group, Adapter(settings, s => s.Port), Adapter(settings, s => s.PortValue)) { CommandLineParameter = "port" },
            };
            var processor = new LoadedModsProcessor(@"C:\Games\DayZ\!Workshop\@Trader Mod") { CanProcessMods = true };

            var commandLine = processor.ProcessParameters(new GameParameterProcessorContext
            {
                ParameterProvider = new Provider(parameters),
                DirectConnectIpAddress = "127.0.0.1",
                DirectConnectPort = 2402
            }, GameLauncherInvocationSource.JoinServer);

            Assert.Equal("-window \"-name=Survivor Joe\" \"-mod=@CF;C:\\Games\\DayZ\\!Workshop\\@Trader Mod\" -connect=127.0.0.1 -port=2402", commandLine);
            Assert.Equal("-window \"-name=Survivor Joe\"", processor.ProcessParameters(
                new GameParameterProcessorContext { ParameterProvider = new Provider(parameters), ForceVanilla = true }, GameLauncherInvocationSource.PlayButtonVanilla));
        }

        [Fact]
        public void IntegerParameterKeepsItsValueWhenTheTextIsNoNumber()
        {
            var settings = new ParameterSettings { Port = true, PortValue = 2302 };
            var port = new IntegerValueParameterDefinition(new ParameterGroup("Client", "client"), Adapter(settings, s => s.Port), Adapter(settings, s => s.PortValue)) { CommandLineParameter = "port" };

            port.Value = "23o2";
            Assert.Equal(2302, settings.PortValue);
            port.Value = "2402";
            Assert.Equal("-port=2402", port.ToString());
        }

        [Fact]
        public void LauncherOnlyRestartArgumentsOpenTheWindowAndAreNotPassedToTheGame()
        {
            var restart = new LauncherCommandParametersProcessor().Parse(new List<string> { "restart", "restartAsPriviledged" });
            var withGameArgs = new LauncherCommandParametersProcessor().Parse(new List<string> { "restart", "-useBE", "-window" });

            Assert.True(restart.RunUIWithoutArgs);
            Assert.Equal("", restart.NonLauncherParameters);
            Assert.False(withGameArgs.RunUIWithoutArgs);
            Assert.True(withGameArgs.IsUseBattleEyeParameterPresent);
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
            using (var open = new FileStream(beLog, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                archivePath = new LogArchiveGenerator(new[] { gameLogs, beLog, Path.Combine(root, "missing") }, output).Generate();

            Assert.Equal(output, Path.GetDirectoryName(archivePath));
            using (var zip = ZipFile.OpenRead(archivePath))
            {
                Assert.Equal(new[] { "BELauncher.log", "DayZ/DayZ_x64_2026.rpt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                using (var reader = new StreamReader(zip.GetEntry("DayZ/DayZ_x64_2026.rpt").Open()))
                    Assert.Equal("Error: out of memory", reader.ReadToEnd());
            }
        }

        [Fact]
        public void CommandLineSplitsOnSpacesOutsideQuotesAndKeepsTheQuotes()
        {
            var args = new DayZStyleCommandLineToArgsParser().ParseCommandLine("  DayZ_x64.exe \"-mod=@CF; @My Mod\"  -profiles=\"C:\\My Docs\" -window ");
            var container = new CommandLineContainer(string.Join(" ", args.Skip(1)));

            Assert.Equal(new[] { "DayZ_x64.exe", "\"-mod=@CF; @My Mod\"", "-profiles=\"C:\\My Docs\"", "-window" }, args);
            Assert.Equal(new[] { "C:\\My Docs" }, container.GetValue("-", "profiles"));
            Assert.Equal("\"-mod=@CF; @My Mod\" \"-profiles=C:\\My Docs\" -window", container.ToString());
        }

        private static IValueAdapter<T> Adapter<T>(ParameterSettings settings, System.Linq.Expressions.Expression<Func<ParameterSettings, T>> property)
        {
            return new GenericValueAdapter<ParameterSettings, T>(settings, property);
        }

        public class ParameterSettings
        {
            public bool Mod { get; set; }
            public string ModValue { get; set; }
            public bool Window { get; set; }
            public bool Name { get; set; }
            public string NameValue { get; set; }
            public bool Port { get; set; }
            public int PortValue { get; set; }
        }

        /// <summary>The parameters page's command line: the visible enabled parameters (as ParametersViewModel.GetCommandLine).</summary>
        private class Provider : ILegacyGameParametersProvider
        {
            private readonly IBasicParameterDefinition[] _parameters;
            public Provider(IBasicParameterDefinition[] parameters) { _parameters = parameters; }
            public string GetCommandLine() => string.Join(" ", _parameters.Where(t => t.IsVisible && !t.Ignore && (t.IsEnabled || t.IsAlwaysPresent)));
        }

        private class LoadedModsProcessor : GameParameterProcessorBase
        {
            private readonly string[] _mods;
            public LoadedModsProcessor(params string[] mods) { _mods = mods; }
            protected override List<string> GetLoadedMods() => CanProcessMods ? _mods.ToList() : new List<string>();
        }
    }
}
