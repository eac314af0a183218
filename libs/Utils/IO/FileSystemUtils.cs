/*
 * Static helpers for the mod folders: sizes, free space, path comparison, copying, and deletion.
 * IsNtfs and GetFileSystemObjectSize log failures and return a fallback instead of throwing.
 * TryDeleteDirectoryAsync logs each failure and retries. The other methods let I/O exceptions pass
 * to the caller. Path helpers treat forward and back slashes alike and compare paths ignoring
 * case. DirectoryCopy runs on the thread pool and reports cumulative bytes per file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using log4net;

namespace Utils.IO
{
    public static class FileSystemUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FileSystemUtils));

        /// <summary>
        /// Both separators, so paths written with either slash trim and split the same way.
        /// </summary>
        private static readonly char[] Separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        public static bool IsNtfs(string path)
        {
            try
            {
                // Works from the full path's root, so relative paths are judged by the drive they
                // resolve to.
                var root = Path.GetPathRoot(Path.GetFullPath(path));
                if (string.IsNullOrEmpty(root)) return false;
                var drive = new DriveInfo(root);
                // A drive that is not ready counts as not NTFS. Any exception, such as DriveInfo
                // refusing the root, is logged at debug level and also gives false.
                return drive.IsReady && string.Equals(drive.DriveFormat, "NTFS", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
                return false;
            }
        }

        /// <summary>Bytes of all files below the folder; 0 for a missing folder.</summary>
        public static ulong GetFolderSize(string path)
        {
            var directory = new DirectoryInfo(path);
            if (!directory.Exists) return 0;
            ulong size = 0;
            foreach (var file in directory.EnumerateFiles("*", SearchOption.AllDirectories))
            {
                size += (ulong)file.Length;
            }
            return size;
        }

        /// <summary>Size of a file or of a folder with its content; null if it does not exist or cannot be read.</summary>
        public static ulong? GetFileSystemObjectSize(this FileSystemInfo fileSystemObject)
        {
            if (fileSystemObject == null) return null;
            try
            {
                // Refresh drops cached state so a file or folder deleted since the object was made
                // gives null.
                fileSystemObject.Refresh();
                if (!fileSystemObject.Exists) return null;
                var file = fileSystemObject as FileInfo;
                if (file != null) return (ulong)file.Length;
                // Anything that is not a FileInfo is measured as a folder by summing every file
                // below it.
                return GetFolderSize(fileSystemObject.FullName);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                return null;
            }
        }

        public static ulong GetDriveFreeSpace(string driveRoot)
        {
            var drive = new DriveInfo(driveRoot);
            // AvailableFreeSpace is what the current user may use, which can be less than the
            // drive's total free space when quotas apply.
            return (ulong)drive.AvailableFreeSpace;
        }

        /// <summary>Deletes the folder, retrying a few times while files are still held; true when it is gone.</summary>
        public static async Task<bool> TryDeleteDirectoryAsync(string path, bool recursive)
        {
            // Five attempts with waits of 200, 400, 600, 800 and 1000 ms, 3 seconds in all. A wait
            // also follows the last failure.
            for (var attempt = 0; attempt < 5; attempt++)
            {
                try
                {
                    if (!Directory.Exists(path)) return true;
                    foreach (var file in new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories))
                    {
                        // Directory.Delete fails on read-only files, so the flag is cleared first.
                        if ((file.Attributes & FileAttributes.ReadOnly) != 0) file.Attributes &= ~FileAttributes.ReadOnly;
                    }
                    Directory.Delete(path, recursive);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Warn(string.Format("Unable to delete directory {0} (attempt {1})", path, attempt + 1), ex);
                }
                await Task.Delay(200 * (attempt + 1)).ConfigureAwait(false);
            }
            // After the last attempt, success means only that the folder is gone, whoever removed
            // it.
            return !Directory.Exists(path);
        }

        /// <summary>The path of the same-named folder or file inside <paramref name="newParent"/>.</summary>
        public static string ReparentPath(string path, string newParent)
        {
            // Trimming first makes a trailing separator harmless: @"C:\a\@ace\" with @"D:\b" gives
            // @"D:\b\@ace".
            var name = Path.GetFileName(path.TrimEnd(Separators));
            return Path.Combine(newParent, name);
        }

        /// <summary>Uses one kind of separator and drops trailing separators.</summary>
        public static string NormalizeDirectoryPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return path ?? string.Empty;
            var normalized = path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            var trimmed = normalized.TrimEnd(Path.DirectorySeparatorChar);
            // An empty result or a bare drive keeps one separator, so "/" becomes "\" and "C:/"
            // becomes "C:\", not "C:".
            return trimmed.Length == 0 || trimmed.EndsWith(":") ? trimmed + Path.DirectorySeparatorChar : trimmed;
        }

        /// <summary>True if <paramref name="path"/> is <paramref name="folder"/> or lies inside it.</summary>
        public static bool IsSubfolderOrSelf(string folder, string path)
        {
            // Trailing separators are trimmed again so a drive root and the same root with a
            // separator compare equal.
            var f = NormalizeDirectoryPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            var p = NormalizeDirectoryPath(path).TrimEnd(Path.DirectorySeparatorChar);
            if (string.Equals(f, p, StringComparison.OrdinalIgnoreCase)) return true;
            // Adding the separator before the prefix test keeps C:\mod from matching C:\mods\x,
            // while C:\mod\x still matches.
            return p.StartsWith(f + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True if the file name ends with one of the extensions (case-insensitive, with the dot).</summary>
        public static bool MatchExtension(this string fileName, params string[] extensions)
        {
            if (string.IsNullOrEmpty(fileName) || extensions == null) return false;
            var extension = Path.GetExtension(fileName);
            // Path.GetExtension returns the dot, so extensions must be given as ".pbo", not "pbo".
            // A name with no extension matches only an empty string.
            return extensions.Any(e => string.Equals(extension, e, StringComparison.OrdinalIgnoreCase));
        }

        public static IEnumerable<string> EnumerateFiles(string path, string[] searchPatterns, SearchOption searchOption)
        {
            // Every pattern lists the folder again, and Distinct makes a file matched by two
            // patterns appear once.
            return searchPatterns.SelectMany(p => Directory.EnumerateFiles(path, p, searchOption)).Distinct();
        }

        /// <summary>Copies a folder's files (and sub-folders if asked), reporting each file to <paramref name="progress"/>.</summary>
        public static Task DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite,
            IProgress<FileProgressData> progress)
        {
            // The work runs on the thread pool; a missing source or a failed copy surfaces as an
            // exception when the task is awaited.
            return Task.Run(() =>
            {
                var source = new DirectoryInfo(sourceDirName);
                if (!source.Exists)
                {
                    throw new DirectoryNotFoundException("Source directory does not exist: " + sourceDirName);
                }
                // The file list is taken first so the total is known before the first report.
                var files = source.EnumerateFiles("*", copySubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList();
                var total = (ulong)files.Sum(f => f.Length);
                ulong done = 0;
                Directory.CreateDirectory(destDirName);
                foreach (var file in files)
                {
                    // The path below the source folder, so "src\sub\a.pbo" lands at
                    // "dest\sub\a.pbo".
                    var relative = file.FullName.Substring(source.FullName.TrimEnd(Separators).Length).TrimStart(Separators);
                    var target = Path.Combine(destDirName, relative);
                    var targetDir = Path.GetDirectoryName(target);
                    if (!string.IsNullOrEmpty(targetDir)) Directory.CreateDirectory(targetDir);
                    file.CopyTo(target, overwrite);
                    // BytesDone is cumulative; after the last file it equals the total.
                    done += (ulong)file.Length;
                    if (progress != null) progress.Report(new FileProgressData(file.FullName, done, total));
                }
                if (copySubDirs)
                {
                    // Folders are made after the files so empty sub-folders also exist in the
                    // copy.
                    foreach (var dir in source.EnumerateDirectories("*", SearchOption.AllDirectories))
                    {
                        var relative = dir.FullName.Substring(source.FullName.TrimEnd(Separators).Length).TrimStart(Separators);
                        Directory.CreateDirectory(Path.Combine(destDirName, relative));
                    }
                }
            });
        }

        /// <summary>Deletes the file, then every folder above it that became empty, up to (not including) <paramref name="root"/>.</summary>
        public static void DeleteFileAndEmptyDirectoryHierarchy(FileInfo file, DirectoryInfo root)
        {
            // The folder is taken before the delete, since the climb starts there.
            var directory = file.Directory;
            if (file.Exists) file.Delete();
            var rootPath = root.FullName.TrimEnd(Separators);
            // The climb stops at the root, at any folder outside it, and at the top of the tree.
            while (directory != null
                   && directory.FullName.TrimEnd(Separators).Length > rootPath.Length
                   && IsSubfolderOrSelf(rootPath, directory.FullName))
            {
                // The first folder still holding anything ends the climb, because the folders
                // above it cannot be empty. Missing folders are passed over.
                if (directory.Exists && directory.EnumerateFileSystemInfos().Any()) break;
                if (directory.Exists) directory.Delete();
                directory = directory.Parent;
            }
        }
    }
}
