/*
 * Passes UgcItemStateChangedEventArgs unchanged to the base class, which exposes it to handlers as
 * Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcItemStatusChangedMessage : SteamReplyMessage<UgcItemStateChangedEventArgs>
    {
        public UgcItemStatusChangedMessage(UgcItemStateChangedEventArgs args) : base(args)
        {
        }
    }
}
