/*
 * Converts the FileDownloadWrap into a FileDownloadArg on construction. The download-failed
 * message shares this argument type.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class FileDownloaderCopyFailedMessage : SteamReplyMessage<FileDownloadArg>
    {
        public FileDownloaderCopyFailedMessage(FileDownloadWrap wrap) : base(new FileDownloadArg(wrap))
        {
        }
    }
}
