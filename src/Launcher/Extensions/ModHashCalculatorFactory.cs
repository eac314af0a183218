using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Utils.GameData;

namespace Launcher.Extensions
{
    internal static class ModHashCalculatorFactory
    {
        public static ModHashCalculator CreateDefault()
        {
            return new ModHashCalculator(null);
        }

        public static ModHashCalculator CreateDefault(PboRegistry pboRegistry)
        {
            return new ModHashCalculator(pboRegistry);
        }
    }

    /// <summary>
    /// Hash of a mod folder: SHA1 over the SHA1 hashes that close each .pbo/.ebo of its Addons folder (ordered by file name),
    /// taken from the PBO registry when it knows the file.
    /// Servers report the same hash for their mods, which is how the server browser matches them.
    /// </summary>
    internal class ModHashCalculator
    {
        private const int PboHashLength = 20;
        private readonly PboRegistry _pboRegistry;

        public ModHashCalculator(PboRegistry pboRegistry)
        {
            _pboRegistry = pboRegistry;
        }

        public ModHash CalculateHash(string modDirectoryPath)
        {
            var addons = new DirectoryInfo(Path.Combine(modDirectoryPath, "Addons"));
            var files = addons.Exists
                ? addons.GetFiles("*.pbo").Concat(addons.GetFiles("*.ebo")).OrderBy(t => t.Name, StringComparer.OrdinalIgnoreCase).ToList()
                : new System.Collections.Generic.List<FileInfo>();

            using (var sha1 = SHA1.Create())
            {
                foreach (var file in files)
                {
                    var pboHash = GetPboHash(file);
                    sha1.TransformBlock(pboHash, 0, pboHash.Length, null, 0);
                }
                sha1.TransformFinalBlock(new byte[0], 0, 0);
                return new ModHash(sha1.Hash);
            }
        }

        private byte[] GetPboHash(FileInfo file)
        {
            var cached = _pboRegistry == null ? null : _pboRegistry.Get(file);
            if (cached != null && cached.Hash != null)
                return cached.Hash;

            var hash = new byte[PboHashLength];
            if (file.Length < PboHashLength)
                return hash;
            using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(-PboHashLength, SeekOrigin.End);
                fs.Read(hash, 0, PboHashLength);
            }
            return hash;
        }
    }

    internal class ModHash
    {
        public ModHash(byte[] shortHash)
        {
            ShortHash = shortHash;
        }

        public byte[] ShortHash { get; private set; }
    }
}
