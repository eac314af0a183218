/*
 * Extension storage for mods on local disk: a set of directories, single added paths, excluded
 * folders, and file system watchers for autodetection. Change notifications can be suppressed and
 * later resumed, with clearNotifications defaulting to false.
 */
using Launcher.Extensions.Models;
using System.Collections.Generic;
using System.IO;
using Utils;
using Utils.Collections;

namespace Launcher.Extensions
{
    public interface ILocalExtensionStorage : IExtensionStorage, IAsyncPreloadable, ILocalExtensionStorageAutodetection
    {
        ISet<DirectoryInfo> Directories { get; }

        void SuppressChangeNotification();
        void ResumeChangeNotification(bool clearNotifications = false);
        void UpdateExcludedFiles(string[] excludedFolderPaths);
        void AddDirectory(string directory);
        void AddFileSystemObject(string path);
    }

    public interface ILocalExtensionStorageAutodetection
    {
        /// <summary>
        /// Watchers are exposed read-only; they are added and removed by path through the methods
        /// below.
        /// </summary>
        NotifyingReadOnlyObservableCollection<FileSystemWatcher> Watchers { get; }
        void AddWatcher([NotNull] string path);
        void RemoveWatcher([NotNull] string path);
        [NotNull]
        IEnumerable<DirectoryInfo> ListWatcherPaths();
    }
}
