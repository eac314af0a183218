/*
 * Mirrors a legacy Workshop item, which Steam delivers as a single file at
 * installDirectoryBySteam, into an addon folder whose path comes from the extension's display name
 * and _modFolder. DetectChanges tells whether a copy is needed; SynchronizeMod makes it. Both
 * treat a top-level .pbo with the same length and UTC write time as the source as already
 * synchronized, using LocateLegacyPbo. After synchronizing, the extension points at the parent of
 * the addon folder, and its size is measured from there.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Extensions.Models;
using Launcher.Steam;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    public class LegacyModSynchronizationStrategy : IModFolderSynchronizationStrategy
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();


        private readonly string _modFolder;
        private readonly IFileSystemServicesContainer _fsContainer;

        public LegacyModSynchronizationStrategy(IFileSystemServicesContainer container, string modFolder)
        {
            _modFolder = modFolder;
            _fsContainer = container;
        }


        /// <summary>
        /// Matches by length and last UTC write time only, not by name or content. Only top-level
        /// .pbo files are considered, and null is returned when none match.
        /// </summary>
        private SmartFileInfo LocateLegacyPbo(string modFolder, SmartFileInfo toCompareWith)
        {
            return _fsContainer.GetSmartDirectory(modFolder).
                EnumerateFiles("*.pbo", SearchOption.TopDirectoryOnly)
                .ToHashSet()
                .FirstOrDefault(pboFile => pboFile.GetLength() == toCompareWith.GetLength() && pboFile.LastWriteTimeUtc == toCompareWith.LastWriteTimeUtc);
        }

        /// <summary>
        /// Returns true when the extension has no file system object, the addon folder is missing,
        /// or no matching .pbo exists. Returns false when the Steam source file is absent. The
        /// file-system-object check runs before the source check.
        /// </summary>
        public bool DetectChanges(ExtensionInfo @extension, string installDirectoryBySteam)
        {
            var steamAddonFolder = extension.DisplayName.CombineSteamAddonDownloadPath(_modFolder);

            if (extension.FileSystemObject == null)
            {
                return true;
            }

            if (!_fsContainer.FileService.Exists(installDirectoryBySteam))
            {
                return false;
            }

            if (!_fsContainer.DirectoryService.Exists(steamAddonFolder))
            {
                return true;
            }

            var pbo = LocateLegacyPbo(steamAddonFolder, _fsContainer.GetSmartFile(installDirectoryBySteam));
            return pbo == null || !pbo.Exists;
        }


        /// <summary>
        /// Returns true only when a copy was made. Returns false when the source is missing, or
        /// when a matching .pbo already exists; in that case the extension's folder and size are
        /// still rebound.
        /// </summary>
        public bool SynchronizeMod(ExtensionInfo @extension, string installDirectoryBySteam)
        {
            var steamAddonFolder = extension.DisplayName.CombineSteamAddonDownloadPath(_modFolder);

            if (!_fsContainer.FileService.Exists(installDirectoryBySteam))
            {
                return false;
            }

            if (_fsContainer.DirectoryService.Exists(steamAddonFolder))
            {
                var pbo = LocateLegacyPbo(steamAddonFolder, _fsContainer.GetSmartFile(installDirectoryBySteam));
                if (pbo != null && pbo.Exists)
                {
                    @extension.SetFileSystemObject(Path.Combine(steamAddonFolder, ".."));
                    @extension.FileSystemSpaceRequired = extension.FileSystemObject.GetFileSystemObjectSize() ?? 0;
                    return false;
                }
            }

            // The asynchronous delete is waited on synchronously. If the folder survives it, an
            // exception is thrown instead of copying into stale contents.
            FileSystemUtils.TryDeleteDirectoryAsync(steamAddonFolder, true).Wait();

            if (Directory.Exists(steamAddonFolder))
            {
                throw new InvalidOperationException("Unable to clear mod directory.");
            }

            Directory.CreateDirectory(steamAddonFolder);


            // The name is the file-name part of LegacyFileName, for example "mods/foo.pbo" gives
            // "foo.pbo". "addon.pbo" is used when there is no Steam storage, the name is blank, or
            // it resolves to "." or "..".
            var storageInfo = extension.StorageInfo as SteamStorageInfo;
            var legacyName = storageInfo == null || string.IsNullOrWhiteSpace(storageInfo.LegacyFileName)
                                ? "addon.pbo"
                                : Path.GetFileName(storageInfo.LegacyFileName);

            if (string.IsNullOrWhiteSpace(legacyName) || legacyName == "." || legacyName == "..")
            {
                legacyName = "addon.pbo";
            }

            var destinationCopiedFile = _fsContainer.PathService.Combine(steamAddonFolder, legacyName);

            Logger.InfoFormat("Copying legacy file: {0} -> {1}", installDirectoryBySteam, destinationCopiedFile);

            // An existing destination file is overwritten.
            _fsContainer.FileService.Copy(installDirectoryBySteam, destinationCopiedFile, true);

            @extension.SetFileSystemObject(Path.Combine(steamAddonFolder, ".."));
            // A null size becomes 0.
            @extension.FileSystemSpaceRequired = extension.FileSystemObject.GetFileSystemObjectSize() ?? 0;

            return true;
        }
    }
}
