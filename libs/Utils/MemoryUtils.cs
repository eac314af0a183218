/*
 * Frees memory and then asks Windows to trim the process's working set, logging any failure
 * instead of throwing it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using log4net;

namespace Utils
{
    public static class MemoryUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MemoryUtils));

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

        /// <summary>Collects garbage and lets Windows page out the process's working set (e.g. when minimized).</summary>
        public static void MinimizeMemoryWorkingSet()
        {
            try
            {
                GC.Collect();
                // Finalizers run between the two collections, so objects they release are
                // reclaimed by the second pass.
                GC.WaitForPendingFinalizers();
                GC.Collect();
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    using (var process = Process.GetCurrentProcess())
                    {
                        // Passing -1 for both sizes asks Windows to remove as many pages as it can
                        // from the working set.
                        SetProcessWorkingSetSize(process.Handle, new IntPtr(-1), new IntPtr(-1));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }
    }
}
