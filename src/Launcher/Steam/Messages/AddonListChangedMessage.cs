/*
 * Wraps a ContentListChangedArgs as a reply message; the base class exposes it unchanged as Args.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class AddonListChangedMessage : SteamReplyMessage<ContentListChangedArgs>
    {
        public AddonListChangedMessage(ContentListChangedArgs args) : base(args)
        {
        }
    }
}
