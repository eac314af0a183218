/*
 * Registers local mod folders with the extension storage from user-picked paths, looking one level
 * around each path for real mod folders. Each path resolves to candidate folders: the path itself
 * if it is a mod folder, its parent if the path is an Addons folder inside a mod, or else its
 * direct subfolders that pass the integrity check. Every candidate is checked again, only OK
 * results are added to storage, and each result is returned paired with its folder in a TupleT.
 * When no candidate is found, the path's own check result is returned, so every input yields at
 * least one entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Launcher.Extensions;
using SharedResources;
using Utils;

namespace Launcher
{
    /// <summary>
    /// Add local mods and do a smart search when user chose to add mod that may contain multiple mods (that have Addons)
    /// </summary>
    internal class SmartLocalModImporter
    {
        private readonly IAppSettings _appSettings;
        private readonly ILocalExtensionStorage _localExtensionStorage;

        public SmartLocalModImporter([NotNull] IAppSettings appSettings, [NotNull] Launcher.Extensions.ILocalExtensionStorage localExtensionStorage)
        {
            if (appSettings == null) throw new ArgumentNullException("appSettings");
            if (localExtensionStorage == null) throw new ArgumentNullException("localExtensionStorage");

            _appSettings = appSettings;
            _localExtensionStorage = localExtensionStorage;
        }

        /// <summary>
        /// Enumeration is deferred, so folders are checked and stored only when the caller iterates
        /// the result, and iterating it twice repeats every check and storage call.
        /// </summary>
        public IEnumerable<TupleT> AddLocalModsFromPaths(string[] files)
        {
            return files.SelectMany(AddLocalModFromPath);
        }

        private IEnumerable<TupleT> AddLocalModFromPath(string directory)
        {
            var directoryInfo = new DirectoryInfo(directory);
            // A missing path yields a single corrupted result and returns before any storage call.
            if (!directoryInfo.Exists)
            {
                return new[]
                {
                    new TupleT(directoryInfo, new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotExists)),
                };
            }

            var checker = new ModFolderIntegrityChecker();
            var files = new List<DirectoryInfo>();
            // possible input:
            // 1) Mod folder, with @-char, containing @-char folder
            if (checker.IsModFolder(directoryInfo.FullName))
            {
                files.Add(directoryInfo);
            }
            // 2) Mod folder inside AddOns folder
            else if (directoryInfo.Parent != null && directoryInfo.Name.Equals("Addons", StringComparison.InvariantCultureIgnoreCase) && checker.IsModFolder(directoryInfo.Parent.FullName))
            {
                files.Add(directoryInfo.Parent);
            }
            // 3) A folder that directly contains mod @-char folders
            else if (directoryInfo.EnumerateDirectories().Any(t => checker.IsModFolder(t.FullName)))
            {
                // Only subfolders that fully pass Check are taken here, whereas the guard above
                // needed just one that IsModFolder accepts; if none pass, the list stays empty and
                // the fallback below reports the folder itself.
                files.AddRange(directoryInfo.EnumerateDirectories().Where(t => checker.Check(t.FullName) is ModOkResult));
            }

            var results = new List<TupleT>();
            if (files.Any())
            {
                foreach (var file in files)
                {
                    var result = checker.Check(file.FullName);
                    if (result is ModOkResult)
                    {
                        _localExtensionStorage.AddDirectory(file.FullName);
                    }

                    results.Add(new TupleT(file, result));
                }
            }

            if (!results.Any())
            {
                results.Add(new TupleT(directoryInfo, checker.Check(directoryInfo.FullName)));
            }

            return results;
        }

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public struct TupleT
        {
            public DirectoryInfo DirectoryInfo { get; set; }
            public IModIntegrityCheckerResult CheckResult { get; set; }

            /// <summary>
            /// Chains to the default constructor so the struct is fully assigned before the
            /// auto-property setters run.
            /// </summary>
            public TupleT(DirectoryInfo directoryInfo, IModIntegrityCheckerResult checkResult) : this()
            {
                DirectoryInfo = directoryInfo;
                CheckResult = checkResult;
            }
        }
    }
}
