/*
 * Passes UgcItemDownloadCompleteEventArgs unchanged to the base class, which exposes it to
 * handlers as Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcDownloadItemCompleteMessage : SteamReplyMessage<UgcItemDownloadCompleteEventArgs>
    {
        public UgcDownloadItemCompleteMessage(UgcItemDownloadCompleteEventArgs args) : base(args)
        {
        }
    }
}
