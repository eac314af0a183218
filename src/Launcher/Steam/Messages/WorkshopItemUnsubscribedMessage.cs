/*
 * Wraps a SubscribeArgs; only the message class, not the argument, marks this as an
 * unsubscription.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class WorkshopItemUnsubscribedMessage : SteamReplyMessage<SubscribeArgs>
    {
        public WorkshopItemUnsubscribedMessage(SubscribeArgs args) : base(args)
        {
        }
    }
}
