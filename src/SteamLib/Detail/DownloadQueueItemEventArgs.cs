/*
 * Event data carrying a single download queue item, stored as passed, null included.
 */
using System;
namespace Launcher.Steam
{
    public class DownloadQueueItemEventArgs : EventArgs
    {
        public DownloadQueueItem Item { get; private set; }

        public DownloadQueueItemEventArgs(DownloadQueueItem item)
        {
            Item = item;
        }
    }
}
