namespace Launcher.Steam
{
    /// <summary>
    /// Encapsulates the download status of an individual download item.
    /// </summary>
    public enum DownloadItemStatus
    {
        /// <summary>
        /// None is zero, the value of an unset status.
        /// </summary>
        None,
        Queued,
        Invalid,
        DownloadInProgress,
        Downloaded,
        Failed,
        Cancelled,
        Paused
    }
}
