/*
 * Deletes an extension's file or folder from disk. It returns false when no file system object is
 * set, or when an unexpected error is logged. It returns true after a delete, when the item is
 * already gone, or when the path lies in the workshop cache, which is left untouched.
 */
using System;
using System.IO;
using Launcher.ViewModels;
using Utils;
using log4net;

namespace Launcher.Extensions
{
    public static class CommonExtensionUtils
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public static bool DeleteFromFileSystem([NotNull] this Launcher.Extensions.Models.ExtensionInfo addon)
        {
            if (addon.FileSystemObject == null)
                return false;

            if (WorkshopCacheHelper.IsPathInWorkshopCache(addon.FileSystemObject.FullName))
                return true;

            // Refresh drops cached state so that Exists reflects the disk right now rather than
            // when the object was created.
            addon.FileSystemObject.Refresh();

            try
            {
                if (addon.FileSystemObject.Exists)
                {
                    var directory = addon.FileSystemObject as DirectoryInfo;

                    if (directory != null)
                    {
                        directory.Refresh();
                        // The recursive delete removes the folder together with everything inside
                        // it.
                        directory.Delete(true);
                    }
                    else
                    {
                        addon.FileSystemObject.Delete();
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

            return true;
        }
    }
}
