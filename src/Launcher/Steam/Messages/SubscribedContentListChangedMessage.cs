/*
 * Wraps a ContentListChangedArgs, the same argument type as AddonListChangedMessage, so only this
 * class distinguishes the two.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class SubscribedContentListChangedMessage : SteamReplyMessage<ContentListChangedArgs>
    {
        public SubscribedContentListChangedMessage(ContentListChangedArgs args) : base(args)
        {
        }
    }
}
