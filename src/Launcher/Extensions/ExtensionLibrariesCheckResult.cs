using System.Collections.Generic;
using System.Linq;

namespace Launcher.Extensions
{
    /// <summary>
    /// The native libraries (extensions) found in a mod folder.
    /// </summary>
    public class ExtensionLibrariesCheckResult
    {
        public ExtensionLibrariesCheckResult(IEnumerable<ExtensionLibrary> extensionLibraries)
        {
            ExtensionLibraries = extensionLibraries.ToList();
        }

        public IList<ExtensionLibrary> ExtensionLibraries { get; private set; }
    }
}
