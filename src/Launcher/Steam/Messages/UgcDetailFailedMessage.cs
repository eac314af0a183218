/*
 * Passes UGCDetailsFailedArgs unchanged to the base class, which exposes it as Args.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class UgcDetailFailedMessage : SteamReplyMessage<UGCDetailsFailedArgs>
    {
        public UgcDetailFailedMessage(UGCDetailsFailedArgs args) : base(args)
        {
        }
    }
}
