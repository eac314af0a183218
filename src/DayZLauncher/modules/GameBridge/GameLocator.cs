/*
 * Finds the game's install folder and checks that the executable exists there. It then reports
 * that folder, the executable path and the path of the BattlEye executable in the same folder.
 * GetGameExecutablePath drives the search through ProbeKnownPathsForGameExecutable, which asks
 * four directory locators in a fixed order and stops at the first folder that passes the file
 * checks. File names come from the GameLocatorSettings created once in the constructor. Not
 * finding a folder yields RunError.GameExecutableNotFound rather than an exception.
 */
using System;
using System.IO;
using log4net;
using Microsoft.Win32;
using Utils;

namespace Launcher
{
    public class GameLocator : IGameLocator
    {
        private static readonly ILog Logger = LogManager.GetLogger("GameLocator");

        private const int FileNotFoundErrCode = 2;
        private readonly GameLocatorSettings _settings;

        public GameLocator([NotNull] IGameLocatorSettingsFactory settingsFactory)
        {
            if (settingsFactory == null)
                throw new ArgumentNullException("settingsFactory");
            // Create is called once, and every later lookup reuses this same settings object.
            _settings = settingsFactory.Create();
        }

        public GameLocatorSettings Settings
        {
            get { return _settings; }
        }

        public GameLocatorResult GetGameExecutablePath()
        {
            var gameExecutablePath = ProbeKnownPathsForGameExecutable();

            string directoryPath = null;
            if (gameExecutablePath != null)
            {
                // When the probe succeeds, both paths sit in the same folder. The first one is
                // preferred and the second is the fallback.
                if (gameExecutablePath.Item1 != null)
                {
                    directoryPath = Path.GetDirectoryName(gameExecutablePath.Item1);
                }
                else
                {
                    directoryPath = Path.GetDirectoryName(gameExecutablePath.Item2);
                }
            }
            else
            {
                // A failed probe is replaced by a pair of nulls so the result can still be built.
                // directoryPath stays null, which makes RunError GameExecutableNotFound and leaves
                // BattlEyeExecutablePath null.
                gameExecutablePath = new Tuple<string, string>(null, null);
            }

            // Joins the folder with BattlEyeExecutableName, for example C:\Games\X with the
            // default settings gives C:\Games\X\DayZ_BE.exe. Whether that file exists is not
            // checked here.
            var battlEyeExePath = directoryPath != null 
                ? AssemblyExePath(true, directoryPath) 
                : null;

            // RunError is Ok exactly when a folder was found, and GameExecutablePath64 is the
            // second element of the probe result.
            return new GameLocatorResult
            {
                RunError = directoryPath != null ? RunError.Ok : RunError.GameExecutableNotFound,
                GameFolder = directoryPath,
                GameExecutablePath64 = gameExecutablePath.Item2,
                BattlEyeExecutablePath = battlEyeExePath,
            };
        }

        /// <summary>
        /// Pairs the probe result with Ok or GameExecutableNotFound; the inner tuple is null when
        /// nothing was found.
        /// </summary>
        private Tuple<RunError, Tuple<string, string>> TryGetGamePath()
        {
            var gameLocation = this.ProbeKnownPathsForGameExecutable();
            return Tuple.Create(gameLocation == null ? RunError.GameExecutableNotFound : RunError.Ok, gameLocation);
        }

        private string AssemblyExePath(bool useBattlEye, string gamePath)
        {
            return Path.Combine(gamePath, this.ExecutableName(useBattlEye));
        }

        private string ExecutableName(bool useBattlEye)
        {
            // true selects the BattlEye name and false the 64-bit game name; the settings hold no
            // separate 32-bit name.
            return useBattlEye ? _settings.BattlEyeExecutableName : _settings.GameExecutableName64;
        }

        /// <summary>
        /// Goes through a predefined list of locations where we can search for the game executable,
        /// returns the full path to it.
        /// </summary>
        /// <returns>Full path to the game exe.</returns>
        private Tuple<string, string> ProbeKnownPathsForGameExecutable()
        {
            // Array order is the search priority. The first locator whose folder passes the file
            // checks wins, so reordering changes which install is chosen when several exist.
            IGameDirectoryLocator[] locatorSequence = new IGameDirectoryLocator[]
            {
                new CurrentDirectoryLocator(),
                new DayZRegistryLocator(),
                new DayZSteamRegistryLocator(),
                new LauncherDirectoryLocator(),
            };

            Logger.InfoFormat("64-bit: {0}, BE: {1}", _settings.GameExecutableName64, _settings.BattlEyeExecutableName);
            foreach (var locator in locatorSequence)
            {
                var gameDirectory = locator.GetPath();
                // A blank path from a locator is logged as (no path), and the loop moves to the
                // next locator.
                if (string.IsNullOrWhiteSpace(gameDirectory))
                    Logger.InfoFormat("Locator {0}: Found 64-bit = {2}; Path = {1}", locator, "(no path)", false);
                else
                {
                    // Both paths are built with useBattlEye false, so each one joins the folder
                    // with GameExecutableName64. The two File.Exists checks therefore test the
                    // same file.
                    var gameExePath32 = AssemblyExePath(false, gameDirectory);
                    var gameExePath64 = AssemblyExePath(false, gameDirectory);
                    var exists32 = !string.IsNullOrWhiteSpace(gameExePath32) && File.Exists(gameExePath32);
                    var exists64 = !string.IsNullOrWhiteSpace(gameExePath64) && File.Exists(gameExePath64);
                    Logger.InfoFormat("Locator {0}: Found 32-bit = {1}; Found 64-bit = {3}; Path = {2}", locator, exists32, gameDirectory, exists64);
                    Logger.DebugFormat("             32-bit: {1} - {0}", gameExePath32, exists32);
                    Logger.DebugFormat("             64-bit: {1} - {0}", gameExePath64, exists64);
                    // A folder is accepted only when both checks pass; otherwise the next locator
                    // is tried, and null is returned after the last one.
                    if (exists32 && exists64)
                        return Tuple.Create(gameExePath32, gameExePath64);
                }
            }

            return null;
        }

        internal abstract class GameDirectoryLocator : IGameDirectoryLocator
        {
            public abstract string GetPath();

            public override string ToString()
            {
                // Returns the concrete type name, which is what the log lines print for a locator.
                return GetType().Name;
            }
        }

        /* Launcher should look in the following locations by priority:
         *  - Current directory
         *  - Registry DayZ Locations
         *  - Registry Steam Location
         *  - Subfolder of launcher parent folder.
         */

        internal class DayZRegistryLocator : GameDirectoryLocator
        {
            /// <summary>
            /// These are two forms of one key: the full path including the hive, for
            /// Registry.GetValue, and a path relative to the hive, for OpenSubKey. Both read the
            /// value named by DayZRegValueName.
            /// </summary>
            private const string DayZInstallDirRegKeyNameLoc = @"SOFTWARE\selrovel interactive\DayZ";
            private const string DayZInstallDirRegKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\selrovel interactive\DayZ";
            private const string DayZRegValueName = "main";

            public override string GetPath()
            {
                string locationPath = null;

                try
                {
                    // A 64-bit process reads the key directly. A 32-bit process opens
                    // HKEY_LOCAL_MACHINE itself, picking the 64-bit view on a 64-bit OS so the
                    // read is not redirected into the 32-bit view.
                    if (Environment.Is64BitProcess)
                    {
                        locationPath = Registry.GetValue(DayZInstallDirRegKeyName, DayZRegValueName, null) as string;
                    }
                    else
                    {
                        RegistryKey localKey;
                        if (Environment.Is64BitOperatingSystem)
                        {
                            localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                        }
                        else
                        {
                            localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                        }

                        // If the subkey or the value is missing, OpenSubKey or GetValue returns
                        // null and the chained call throws. The empty catch turns that, and any
                        // access error, into a null path.
                        locationPath = localKey.OpenSubKey(DayZInstallDirRegKeyNameLoc).GetValue(DayZRegValueName).ToString();
                    }
                }
                catch (Exception)
                {
                }

                // A value that is empty or only whitespace counts as not found.
                if (!string.IsNullOrWhiteSpace(locationPath))
                    return locationPath;

                return null;
            }
        }

        internal class DayZSteamRegistryLocator : GameDirectoryLocator
        {
            private const string ValveSteamLocalMachineRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Valve\Steam";
            private const string DayZPathRelativeToSteamDir = @"SteamApps\common\DayZ";
            private const string SteamInstallPathRegistryValueName = @"InstallPath";

            public override string GetPath()
            {
                // Reads InstallPath under ValveSteamLocalMachineRegistryKey and appends the
                // relative game folder. The combined path is returned only if that directory
                // exists.
                var steamInstallPath = (string)Registry.GetValue(ValveSteamLocalMachineRegistryKey, SteamInstallPathRegistryValueName, null);
                if (!string.IsNullOrWhiteSpace(steamInstallPath)
                    && Directory.Exists(Path.Combine(steamInstallPath, DayZPathRelativeToSteamDir)))
                {
                    return Path.Combine(steamInstallPath, DayZPathRelativeToSteamDir);
                }

                return null;
            }
        }

        internal class CurrentDirectoryLocator : GameDirectoryLocator
        {
            public override string GetPath()
            {
                // Uses the process working directory, which depends on how the launcher was
                // started, not on where its executable lives.
                return Directory.GetCurrentDirectory();
            }
        }

        internal class LauncherDirectoryLocator : GameDirectoryLocator
        {
            public override string GetPath()
            {
                try
                {
                    // Uses the folder of the entry assembly's file. Any exception, such as one
                    // caused by a null entry assembly, gives null.
                    return Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Being private and nested, this interface is implemented only by the locators inside
        /// GameLocator.
        /// </summary>
        private interface IGameDirectoryLocator
        {
            string GetPath();
        }
    }
}
