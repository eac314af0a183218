/*
 * Wraps an AuthorNameServiceEventArgs as a reply message; the base class exposes it unchanged as
 * Args.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    public class AuthorNameRetrievedMessage : SteamReplyMessage<AuthorNameServiceEventArgs>
    {
        public AuthorNameRetrievedMessage(AuthorNameServiceEventArgs args) : base(args)
        {
        }
    }
}
