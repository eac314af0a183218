namespace Launcher.Steam.Messages
{
    /// <summary>
    /// A Steam callback result, queued by the Steam facade and sent through the mediator after each Steam tick.
    /// </summary>
    public abstract class SteamReplyMessage
    {
    }

    public abstract class SteamReplyMessage<TArgs> : SteamReplyMessage
    {
        protected SteamReplyMessage(TArgs args)
        {
            Args = args;
        }

        public TArgs Args { get; private set; }
    }
}
