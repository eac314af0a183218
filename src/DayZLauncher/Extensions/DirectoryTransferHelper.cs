/*
 * Moves or copies extension directories into a new storage folder and keeps a request and progress
 * record in a JSON file in the app data folder. CheckSpace and RequestTransfer validate a target
 * and persist it, LoadData restores it later, and TransferStorageFolder then runs numbered stages,
 * saving the stage after each so the file shows how far a run got. Directories on the same drive
 * root as the target are renamed with Directory.Move, others are copied and their source deleted,
 * each step retried up to three times. A successful step repoints the extension's ExtensionInfo at
 * its new path, and CancelTransfer clears the pending request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Launcher.ViewModels;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    internal class DirectoryTransferHelper
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Shared state holding the pending target folder and the current stage; LoadData replaces
        /// it wholesale and every SaveData call writes it out.
        /// </summary>
        private TransferData _data;

        /// <summary>
        /// Location of move.json; SaveData also creates sibling ".temp" and ".backup" files next to
        /// it.
        /// </summary>
        private readonly string _dataPath;

        /// <summary>
        /// True while a non-blank target path is stored; CancelTransfer and TransferStorageFolder
        /// set the path back to null.
        /// </summary>
        public bool IsTransferRequested { get { return !string.IsNullOrWhiteSpace(_data.NewFolderPath); } }

        public string NewFolder { get { return _data.NewFolderPath; } }

        public void MarkTransfer()
        {
        }

        /// <summary>
        /// Only builds the state file path; nothing is read from disk until LoadData is called.
        /// </summary>
        public DirectoryTransferHelper(string appDataFolder)
        {
            _data = new TransferData();

            _dataPath = Path.Combine(appDataFolder, "move.json");
        }

        /// <summary>
        /// A missing file, or any read or parse exception, falls back to a fresh TransferData, so
        /// an unreadable state file resets the request instead of throwing.
        /// </summary>
        public void LoadData()
        {
            if (File.Exists(_dataPath))
            {
                try
                {
                    var tjs = File.ReadAllText(_dataPath);
                    _data = JsonSerializerHelper.DeserializeFromString<TransferData>(tjs);
                }
                catch (Exception)
                {
                    _data = new TransferData();
                }
            }
            else
            {
                _data = new TransferData();
            }
        }

        /// <summary>
        /// Writes the JSON to a ".temp" file first and then swaps it in, so an interrupted write
        /// leaves the previous move.json in place rather than a partial one; any failure is logged
        /// and reported as false instead of thrown.
        /// </summary>
        public bool SaveData()
        {
            try
            {
                var temp = _dataPath + ".temp";
                var backup = _dataPath + ".backup";

                // Removes a backup left by an earlier save; File.Delete on a file that doesn't
                // exist is not an error.
                File.Delete(backup);

                var s = JsonSerializerHelper.SerializeToString(_data);
                File.WriteAllText(temp, s);

                if (File.Exists(_dataPath))
                {
                    // File.Replace needs an existing destination, hence the branch to File.Move
                    // for the first save; the true argument ignores metadata merge errors during
                    // the swap.
                    File.Replace(temp, _dataPath, backup, true);
                }
                else
                {
                    File.Move(temp, _dataPath);
                }
                // Failing to remove the backup only logs a warning; the save itself has already
                // succeeded and still returns true.
                try
                {
                    if (File.Exists(backup))
                    {
                        File.Delete(backup);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Used as a precondition in TransferStorageFolder: proves the state file can be written
        /// before any directory is touched.
        /// </summary>
        private bool CanWriteLog()
        {
            try
            {
                return SaveData();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stage mirrors the last stage reached (0 gathering, 1 precheck, 2 moving, 3 copying, 4
        /// postcheck, 5 done); Results maps each extension that was moved or copied to its per-step
        /// outcome.
        /// </summary>
        public class TransferResult
        {
            public int Stage { get; set; }

            public IDictionary<ExtensionInfo, TransferResultItem> Results { get { return _results; } }

            private IDictionary<ExtensionInfo, TransferResultItem> _results = new Dictionary<ExtensionInfo, TransferResultItem>();

            public bool Success { get; set; }
        }

        /// <summary>
        /// Init means the target directory was created and proved writable, Act means the data
        /// reached the new location and the ExtensionInfo was repointed, and Cleanup means the
        /// leftover directory was removed.
        /// </summary>
        public class TransferResultItem
        {
            public ICollection<Exception> Exceptions { get; set; }
            public bool Init { get; set; }
            public bool Act { get; set; }
            public bool Cleanup { get; set; }

            public TransferResultItem()
            {
                Exceptions = new List<Exception>();
            }
        }

        /// <summary>
        /// Uses the target stored by RequestTransfer, or restored from disk by LoadData.
        /// </summary>
        public async Task<TransferResult> TransferStorageFolder(IEnumerable<ExtensionInfo> extensions, string oldFolder)
        {
            return await TransferStorageFolder(extensions, oldFolder, _data.NewFolderPath);
        }

        /// <summary>
        /// Runs stages 0 to 5 in order, writing the stage number through SaveData before each so
        /// the state file tracks progress. Any exception is logged and rethrown, so a returned
        /// result always has Success true and the partially filled tr never reaches the caller on
        /// failure.
        /// </summary>
        public async Task<TransferResult> TransferStorageFolder(IEnumerable<ExtensionInfo> extensions, string oldFolder, string newFolder)
        {
            var tr = new TransferResult();

            try
            {
                // Nothing has been touched yet, so aborting here leaves all directories as they
                // were.
                if (!CanWriteLog())
                {
                    throw new InvalidOperationException("Can create transfer log");
                }

                Logger.InfoFormat("Gathering stage");
                _data.Stage = tr.Stage = 0;
                SaveData();

                var folders = new List<ExtensionInfo>();

                // Skips extensions with no DirectoryInfo, a missing directory, a reparse-point
                // directory or no parent, and also those already directly inside newFolder.
                // Example: D:\Mods\@x with newFolder D:\Mods has parent D:\Mods and is left out.
                foreach (var extensionInfo in extensions)
                {
                    var dir = extensionInfo.FileSystemObject as DirectoryInfo;

                    if (dir == null)
                    {
                        Logger.InfoFormat("Ignoring extension - extension dir is not set: {0}", extensionInfo.Identifier);
                        continue;
                    }

                    if (!Directory.Exists(dir.FullName))
                    {
                        Logger.InfoFormat("Ignoring extension - extension dir doesn't exist: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                        continue;
                    }

                    if ((dir.Attributes).HasFlag(FileAttributes.ReparsePoint))
                    {
                        Logger.InfoFormat("Ignoring extension - directory is reparse point: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                        continue;
                    }

                    var parent = dir.Parent;

                    if (parent == null)
                    {
                        Logger.InfoFormat("Ignoring extension - parent is wrong: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                        continue;
                    }

                    // Both sides go through NormalizePath so the parent and the target are
                    // compared in the same form.
                    var pa = parent.FullName.NormalizePath();
                    var na = newFolder.NormalizePath();

                    if (pa != na)
                    {
                        folders.Add(extensionInfo);
                        Logger.InfoFormat("Adding extension: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                    }
                }

                Logger.InfoFormat("Precheck stage");
                _data.Stage = tr.Stage = 1;
                SaveData();

                // Having nothing to transfer still counts as success and still removes the old
                // "!Workshop" folder.
                if (!folders.Any())
                {
                    Logger.InfoFormat("Nothing to transfer.");
                    _data.Stage = tr.Stage = 5;
                    SaveData();
                    tr.Success = true;
                    _data.NewFolderPath = null;

                    DeleteOldJunctionPath(oldFolder);

                    return tr;
                }

                bool hasFreeSpace;
                var newFolderDrive = Path.GetPathRoot(newFolder);

                // Splits by drive root, compared case-insensitively: for newFolder E:\Data the
                // root is "E:\", so D:\Mods\@a goes to copyFolders and E:\Old\@b to moveFolders.
                // The cast holds because gathering kept only DirectoryInfo entries.
                var copyFolders = folders.Where(f => !string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();
                var moveFolders = folders.Where(f => string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();

                if (copyFolders.Any())
                {
                    // Only copied data needs extra space, since a rename on the same drive does
                    // not; e.g. 2 GB to copy requires more than 2 GB plus 100 MB free on the
                    // target drive.
                    var spaceRequired = copyFolders.Select(t => t.FileSystemObject.FullName).Aggregate((ulong) 0, (current, f) => current + FileSystemUtils.GetFolderSize(f));

                    hasFreeSpace = FileSystemUtils.GetDriveFreeSpace(Path.GetPathRoot(newFolder)) > spaceRequired + 100*1024*1024; //100 MB reserve
                }
                else
                {
                    hasFreeSpace = true;
                }

                if (!hasFreeSpace)
                {
                    throw new InvalidOperationException("Space check fail");
                }

                Logger.InfoFormat("Moving stage");
                _data.Stage = tr.Stage = 2;
                SaveData();

                // Moves run before copies and are synchronous; each outcome is recorded even when
                // a step failed.
                foreach (var folder in moveFolders)
                {
                    var result = TryMove(newFolder, folder);
                    tr.Results.Add(folder, result);
                }

                Logger.InfoFormat("Copying stage");
                _data.Stage = tr.Stage = 3;
                SaveData();

                // Copies are awaited one at a time; a folder inside the workshop cache is neither
                // copied nor added to Results.
                foreach (var folder in copyFolders)
                {
                    // Skipping workshop folders, do not move them around
                    if (folder.FileSystemObject != null && !WorkshopCacheHelper.IsPathInWorkshopCache(folder.FileSystemObject.FullName))
                    {
                        var result = await TryCopy(newFolder, folder);
                        tr.Results.Add(folder, result);
                    }
                }

                // The target is cleared and saved here, before old-folder cleanup, so the state
                // file no longer reports a pending transfer once the data has been placed.
                Logger.InfoFormat("Postcheck stage");
                _data.Stage = tr.Stage = 4;
                _data.NewFolderPath = null;
                SaveData();

                DeleteOldJunctionPath(oldFolder);

                Logger.InfoFormat("Done stage");
                _data.Stage = tr.Stage = 5;
                SaveData();
                tr.Success = true;
            }
            catch (Exception ex)
            {
                // The exception reaches the caller; the saved stage number shows where the run
                // stopped.
                Logger.Error(ex);
                throw;
            }

            return tr;
        }

        /// <summary>
        /// Clears the attributes of the old "!Workshop" folder, removes each junction inside it
        /// through Junctions.Delete and only then deletes the folder recursively. Any failure is
        /// logged as a warning and the transfer carries on.
        /// </summary>
        private static void DeleteOldJunctionPath(string oldFolder)
        {
            var oldWorkshopPath = Path.Combine(oldFolder, "!Workshop");
            if (Directory.Exists(oldWorkshopPath))
            {
                try
                {
                    var oldWorkshopPathInfo = new DirectoryInfo(oldWorkshopPath);
                    oldWorkshopPathInfo.Attributes = FileAttributes.Directory;

                    foreach (var innerDirectory in oldWorkshopPathInfo.EnumerateDirectories().Where(t => t.Attributes.HasFlag(FileAttributes.ReparsePoint)))
                    {
                        Junctions.Delete(innerDirectory.FullName);
                    }

                    oldWorkshopPathInfo.Delete(true);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Three phases, each tried up to three times: make and probe both source and target, copy
        /// the tree, then delete the source if the copy succeeded or the partial copy if it did
        /// not. Returns straight after the first phase if no attempt succeeded, with Init false.
        /// </summary>
        private static async Task<TransferResultItem> TryCopy(string newFolder, ExtensionInfo extension)
        {
            Logger.InfoFormat("Copying: {0}", extension.FileSystemObject.FullName);

            var result = new TransferResultItem();

            string newPath = null;
            var oldPath = extension.FileSystemObject.FullName;

            // Attempt to make new directory, skip if fails
            for (var i = 0; i < 3; i++) //3 attepmts
            {
                try
                {
                    // Creates the directory if needed and writes and deletes a probe file, so a
                    // read-only source fails here before any copying starts.
                    EnsureDirectoryAndThrow(extension.FileSystemObject.FullName);
                    // The target path is computed by ReparentPath from the extension's current
                    // path and newFolder.
                    newPath = FileSystemUtils.ReparentPath(extension.FileSystemObject.FullName, newFolder);
                    EnsureDirectoryAndThrow(newPath);
                    result.Init = true;
                }
                catch (Exception e)
                {
                    result.Exceptions.Add(e);
                    continue;
                }
                break;
            }

            if (!result.Init)
            {
                return result;
            }

            var attemptCounter = 0;

            while (attemptCounter < 3)
            {
                try
                {
                    var progress = new Progress<FileProgressData>();
                    await FileSystemUtils.DirectoryCopy(extension.FileSystemObject.FullName, newPath, true, true, progress);

                    // Repointed only after the whole tree has been copied, so if the copy throws
                    // the extension still refers to its source.
                    extension.SetFileSystemObject(newPath);
                    Logger.InfoFormat("Done copying: {0}", extension.FileSystemObject.FullName);

                    result.Act = true;
                }
                catch (Exception ex)
                {
                    // Copy failures are logged but not added to Exceptions; after three failures
                    // Act stays false and the cleanup phase removes the partial copy.
                    Logger.Error(ex);
                    attemptCounter++;
                    continue;
                }
                break;
            }

            attemptCounter = 0;
            while (attemptCounter < 3)
            {
                try
                {
                    // Which directory gets deleted depends on Act: on success the old source,
                    // otherwise whatever was written at newPath.
                    if (result.Act)
                    {
                        await FileSystemUtils.TryDeleteDirectoryAsync(oldPath, true);
                    }
                    else
                    {
                        await FileSystemUtils.TryDeleteDirectoryAsync(newPath, true);
                    }
                    result.Cleanup = true;
                }
                catch (Exception e)
                {
                    result.Exceptions.Add(e);
                    attemptCounter++;
                    continue;
                }
                break;
            }

            return result;
        }

        /// <summary>
        /// Same-drive path: proves the target location writable, then removes it and renames the
        /// source into it. The rename is attempted even when Init stayed false, and on success the
        /// ExtensionInfo is repointed at newPath.
        /// </summary>
        private static TransferResultItem TryMove(string newFolder, ExtensionInfo folder)
        {
            Logger.InfoFormat("Moving: {0}", folder.FileSystemObject.FullName);

            var result = new TransferResultItem();

            var newPath = FileSystemUtils.ReparentPath(folder.FileSystemObject.FullName, newFolder);

            // Attempt to make new directory, skip if fails
            for (var i = 0; i < 3; i++) //3 attepmts
            {
                try
                {
                    EnsureDirectory(newPath);
                    result.Init = true;
                }
                catch (Exception e)
                {
                    result.Exceptions.Add(e);
                    continue;
                }
                break;
            }

            //try move
            for (var i = 0; i < 3; i++) //3 attepmts
            {
                try
                {
                    // Directory.Move fails when the destination exists, so the directory made by
                    // EnsureDirectory is removed first; the delete is recursive, so anything
                    // already at newPath goes with it.
                    Directory.Delete(newPath, true);
                    Directory.Move(folder.FileSystemObject.FullName, newPath);

                    folder.SetFileSystemObject(newPath);

                    result.Act = true;
                }
                catch (Exception ex)
                {
                    result.Exceptions.Add(ex);
                    continue;
                }
                break;
            }

            //since it's just a move in same drive - just mark it as cleaned up and proceed to next folder
            for (var i = 0; i < 3; i++) //3 attepmts
            {
                try
                {
                    result.Cleanup = true;
                }
                catch (Exception ex)
                {
                    result.Exceptions.Add(ex);
                    continue;
                }
                break;
            }

            return result;
        }

        /// <summary>
        /// Wraps the probe as a bool: any exception from it becomes false instead of propagating.
        /// </summary>
        private static bool EnsureDirectory(string newPath)
        {
            try
            {
                EnsureDirectoryAndThrow(newPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Proves write access by creating the directory and writing a GUID-named file so it can't
        /// clash with an existing one; exceptions propagate to the caller. The finally repeats the
        /// delete so the probe file isn't left behind when an earlier step throws.
        /// </summary>
        private static void EnsureDirectoryAndThrow(string newPath)
        {
            var testFile = Path.Combine(newPath, "~testfile." + Guid.NewGuid() + ".bi");
            try
            {
                Directory.CreateDirectory(newPath);
                File.WriteAllText(testFile, "Test file");
                File.Delete(testFile);
            }
            finally
            {
                File.Delete(testFile);
            }
        }

        /// <summary>
        /// Null throws ArgumentNullException. CheckSpace runs first and also saves stage 1; its
        /// returned result isn't examined here, and the target is then stored and saved.
        /// </summary>
        public void RequestTransfer(IEnumerable<ExtensionInfo> extensions, string newFolder)
        {
            if (newFolder == null) throw new ArgumentNullException("newFolder");

            CheckSpace(extensions, newFolder);

            _data.NewFolderPath = newFolder;
            SaveData();
        }

        /// <summary>
        /// Callers tell outcomes apart by subclass. CopyTransfer is the byte count that needs
        /// copying, 0 where none was computed, and TransferReasons holds
        /// ComposeListOfExtensionToTransfer's per-extension verdicts.
        /// </summary>
        public abstract class CheckResult
        {
            public ulong CopyTransfer { get; set; }
            public IDictionary<ExtensionInfo, NoTransferReason> TransferReasons { get; set; }

            protected CheckResult(ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons)
            {
                CopyTransfer = copyTransfer;
                TransferReasons = transferReasons;
            }
        }

        /// <summary>
        /// Ok marks an extension that will be transferred; extensions whose directory has no parent
        /// or is already inside the target get no entry at all.
        /// </summary>
        public enum NoTransferReason
        {
            Ok,
            DirectoryNotSet,
            DirectoryNotExists,
            DirectoryIsReparsePoint
        }

        /// <summary>
        /// Returned when a same-drive directory to be moved is the target itself or relates to it
        /// as IsSubfolderOrSelf reports; BlockingPaths lists those directories.
        /// </summary>
        internal class CannotMoveToSubfolder : CheckResult
        {
            private readonly IEnumerable<string> _blockingPaths;

            public CannotMoveToSubfolder(string newFolder, IEnumerable<string> blockingPaths, IDictionary<ExtensionInfo, NoTransferReason> folderTransferMap) : base(0, folderTransferMap)
            {
                _blockingPaths = blockingPaths;
            }

            public IEnumerable<string> BlockingPaths
            {
                get { return _blockingPaths; }
            }
        }

        public class OkCheckResult : CheckResult
        {
            public OkCheckResult(ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons) : base(copyTransfer, transferReasons)
            {
            }
        }

        public class NothingToTransferCheckResult : CheckResult
        {
            public NothingToTransferCheckResult(IDictionary<ExtensionInfo, NoTransferReason> transferReasons) : base(0, transferReasons)
            {
            }
        }

        public class UnaccessibleCheckResult : CheckResult
        {
            public Exception Exception { get; set; }

            public UnaccessibleCheckResult(Exception exception, ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons) : base(copyTransfer, transferReasons)
            {
                Exception = exception;
            }
        }

        /// <summary>
        /// Drive is the target folder's drive.
        /// </summary>
        public class NotEnoughSpaceCheckResult : CheckResult
        {
            public DriveInfo Drive { get; set; }
            public ulong SpaceRequired { get; set; }

            public NotEnoughSpaceCheckResult(ulong copyTransfer, IDictionary<ExtensionInfo, NoTransferReason> transferReasons, DriveInfo drive) : base(copyTransfer, transferReasons)
            {
                Drive = drive;
            }
        }

        /// <summary>
        /// Dry run of the transfer precheck: the same filters, drive split and 100 MB reserve rule
        /// as TransferStorageFolder, plus a subfolder check and a write probe of the target. Checks
        /// run in the order nothing to transfer, subfolder, space, access, so the first failing one
        /// picks the result; it also saves stage 1.
        /// </summary>
        public CheckResult CheckSpace(IEnumerable<ExtensionInfo> extensions, string newFolder)
        {
            var folderTransferMap = ComposeListOfExtensionToTransfer(extensions, newFolder);

            Logger.InfoFormat("Precheck stage");
            _data.Stage = 1;
            SaveData();

            // Tests the whole map, so entries with a non-Ok reason keep it non-empty.
            if (!folderTransferMap.Any())
            {
                return new NothingToTransferCheckResult(folderTransferMap);
            }

            var folders = folderTransferMap.Where(t => t.Value == NoTransferReason.Ok).Select(t => t.Key).ToList();

            bool hasFreeSpace;
            var newFolderDrive = Path.GetPathRoot(newFolder);

            var copyFolders = folders.Where(f => !string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();
            var moveFolders = folders.Where(f => string.Equals(((DirectoryInfo)f.FileSystemObject).Root.Name, newFolderDrive, StringComparison.InvariantCultureIgnoreCase)).ToList();

            // Compares each move source with the target after NormalizeDirectoryPath; a source
            // E:\Mods with target E:\Mods matches directly, other nestings are decided by
            // IsSubfolderOrSelf.
            var blockingFolders = moveFolders.Where(t =>
            {
                var mfn = FileSystemUtils.NormalizeDirectoryPath(t.FileSystemObject.FullName);
                var nfd = FileSystemUtils.NormalizeDirectoryPath(newFolder);

                return mfn == nfd || FileSystemUtils.IsSubfolderOrSelf(mfn, nfd);
            });

            if (blockingFolders.Any())
            {
                return new CannotMoveToSubfolder(newFolder, blockingFolders.Select(t => t.FileSystemObject.FullName), folderTransferMap);
            }

            ulong spaceRequired = 0;
            if (copyFolders.Any())
            {
                // Summed only for copies, and carried in every later result so a caller can show
                // the required size.
                spaceRequired = copyFolders.Select(t => t.FileSystemObject.FullName).Aggregate((ulong) 0, (current, f) => current + FileSystemUtils.GetFolderSize(f));
                hasFreeSpace = FileSystemUtils.GetDriveFreeSpace(Path.GetPathRoot(newFolder)) > spaceRequired + 100*1024*1024; //100 MB reserve
            }
            else
            {
                hasFreeSpace = true;
            }

            if (!hasFreeSpace)
            {
                return new NotEnoughSpaceCheckResult(spaceRequired, folderTransferMap, new DriveInfo(Path.GetPathRoot(newFolder)));
            }

            // Creates newFolder if missing and probes it with a test file; a false result gives
            // UnaccessibleCheckResult with no exception attached.
            try
            {
                if (!EnsureDirectory(newFolder))
                {
                    return new UnaccessibleCheckResult(null, spaceRequired, folderTransferMap);
                }
            }
            catch (Exception ex)
            {
                return new UnaccessibleCheckResult(ex, spaceRequired, folderTransferMap);
            }

            return new OkCheckResult(spaceRequired, folderTransferMap);
        }

        /// <summary>
        /// Applies the same filters as the gathering stage but records a reason for each rejected
        /// extension. The same ExtensionInfo appearing twice in the input makes Dictionary.Add
        /// throw.
        /// </summary>
        private static IDictionary<ExtensionInfo, NoTransferReason> ComposeListOfExtensionToTransfer(IEnumerable<ExtensionInfo> extensions, string newFolder)
        {
            IDictionary<ExtensionInfo, NoTransferReason> folders = new Dictionary<ExtensionInfo, NoTransferReason>();

            foreach (var extensionInfo in extensions)
            {
                var dir = extensionInfo.FileSystemObject as DirectoryInfo;

                if (dir == null)
                {
                    Logger.InfoFormat("Ignoring extension - extension dir is not set: {0}", extensionInfo.Identifier);
                    folders.Add(extensionInfo, NoTransferReason.DirectoryNotSet);
                    continue;
                }

                if (!Directory.Exists(dir.FullName))
                {
                    Logger.InfoFormat("Ignoring extension - extension dir doesn't exist: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                    folders.Add(extensionInfo, NoTransferReason.DirectoryNotExists);
                    continue;
                }

                if ((dir.Attributes).HasFlag(FileAttributes.ReparsePoint))
                {
                    Logger.InfoFormat("Ignoring extension - directory is reparse point: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                    folders.Add(extensionInfo, NoTransferReason.DirectoryIsReparsePoint);
                    continue;
                }

                var parent = dir.Parent;

                if (parent == null)
                {
                    Logger.InfoFormat("Ignoring extension - parent is wrong: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                    continue;
                }

                var pa = parent.FullName.NormalizePath();
                var na = newFolder.NormalizePath();

                if (pa != na)
                {
                    folders.Add(extensionInfo, NoTransferReason.Ok);
                    Logger.InfoFormat("Adding extension: {0}, {1}", extensionInfo.Identifier, extensionInfo.FileSystemObject.FullName);
                }
            }

            return folders;
        }

        /// <summary>
        /// Clears the pending target and saves it; the stored stage is left unchanged.
        /// </summary>
        public void CancelTransfer()
        {
            _data.NewFolderPath = null;
            SaveData();
        }
    }
}
