/*
 * Tracks a server-list result that fills in over time. Callers report each server through
 * RaiseNewServer and finish with RaiseFutureServerComplete; CompletionTask resolves on completion
 * or is cancelled when the token fires. Servers is a concurrent dictionary that callers fill.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Utils;

namespace Launcher.Steam.Servers
{
    internal class ServerBrowserListFuture : IServerBrowserListFuture
    {
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");

        private CancellationToken CancellationToken { get; set; }

        public event EventHandler<FutureServerAddedEventArgs> FutureServerAdded;
        public event EventHandler<EventArgs> FutureServerComplete;
        public bool IsRunning { get; private set; }
        public int NumberOfServers { get; set; }
        public IDictionary<ServerKey, IServerInfo> Servers { get; private set; }

        public Task CompletionTask
        {
            get
            {
                return TaskCompletionSource.Task;
            }
        }

        private TaskCompletionSource<object> TaskCompletionSource { get; set; }
        
        public ServerBrowserListFuture(CancellationToken ct)
        {
            TaskCompletionSource = new TaskCompletionSource<object>();
            Servers = new ConcurrentDictionary<ServerKey, IServerInfo>();
            // Starts at -1 until a caller sets it.
            NumberOfServers = -1;
            CancellationToken = ct;
            // If the token is already cancelled, OnCancelled runs immediately and CompletionTask
            // starts out cancelled.
            ct.Register(OnCancelled);
        }

        private void OnCancelled()
        {
            IsRunning = false;
            TaskCompletionSource.TrySetCanceled();
        }

        public void RaiseNewServer(IServerInfo server)
        {
            Logger.DebugFormat("Server added: {0}", server.QueryEndPoint);
            FutureServerAdded.Raise(this, new FutureServerAddedEventArgs(server));
        }

        /// <summary>
        /// TrySetResult does nothing after a cancel, but FutureServerComplete is still raised.
        /// </summary>
        public virtual void RaiseFutureServerComplete()
        {
            TaskCompletionSource.TrySetResult(null);
            FutureServerComplete.Raise(this, EventArgs.Empty);
        }
    }
}
