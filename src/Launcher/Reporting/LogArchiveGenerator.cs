using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Launcher.Configuration;

namespace Launcher.Reporting
{
    /// <summary>
    /// Packs the game's, the launcher's and BattlEye's log files into a zip archive (by default on the desktop).
    /// </summary>
    public class LogArchiveGenerator : ILogArchiveGenerator
    {
        private readonly IList<string> _logSources;
        private readonly string _targetFolder;

        public LogArchiveGenerator()
            : this(DefaultLogSources(), Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
        {
        }

        /// <param name="logSources">Log folders (their top-level files are packed) and single log files.</param>
        /// <param name="targetFolder">Where the archive is written; the temp folder when it does not exist.</param>
        internal LogArchiveGenerator(IList<string> logSources, string targetFolder)
        {
            _logSources = logSources;
            _targetFolder = targetFolder;
        }

        internal static IList<string> DefaultLogSources()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return new[]
            {
                Path.Combine(localAppData, "DayZ"),
                Path.Combine(localAppData, "DayZ Launcher", "Logs"),
                Environment.ExpandEnvironmentVariables(Config.battlEyeLogPath)
            };
        }

        /// <returns>The path of the archive.</returns>
        public string Generate()
        {
            string folder = !string.IsNullOrEmpty(_targetFolder) && Directory.Exists(_targetFolder) ? _targetFolder : Path.GetTempPath();
            string archivePath = Path.Combine(folder, string.Format("DayZ_Logs_{0:yyyy-MM-dd_HH-mm-ss}.zip", DateTime.Now));

            using (var archive = ZipFile.Open(archivePath, ZipArchiveMode.Create))
            {
                foreach (string source in _logSources)
                {
                    if (Directory.Exists(source))
                    {
                        string entryFolder = new DirectoryInfo(source).Name;
                        foreach (string file in Directory.GetFiles(source))
                            AddFile(archive, file, entryFolder + "/" + Path.GetFileName(file));
                    }
                    else if (File.Exists(source))
                    {
                        AddFile(archive, source, Path.GetFileName(source));
                    }
                }
            }

            return archivePath;
        }

        private static void AddFile(ZipArchive archive, string path, string entryName)
        {
            // logs may still be open for writing by the launcher or the game
            using (var input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var output = archive.CreateEntry(entryName).Open())
            {
                input.CopyTo(output);
            }
        }

        internal static string ReadShared(string path)
        {
            using (var input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(input, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
