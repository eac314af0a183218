/*
 * Passes UgcDetailsEventArgs unchanged to the base class, which exposes it as Args.
 */
namespace Launcher.Steam.Messages
{
    public class UgcDetailRecievedMessage : SteamReplyMessage<UgcDetailsEventArgs>
    {
        public UgcDetailRecievedMessage(UgcDetailsEventArgs args) : base(args)
        {
        }
    }
}
