/*
 * Builds a FileDownloadAndCopyArg from the wrap during construction, so handlers read the copied
 * handle and destination from Args.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class FileDownloaderCopyCompleteMessage : SteamReplyMessage<FileDownloadAndCopyArg>
    {
        public FileDownloaderCopyCompleteMessage(FileDownloadCopyWrap wrap) : base(new FileDownloadAndCopyArg(wrap))
        {
        }
    }
}
