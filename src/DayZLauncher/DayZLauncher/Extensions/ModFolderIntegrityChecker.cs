/*
 * Decides whether a path is a usable mod folder: it must be a non-null, existing directory with an
 * "Addons" subfolder holding at least one .pbo or .ebo file. The first failing test sets the
 * ModCorruptedResult reason, and any exception becomes ExceptionOnCheck instead of propagating.
 * IsModFolder is true only for ModOkResult.
 */
using System;
using System.IO;
using System.Linq;

namespace Launcher.Extensions
{
    internal class ModFolderIntegrityChecker : IModFolderIntegrityChecker
    {
        public bool IsModFolder(string path)
        {
            return Check(path) is ModOkResult;
        }

        public IModIntegrityCheckerResult Check(string path)
        {
            try
            {
                if (path == null)
                {
                    return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotSet);
                }

                if (!Directory.Exists(path))
                {
                    return new ModCorruptedResult(ModCorruptionReason.FileSystemObjectNotExists, path);
                }

                var addonFolder = Path.Combine(path, "Addons");
                if (!Directory.Exists(addonFolder))
                {
                    return new ModCorruptedResult(ModCorruptionReason.AddonFolderNotFound);
                }

                // Only files directly inside Addons count; the default search does not recurse.
                if (!Directory.EnumerateFiles(addonFolder, "*.pbo").Any() && !Directory.EnumerateFiles(addonFolder, "*.ebo").Any())
                {
                    return new ModCorruptedResult(ModCorruptionReason.NoPboOrEboFoundInAddonsFolder);
                }

                return new ModOkResult();
            }
            catch (Exception ex)
            {
                return new ModCorruptedResult(ModCorruptionReason.ExceptionOnCheck, ex);
            }
        }
    }
}
