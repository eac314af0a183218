/*
 * Checks an extension by passing its folder's full path to a ModFolderIntegrityChecker; an
 * extension without a file system object is reported as corrupted with FileSystemObjectNotSet.
 * CheckAndMark runs any checker and stores the result on the extension before returning it.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    /// <summary>
    /// Checks the mod folder of an extension (Addons folder with .pbo/.ebo files).
    /// </summary>
    internal class ModIntegrityChecker : IModIntegrityChecker
    {
        private readonly IModFolderIntegrityChecker _folderChecker = new ModFolderIntegrityChecker();

        public IModIntegrityCheckerResult Check(ExtensionInfo extension)
        {
            if (extension.FileSystemObject == null)
                return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotSet);
            return _folderChecker.Check(extension.FileSystemObject.FullName);
        }
    }

    internal static class ModIntegrityCheckerExtensions
    {
        public static IModIntegrityCheckerResult CheckAndMark(this IModIntegrityChecker checker, ExtensionInfo extension)
        {
            var result = checker.Check(extension);
            extension.ModCheckResult = result;
            return result;
        }
    }
}
