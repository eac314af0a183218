/*
 * Runs server-list queries against one shared matchmaking service, one at a time. Query starts a
 * request at once when none is running and otherwise appends it to a first-in, first-out queue.
 * The constructor subscribes to the service's events, which feed responses into the current
 * RequestT. When a refresh completes, the queue advances and starts the next waiting request.
 * Cancelling a request's token either aborts the running request and advances, or drops a waiting
 * one from the queue.
 */
using System;
using System.Collections.Generic;
using log4net;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class LinearRequestQueue
    {
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
        /// <summary>
        /// Holds only the waiting requests, in arrival order; the running request lives in _current
        /// instead.
        /// </summary>
        private readonly SpecialQueue<RequestT> _queue = new SpecialQueue<RequestT>();
        private readonly object key = new object();
        /// <summary>
        /// Maps a list type and details flag to the service call that starts that list. Lookups
        /// with fresh keys work because struct equality compares the ListType and Details values.
        /// Official and Community issue the same internet call as Internet, so they differ only
        /// through the filter passed. Both Lan calls ignore the filter. A pair missing from the
        /// table throws KeyNotFoundException, which InitQuery catches.
        /// </summary>
        private static readonly IDictionary<RequestActionKey, Action<MatchmakingServiceWrap, ServerFilterWrap>> ActionForDetails = new Dictionary<RequestActionKey, Action<MatchmakingServiceWrap, ServerFilterWrap>>
            {
                {new RequestActionKey(ListType.Internet, true), (m, f) => m.RequestInternetServerListWithDetails(f)},
                {new RequestActionKey(ListType.Official, true), (m, f) => m.RequestInternetServerListWithDetails(f)},
                {new RequestActionKey(ListType.Community, true), (m, f) => m.RequestInternetServerListWithDetails(f)},
                {new RequestActionKey(ListType.Favorite, true), (m, f) => m.RequestFavoritesServerListWithDetails(f)},
                {new RequestActionKey(ListType.Friends, true), (m, f) => m.RequestFriendsServerListWithDetails(f)},
                {new RequestActionKey(ListType.Recent, true), (m, f) => m.RequestHistoryServerListWithDetails(f)},
                {new RequestActionKey(ListType.Lan, true), (m, f) => m.RequestLanServerListWithDetails()},
                {new RequestActionKey(ListType.Internet, false), (m, f) => m.RequestInternetServerList(f)},
                {new RequestActionKey(ListType.Official, false), (m, f) => m.RequestInternetServerList(f)},
                {new RequestActionKey(ListType.Community, false), (m, f) => m.RequestInternetServerList(f)},
                {new RequestActionKey(ListType.Favorite, false), (m, f) => m.RequestFavoritesServerList(f)},
                {new RequestActionKey(ListType.Friends, false), (m, f) => m.RequestFriendsServerList(f)},
                {new RequestActionKey(ListType.Recent, false), (m, f) => m.RequestHistoryServerList(f)},
                {new RequestActionKey(ListType.Lan, false), (m, f) => m.RequestLanServerList()}
            };
        /// <summary>
        /// The request now issued to the service, or null when idle; Query reads this to choose
        /// between starting and enqueuing.
        /// </summary>
        private RequestT _current;

        private MatchmakingServiceWrap MatchmakingServiceWrap { get; set; }

        /// <summary>
        /// Leaves the service unset and subscribes to no events.
        /// </summary>
        public LinearRequestQueue()
        {
        }

        /// <summary>
        /// Handlers are attached once here, and this class has no method that detaches them.
        /// </summary>
        public LinearRequestQueue(MatchmakingServiceWrap matchmakingService)
        {
            MatchmakingServiceWrap = matchmakingService;
            matchmakingService.ServerResponded += MatchmakingServiceOnServerResponded;
            matchmakingService.ServerFailedToRespond += MatchmakingServiceOnServerFailedToRespond;
            matchmakingService.RefreshComplete += MatchmakingServiceOnRefreshComplete;
        }

        /// <summary>
        /// Returns the wrapped request at once; callers follow it through its Task and events. For
        /// example, while A is running, Query(B) enqueues B and returns, and B starts when A's
        /// refresh completes or A is cancelled.
        /// </summary>
        public RequestT Query(RequestRequestT rr)
        {
            Logger.DebugFormat("Query");
            lock (key)
            {
                var requestT = new RequestT(rr);
                if (_current == null)
                {
                    _current = requestT;
                    // The request is started while the lock is held, so a concurrent Query sees
                    // _current already set and enqueues.
                    InitQuery(requestT);
                }
                else
                {
                    _queue.Enqueue(requestT);
                }
                return requestT;
            }
        }

        private void InitQuery(RequestT requestT)
        {
            // Clears whatever request the service has pending before this one is issued.
            MatchmakingServiceWrap.CancelRequest();
            Logger.InfoFormat("Init query {0}", requestT.ListType);
            try
            {
                var action = ActionForDetails[new RequestActionKey(requestT.ListType, requestT.RequestDetails)];
                // If the token is already cancelled, Register runs Cancel synchronously here.
                // Because lock is re-entrant, Cancel taking key again inside Query's lock does not
                // deadlock.
                requestT.CancellationToken.Register(t => Cancel((RequestT) t), requestT);
                requestT.QueryInitiated();
                action(MatchmakingServiceWrap, requestT.ServerFilterWrap);
                Logger.InfoFormat("Query initiated {0}", requestT.ListType);
            }
            catch (Exception e)
            {
                // Any failure, such as a missing table entry or a throwing service call, is logged
                // and treated as a cancel, which moves on to the next queued request.
                Logger.Error(e);
                Cancel(requestT);
            }
        }

        /// <summary>
        /// Aborts and advances past the running request, or removes a waiting one, then marks the
        /// request's task cancelled.
        /// </summary>
        private void Cancel(RequestT t)
        {
            lock (key)
            {
                if (ReferenceEquals(_current, t))
                {
                    MatchmakingServiceWrap.CancelRequest();
                    MoveToNext();
                }
                else
                {
                    _queue.Remove(t);
                }
            }
            // Runs outside the lock; TrySetCanceled leaves a task that has already completed
            // unchanged.
            t.Cancel();
        }

        private void MatchmakingServiceOnRefreshComplete(object sender, RefreshCompletedEventArgs e)
        {
            Logger.InfoFormat("LQ Refresh complete");
            if (_current == null)
            {
                return;
            }
            // SetTotalServerCount always returns true, so each refresh completion that finds a
            // current request finishes it and advances the queue.
            if (_current.SetTotalServerCount(e.ServerCount))
            {
                MoveToNext();
            }
        }

        private void MatchmakingServiceOnServerResponded(object sender, ServerRespondedEventArgs e)
        {
            Logger.DebugFormat("LQ Server responded");
            if (_current == null)
            {
                return;
            }
            // Responses are stored by the index the service reports; a repeated index overwrites
            // the earlier entry.
            _current.AddServer(e.ServerIndex, e.ServerInfo);
        }

        private void MoveToNext()
        {
            Logger.DebugFormat("MoveToNext");
            // Starting the next request inside the lock stops a concurrent Query from starting a
            // second one alongside it.
            lock (key)
            {
                if (_queue.IsEmpty)
                {
                    _current = null;
                }
                else
                {
                    _current = _queue.Dequeue();
                    InitQuery(_current);
                }
            }
        }

        private void MatchmakingServiceOnServerFailedToRespond(object sender, ServerFailedToRespondEventArgs e)
        {
            var current = _current;
        }

        /// <summary>
        /// A queue built on LinkedList so that Cancel can remove a waiting entry from the middle.
        /// Dequeue and Peek read First.Value, which throws when the list is empty, so callers check
        /// IsEmpty first.
        /// </summary>
        public class SpecialQueue<T>
        {
            private readonly LinkedList<T> _list = new LinkedList<T>(); 
            public  bool IsEmpty
            {
                get { return _list.Count == 0; }
            }

            public void Enqueue(T t)
            {
                _list.AddLast(t);
            }

            public T Dequeue()
            {
                var value = _list.First.Value;
                _list.RemoveFirst();
                return value;
            }

            public T Peek()
            {
                return _list.First.Value;
            }

            public bool Remove(T t)
            {
                return _list.Remove(t);
            }

            public int Count
            {
                get
                {
                    return _list.Count;
                }
            }
        }

        private struct RequestActionKey
        {
            public ListType ListType { get; set; }
            
            public bool Details { get; set; }

            public RequestActionKey(ListType listType, bool details) : this()
            {
                ListType = listType;
                Details = details;
            }
        }
    }
}
