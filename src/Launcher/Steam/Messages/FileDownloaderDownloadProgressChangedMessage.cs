/*
 * Turns a FileDownloadProgressWrap into a DownloadProgressArg during construction, so handlers
 * read FileHandle and Done through Args.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class FileDownloaderDownloadProgressChangedMessage : SteamReplyMessage<DownloadProgressArg>
    {
        public FileDownloaderDownloadProgressChangedMessage(FileDownloadProgressWrap wrap) : base(new DownloadProgressArg(wrap))
        {
        }
    }
}
