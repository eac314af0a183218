/*
 * Works out an extension's signature status from its Addons folder; UpdateProperties just
 * validates the argument and delegates to ExtensionSetBisignFlag. Each .pbo or .ebo counts as
 * signed when a matching "<name>.*.bisign" file sits beside it. All signed gives Full, some signed
 * gives Partial, and none signed gives None. A non-directory or missing object, a missing Addons
 * folder, no addon files, or any exception also gives None, and exceptions are logged as warnings.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Extensions.Models;
using log4net;
using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    internal class ModPropertyUpdater : IModPropertyUpdater
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public void UpdateProperties([NotNull] ExtensionInfo extensionInfo)
        {
            if (extensionInfo == null)
            {
                throw new ArgumentNullException(nameof(extensionInfo));
            }

            ExtensionSetBisignFlag(extensionInfo);
        }

        public static void ExtensionSetBisignFlag([NotNull] ExtensionInfo extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException(nameof(extension));
            }

            // Only an existing DirectoryInfo is inspected; a file or a missing directory yields
            // None.
            if (extension.FileSystemObject is DirectoryInfo && ((DirectoryInfo)extension.FileSystemObject).Exists)
            {
                try
                {
                    var allSigned = true;
                    var hasAny = false;

                    var sourcePath = Path.Combine(((DirectoryInfo)extension.FileSystemObject).FullName, "Addons");

                    if (!Directory.Exists(sourcePath))
                    {
                        extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                        return;
                    }

                    var files = FileSystemUtils.EnumerateFiles(sourcePath, new[] {"*.pbo", "*.ebo"}, SearchOption.TopDirectoryOnly).ToList();
                    if (!files.Any())
                    {
                        extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                        return;

                    }

                    foreach (var pbo in files)
                    {
                        // For example, foo.pbo counts as signed when a file such as
                        // foo.somekey.bisign exists in the same folder. A .pbo and an .ebo with
                        // the same base name use the same pattern.
                        var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(pbo);
                        var anySign = Directory.GetFiles(sourcePath, fileNameWithoutExtension + ".*.bisign").Any();
                        // Since the file list is non-empty here, two files with only one signed
                        // leave allSigned false and hasAny true, which gives Partial.
                        allSigned &= anySign;
                        hasAny |= anySign;
                    }

                    if (allSigned)
                    {
                        extension.ExtensionSignatureStatus = ExtensionSignatureStatus.Full;

                    }
                    else if (hasAny)
                    {
                        extension.ExtensionSignatureStatus = ExtensionSignatureStatus.Partial;
                    }
                    else
                    {
                        extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                    }


                }
                catch (Exception ex)
                {
                    extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
                    Logger.Warn(ex);
                }
            }
            else
            {
                extension.ExtensionSignatureStatus = ExtensionSignatureStatus.None;
            }
        }
    }
}
