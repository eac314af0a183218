/*
 * Scans a mod folder recursively for .dll files and reads each file's machine type from its PE
 * header. It then groups the files into libraries by lower-cased name with any platform suffix
 * removed, so "Foo_x64.dll" and "foo.dll" form one library "foo". A missing folder gives an empty
 * result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Launcher.Extensions
{
    /// <summary>
    /// Finds the native libraries (*.dll) of a mod folder and reads their platform from the PE header.
    /// </summary>
    internal class ExtensionLibrariesChecker
    {
        private const ushort MachineI386 = 0x14c;
        private const ushort MachineAmd64 = 0x8664;
        private static readonly Regex PlatformSuffix = new Regex(@"(_x64|_x86|_64|_32)$", RegexOptions.IgnoreCase);

        public ExtensionLibrariesCheckResult Check(string modFolderPath)
        {
            var files = Directory.Exists(modFolderPath)
                ? Directory.EnumerateFiles(modFolderPath, "*.dll", SearchOption.AllDirectories).Select(ReadFile).ToList()
                : new System.Collections.Generic.List<ExtensionLibraryFile>();

            var libraries = files
                .GroupBy(t => PlatformSuffix.Replace(Path.GetFileNameWithoutExtension(t.FullName), "").ToLowerInvariant())
                .Select(g => new ExtensionLibrary(g.Key, g));
            return new ExtensionLibrariesCheckResult(libraries);
        }

        private static ExtensionLibraryFile ReadFile(string path)
        {
            // Used only as a fallback when the header gives no answer: a name ending in _x64 or
            // _64 counts as 64-bit, and any other name counts as 32-bit.
            var suffix64 = Regex.IsMatch(Path.GetFileNameWithoutExtension(path), @"(_x64|_64)$", RegexOptions.IgnoreCase);
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(path)))
                {
                    // The first two bytes must be the DOS signature; otherwise the file is
                    // reported as not correct.
                    if (reader.ReadUInt16() != 0x5A4D) // MZ
                        return new ExtensionLibraryFile(path, suffix64 ? Bitness.Bitness64 : Bitness.Bitness32, false);
                    // Offset 0x3C of the DOS header holds the file offset of the PE signature. The
                    // COFF header follows that signature, and its first field is the machine type.
                    reader.BaseStream.Seek(0x3C, SeekOrigin.Begin);
                    reader.BaseStream.Seek(reader.ReadInt32(), SeekOrigin.Begin);
                    if (reader.ReadUInt32() != 0x00004550) // PE\0\0
                        return new ExtensionLibraryFile(path, suffix64 ? Bitness.Bitness64 : Bitness.Bitness32, false);
                    var machine = reader.ReadUInt16();
                    if (machine == MachineAmd64)
                        return new ExtensionLibraryFile(path, Bitness.Bitness64, true);
                    // Any other machine type falls through to the final return and is reported as
                    // incorrect, with its bitness taken from the name suffix.
                    if (machine == MachineI386)
                        return new ExtensionLibraryFile(path, Bitness.Bitness32, true);
                }
            }
            catch (Exception)
            {
                // unreadable or truncated file: reported as corrupted below
            }
            return new ExtensionLibraryFile(path, suffix64 ? Bitness.Bitness64 : Bitness.Bitness32, false);
        }
    }
}
