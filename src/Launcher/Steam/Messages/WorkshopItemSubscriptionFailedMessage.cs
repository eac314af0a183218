/*
 * Wraps a SubscribeArgs, the same type as the subscribed message, so only this class marks the
 * failure.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class WorkshopItemSubscriptionFailedMessage : SteamReplyMessage<SubscribeArgs>
    {
        public WorkshopItemSubscriptionFailedMessage(SubscribeArgs args) : base(args)
        {
        }
    }
}
