/*
 * Passes UgcDownloadProgressArgs unchanged to the base class, which exposes it to handlers as
 * Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcDownloadProgressChangedMessage : SteamReplyMessage<UgcDownloadProgressArgs>
    {
        public UgcDownloadProgressChangedMessage(UgcDownloadProgressArgs args) : base(args)
        {
        }
    }
}
