/*
 * Wraps a SubscribeArgs; three other subscription messages share this argument type.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class WorkshopItemSubscribedMessage : SteamReplyMessage<SubscribeArgs>
    {
        public WorkshopItemSubscribedMessage(SubscribeArgs args) : base(args)
        {
        }
    }
}
