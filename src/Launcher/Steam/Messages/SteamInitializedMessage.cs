/*
 * Passes SteamInitializedEventArgs unchanged to the base class, which exposes it as Args.
 */
namespace Launcher.Steam.Messages
{
    public class SteamInitializedMessage : SteamReplyMessage<SteamInitializedEventArgs>
    {
        public SteamInitializedMessage(SteamInitializedEventArgs args) : base(args)
        {
        }
    }
}
