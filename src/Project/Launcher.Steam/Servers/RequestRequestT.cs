/*
 * Describes a server-list query: its list type, details flag, filter, optional per-server callback
 * and cancellation token. LinearRequestQueue.Query wraps it in a RequestT.
 */
using System;
using System.Threading;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class RequestRequestT
    {
        /// <summary>
        /// This overload leaves ServerFound null and the token at its default, which is never
        /// cancelled.
        /// </summary>
        public RequestRequestT(ListType listType, bool requestDetails, ServerFilterWrap serverFilterWrap)
        {
            ListType = listType;
            RequestDetails = requestDetails;
            ServerFilterWrap = serverFilterWrap;
        }

        public RequestRequestT(ListType listType, bool requestDetails, ServerFilterWrap serverFilterWrap, EventHandler<RequestTServerAddedEventArgs> serverFound, CancellationToken ct)
        {
            ServerFound = serverFound;
            ListType = listType;
            RequestDetails = requestDetails;
            ServerFilterWrap = serverFilterWrap;
            CancellationToken = ct;
        }

        /// <summary>
        /// Public fields read by the RequestT constructor; RequestT subscribes only the delegates
        /// that are set at that moment.
        /// </summary>
        public EventHandler<RequestTServerAddedEventArgs> ServerFound;
        public EventHandler Complete;
        public CancellationToken CancellationToken { get; set; }
        public ListType ListType { get; set; }
        public bool RequestDetails { get; set; }
        public ServerFilterWrap ServerFilterWrap { get; set; }
    }
}
