// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;

namespace SteamLayerWrap
{
    /// <summary>Result of a Workshop (un)subscription request.</summary>
    public class SubscribeArgs : EventArgs
    {
        public SubscribeArgs()
        {
        }

        public SubscribeArgs(ulong publishedId, int errorCode)
        {
            PublishedId = publishedId;
            ErrorCode = errorCode;
        }

        public ulong PublishedId { get; set; }

        /// <summary>Steam result code (EResult) of a failed request.</summary>
        public int ErrorCode { get; set; }
    }
}
