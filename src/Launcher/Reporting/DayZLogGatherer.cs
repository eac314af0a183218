/*
 * Prepares a log archive for a game run in a fresh, uniquely named temp folder. It finds the most
 * recently written .rpt file in the default log folders and builds the system report from it and
 * the exit data. It saves that report as a text file with the game folder on top, adds it to the
 * sources, and then generates the archive into the same temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Launcher.Reporting
{
    /// <summary>
    /// Packs the logs of a game run (game, launcher and BattlEye logs with a system report) into an archive in the temp folder.
    /// </summary>
    public class DayZLogGatherer : IGameLogGatherer
    {
        private readonly string _dayzDirectoryPath;
        private readonly ProcessExitData _processExitData;

        public DayZLogGatherer(string dayzDirectoryPath, ProcessExitData processExitData)
        {
            _dayzDirectoryPath = dayzDirectoryPath;
            _processExitData = processExitData;
        }

        public string PrepareLogPackage()
        {
            string workFolder = Path.Combine(Path.GetTempPath(), "DayZ Launcher Report " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workFolder);

            var sources = new List<string>(LogArchiveGenerator.DefaultLogSources());
            // Only top-level .rpt files of existing folders count; if none are found, the report
            // gets an empty log.
            string newestRpt = sources.Where(Directory.Exists)
                .SelectMany(t => new DirectoryInfo(t).EnumerateFiles("*.rpt"))
                .OrderByDescending(t => t.LastWriteTimeUtc)
                .Select(t => t.FullName)
                .FirstOrDefault();

            var report = new BasicSystemInformationReport(newestRpt != null ? LogArchiveGenerator.ReadShared(newestRpt) : "", _processExitData);
            report.Fill();
            string reportPath = Path.Combine(workFolder, "SystemInformation.txt");
            File.WriteAllText(reportPath, "Game folder: " + _dayzDirectoryPath + Environment.NewLine + report);
            sources.Add(reportPath);

            return new LogArchiveGenerator(sources, workFolder).Generate();
        }
    }
}
