/*
 * Passes ClientStatusChangedEventArgs unchanged to the base class, which exposes it to handlers as
 * Args.
 */
namespace Launcher.Steam.Messages
{
    public class SteamClientStatusChangedMessage : SteamReplyMessage<ClientStatusChangedEventArgs>
    {
        public SteamClientStatusChangedMessage(ClientStatusChangedEventArgs args) : base(args)
        {
        }
    }
}
