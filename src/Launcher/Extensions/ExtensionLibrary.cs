/*
 * Models the result of a library scan. An ExtensionLibrary groups the ExtensionLibraryFile entries
 * that share a name, and its queries answer whether a platform is present and whether any file
 * failed the header check.
 */
using System.Collections.Generic;
using System.Linq;

namespace Launcher.Extensions
{
    /// <summary>
    /// A native library (game extension) of a mod: the 32-bit and/or 64-bit files sharing one name.
    /// </summary>
    public class ExtensionLibrary
    {
        public ExtensionLibrary(string invariantName, IEnumerable<ExtensionLibraryFile> files)
        {
            InvariantName = invariantName;
            Files = files.ToList();
        }

        public string InvariantName { get; private set; }

        public IList<ExtensionLibraryFile> Files { get; private set; }

        public bool Has32Bit
        {
            get { return Has(Bitness.Bitness32); }
        }

        public bool Has64Bit
        {
            get { return Has(Bitness.Bitness64); }
        }

        public bool IsCorrupted
        {
            // One bad file marks the whole library as corrupted, even if the file for the other
            // platform is fine.
            get { return Files.Any(t => !t.IsCorrect); }
        }

        public bool Has(Bitness bitness)
        {
            return Files.Any(t => t.Bitness == bitness);
        }

        /// <summary>
        /// Unlike Has, a file counts here only when its header was read successfully; the bitness
        /// of an incorrect file comes from its name suffix.
        /// </summary>
        public bool HasCorrect(Bitness bitness)
        {
            return Files.Any(t => t.Bitness == bitness && t.IsCorrect);
        }
    }

    public class ExtensionLibraryFile
    {
        public ExtensionLibraryFile(string fullName, Bitness bitness, bool isCorrect)
        {
            FullName = fullName;
            Bitness = bitness;
            IsCorrect = isCorrect;
        }

        public string FullName { get; private set; }

        public Bitness Bitness { get; private set; }

        /// <summary>false when the file is not a readable Windows library.</summary>
        public bool IsCorrect { get; private set; }
    }
}
