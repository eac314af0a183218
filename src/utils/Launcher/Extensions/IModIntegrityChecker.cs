/*
 * Integrity checking contracts: one checks an extension, the other tells whether a path is a mod
 * folder and checks it. ModCorruptionReason lists why a check fails, including an exception during
 * the check.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    internal enum ModCorruptionReason
    {
        FileSystemObjectNotSet,
        FileSystemObjectNotExists,
        AddonFolderNotFound,
        NoPboOrEboFoundInAddonsFolder,
        ExceptionOnCheck
    }

    internal interface IModIntegrityChecker
    {
        IModIntegrityCheckerResult Check(ExtensionInfo extension);
    }

    internal interface IModFolderIntegrityChecker
    {
        bool IsModFolder(string path);
        IModIntegrityCheckerResult Check(string path);
    }
}
