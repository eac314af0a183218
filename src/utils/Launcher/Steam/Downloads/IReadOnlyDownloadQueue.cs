/*
 * Read-only view of a download queue: enumerate items, get the next, current and active ones,
 * check a file handle, and see whether anything is downloading or waiting.
 */
using System.Collections.Generic;

namespace Launcher.Steam
{
    internal interface IReadOnlyDownloadQueue : IEnumerable<DownloadQueueItem>
    {
        DownloadQueueItem GetNext();
        DownloadQueueItem GetCurrent();
        IEnumerable<DownloadQueueItem> GetCurrents();
        bool Contains(ulong fileHandle);
        bool IsAnyDownloading { get; }
        bool IsAnyItemWaiting { get; }

        int Count { get; }

        IEnumerable<DownloadQueueItem> GetActive();
    }
}
