/*
 * Passes UgcDownloadCompleteEventArgs unchanged to the base class, which exposes it as Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcDownloadCompleteMessage : SteamReplyMessage<UgcDownloadCompleteEventArgs>
    {
        public UgcDownloadCompleteMessage(UgcDownloadCompleteEventArgs args) : base(args)
        {
        }
    }
}
