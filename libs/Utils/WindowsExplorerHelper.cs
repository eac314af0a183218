/*
 * Opens Windows Explorer on a path and selects the item when the path is a file. When the path
 * does not exist or the process cannot be started, it logs a warning instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;

namespace Utils
{
    public static class WindowsExplorerHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WindowsExplorerHelper));

        /// <summary>Shows a folder in Windows Explorer; for a file, its folder with the file selected.</summary>
        public static void OpenFolder(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    // The quotes keep a path with spaces as one argument to /select.
                    Process.Start("explorer.exe", "/select,\"" + path + "\"");
                }
                else if (Directory.Exists(path))
                {
                    Process.Start("explorer.exe", "\"" + path + "\"");
                }
                else
                {
                    Logger.WarnFormat("Cannot open missing folder {0}", path);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }
    }
}
