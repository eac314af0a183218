/*
 * Collects the results of one server-list query and reports them through events and a Task.
 * Servers arrive by index through AddServer; SetTotalServerCount signals the end of the refresh.
 * Either path can complete the request, raising Complete and resolving the Task, and cancelling
 * the token resolves it as cancelled instead. The TrySet calls mean only the first outcome sticks,
 * but Complete can still be raised more than once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam.Servers
{
    public class RequestT
    {
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
        /// <summary>
        /// Resolved with null on completion or cancelled through Cancel; exposed read-only through
        /// Task.
        /// </summary>
        public TaskCompletionSource<object> _tcs;
        private readonly IDictionary<int, GameServerItemWrap> _innerDictionary = new Dictionary<int, GameServerItemWrap>();
        public int TotalServerCount
        {
            get { return _totalServerCount; }
        }

        /// <summary>
        /// Stays 0 until SetTotalServerCount runs. Because AddServer compares the count only after
        /// adding, a count of at least 1 never equals 0, so AddServer cannot complete the request
        /// before the total is known.
        /// </summary>
        private int _totalServerCount;

        public RequestT(ListType listType, bool requestDetails, ServerFilterWrap filter)
        {
            _tcs = new TaskCompletionSource<object>();
            ListType = listType;
            RequestDetails = requestDetails;
            ServerFilterWrap = filter;
        }

        public RequestT(RequestRequestT rr)
        {
            _tcs = new TaskCompletionSource<object>();
            ListType = rr.ListType;
            RequestDetails = rr.RequestDetails;
            ServerFilterWrap = rr.ServerFilterWrap;
            Complete += rr.Complete;
            ServerFound += rr.ServerFound;
            CancellationToken = rr.CancellationToken;
            // If the token is already cancelled, Register runs Cancel at once and the task starts
            // out cancelled.
            rr.CancellationToken.Register(Cancel);
        }

        public event EventHandler<RequestTServerAddedEventArgs> ServerFound;
        public event EventHandler Complete;

        public Task Task { get { return _tcs.Task; }}

        public CancellationToken CancellationToken { get; set; }

        public int ComputedServerCount
        {
            get { return _innerDictionary.Count; }
        }

        public bool AddServer(int serverIndex, GameServerItemWrap serverInfo)
        {
            // Repeated indices overwrite rather than throw, so ComputedServerCount counts distinct
            // indices.
            if (_innerDictionary.ContainsKey(serverIndex))
            {
                _innerDictionary[serverIndex] = serverInfo;
            }
            else
            {
                _innerDictionary.Add(serverIndex, serverInfo);
            }
            ServerFound.Raise(this, new RequestTServerAddedEventArgs(serverIndex, serverInfo));
            Logger.DebugFormat("{0}/{1}", _innerDictionary.Count, TotalServerCount);
            // With a total of 3, the third distinct index completes the request and returns true;
            // extra responses raise Complete again, but TrySetResult changes nothing.
            if (_innerDictionary.Count == TotalServerCount)
            {
                RaiseComplete();
                _tcs.TrySetResult(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always completes and returns true, whatever the value and however many servers have
        /// arrived.
        /// </summary>
        public bool SetTotalServerCount(int value)
        {
            _totalServerCount = value;
            Logger.DebugFormat("{0}/{1}", _innerDictionary.Count, TotalServerCount);
            RaiseComplete();
            _tcs.TrySetResult(null);
            return true;
        }

        private void RaiseComplete()
        {
            Logger.Info("RequestT Complete");
            Complete.Raise(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            _tcs.TrySetCanceled();
        }

        public void QueryInitiated()
        {
        }

        public ListType ListType { get; set; }

        public bool RequestDetails { get; set; }

        public ServerFilterWrap ServerFilterWrap { get; set; }

        /// <summary>
        /// Builds a new list on each read, skipping null entries and keying each server by IP and
        /// query port.
        /// </summary>
        public IReadOnlyCollection<ServerKey> Keys
        {
            get { return _innerDictionary.Values.Where(t => t!=null).Select(t => new ServerKey(t.IP,t.QueryPort)).ToList(); }
        }
    }
}
