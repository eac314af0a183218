/*
 * Uses the same FileDownloadArg conversion as the copy-failed message, so only the message class
 * distinguishes the two failures.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class FileDownloaderDownloadFailedMessage : SteamReplyMessage<FileDownloadArg>
    {
        public FileDownloaderDownloadFailedMessage(FileDownloadWrap wrap) : base(new FileDownloadArg(wrap))
        {
        }
    }
}
