// ReSharper disable InconsistentNaming
namespace Launcher.Steam
{
    /// <summary>
    /// Mutable progress record: bytes downloaded, bytes total, and whether a download is running.
    /// </summary>
    public class DlcDownloadProgress
    {
        public ulong bytesDownloaded;
        public ulong bytesTotal;
        public bool downloading;

        public DlcDownloadProgress()
        {
        }
    }
}
