/*
 * Wraps FileInfo and DirectoryInfo so that each read of existence, time or length refreshes the
 * cached state first and reflects the disk at that moment. Files compare equal by full path,
 * ignoring case, and a directory hands out its files already wrapped, so they can serve as keys in
 * sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Utils.IO
{
    /// <summary>A file of a <see cref="IFileSystemServicesContainer"/>; two instances are equal when they name the same file.</summary>
    public class SmartFileInfo : IEquatable<SmartFileInfo>
    {
        private readonly FileInfo _file;

        public SmartFileInfo(string path)
        {
            _file = new FileInfo(path);
        }

        public string FullName
        {
            get { return _file.FullName; }
        }

        public bool Exists
        {
            // FileInfo caches what it first read; without Refresh a file created or deleted later
            // would keep its old state.
            get { _file.Refresh(); return _file.Exists; }
        }

        public DateTime LastWriteTimeUtc
        {
            get { _file.Refresh(); return _file.LastWriteTimeUtc; }
        }

        /// <summary>Length in bytes; 0 for a missing file.</summary>
        public long GetLength()
        {
            _file.Refresh();
            // FileInfo.Length throws for a missing file, so the existence check turns that case
            // into 0.
            return _file.Exists ? _file.Length : 0;
        }

        public bool Equals(SmartFileInfo other)
        {
            return other != null && string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SmartFileInfo);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so equal instances always hash
            // alike.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }

        public override string ToString()
        {
            return FullName;
        }
    }

    /// <summary>A directory of a <see cref="IFileSystemServicesContainer"/>.</summary>
    public class SmartDirectoryInfo
    {
        private readonly DirectoryInfo _directory;

        public SmartDirectoryInfo(string path)
        {
            _directory = new DirectoryInfo(path);
        }

        public string FullName
        {
            get { return _directory.FullName; }
        }

        public bool Exists
        {
            get { _directory.Refresh(); return _directory.Exists; }
        }

        /// <summary>The matching files; none for a missing directory.</summary>
        public IEnumerable<SmartFileInfo> EnumerateFiles(string searchPattern, SearchOption searchOption)
        {
            // DirectoryInfo.EnumerateFiles throws for a missing directory; the check returns an
            // empty sequence instead.
            if (!Exists) return Enumerable.Empty<SmartFileInfo>();
            return _directory.EnumerateFiles(searchPattern, searchOption).Select(f => new SmartFileInfo(f.FullName));
        }
    }
}
