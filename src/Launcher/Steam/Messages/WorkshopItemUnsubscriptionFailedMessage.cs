/*
 * Wraps a SubscribeArgs; only the message class, not the argument, marks this as a failed
 * unsubscription.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class WorkshopItemUnsubscriptionFailedMessage : SteamReplyMessage<SubscribeArgs>
    {
        public WorkshopItemUnsubscriptionFailedMessage(SubscribeArgs args) : base(args)
        {
        }
    }
}
