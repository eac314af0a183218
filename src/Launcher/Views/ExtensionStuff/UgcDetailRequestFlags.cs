/*
 * Flags for which UGC detail parts to request.
 */
using System;

namespace Launcher.Steam
{
    [Flags]
    public enum UgcDetailRequestFlags
    {
        None = 0,

        Metadata = 1 << 0,
        Children = 1 << 1,
        Description = 1 << 2,
        KeyValueTags = 1 << 3,

        /// <summary>
        /// All combines 1, 2, 4 and 8 into 15.
        /// </summary>
        All = Metadata | Children | Description | KeyValueTags
    }
}
