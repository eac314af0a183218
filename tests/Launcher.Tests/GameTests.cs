using System.IO;
using System.IO.Compression;
using System.Linq;
using Launcher.Reporting;
using Xunit;

namespace Launcher.Tests
{
    public class GameTests
    {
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

            Assert.Equal(new[] { "DayZ_x64.exe", "\"-mod=@CF; @My Mod\"", "-profiles=\"C:\\My Docs\"", "-window" }, args);
        }
    }
}
