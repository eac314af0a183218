/*
 * Passes UgcDownloadStartedArgs unchanged to the base class, which exposes it as Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcDownloadStartedMessage : SteamReplyMessage<UgcDownloadStartedArgs>
    {
        public UgcDownloadStartedMessage(UgcDownloadStartedArgs args) : base(args)
        {
        }
    }
}
