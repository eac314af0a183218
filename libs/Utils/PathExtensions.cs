using System;
using System.IO;

namespace Utils
{
    public static class PathExtensions
    {
        private static readonly char[] Separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        /// <summary>A form of the path for comparing: absolute, one kind of separator, no trailing separator, lower case.</summary>
        public static string NormalizePath(this string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            string full;
            try
            {
                full = Path.GetFullPath(path);
            }
            catch (Exception)
            {
                full = path;
            }
            full = full.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            var trimmed = full.TrimEnd(Separators);
            if (trimmed.Length == 0 || trimmed.EndsWith(":")) trimmed += Path.DirectorySeparatorChar;
            return trimmed.ToLowerInvariant();
        }

        /// <summary>True if both point to the same folder.</summary>
        public static bool IsSame(this DirectoryInfo directory, DirectoryInfo other)
        {
            if (directory == null || other == null) return directory == other;
            return directory.FullName.NormalizePath() == other.FullName.NormalizePath();
        }
    }
}
