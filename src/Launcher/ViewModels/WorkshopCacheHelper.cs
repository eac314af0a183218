/*
 * Reports whether a non-blank path contains a fixed workshop content folder segment, ignoring
 * case.
 */
using System;

namespace Launcher.ViewModels
{
    static class WorkshopCacheHelper
    {
        public static bool IsPathInWorkshopCache(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && path.IndexOf(@"workshop\content\221100", StringComparison.InvariantCultureIgnoreCase) > -1;
        }
    }
}
