/*
 * Passes UgcDownloadFailedArgs unchanged to the base class, which exposes it as Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcDownloadFailedMessage : SteamReplyMessage<UgcDownloadFailedArgs>
    {
        public UgcDownloadFailedMessage(UgcDownloadFailedArgs args) : base(args)
        {
        }
    }
}
