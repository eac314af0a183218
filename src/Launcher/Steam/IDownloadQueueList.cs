using System.Collections.Generic;

namespace Launcher.Steam
{
    /// <summary>
    /// The writable download queue (the read-only view is <see cref="IReadOnlyDownloadQueue"/>).
    /// </summary>
    internal interface IDownloadQueueList : IList<DownloadQueueItem>
    {
    }
}
