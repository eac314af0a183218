// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Threading;

namespace SteamLayerWrap
{
    /// <summary>
    /// Rules of one server (ISteamMatchmakingServers::ServerRules), read into a <see cref="ServerDataWrap"/>.
    /// No server is in reach: every request ends with <see cref="ServerRulesFailedToRespond"/>.
    /// </summary>
    public class ServerRulesServiceWrap : IDisposable
    {
        private int _request;

        public event EventHandler<ServerRulesRefreshCompletedEventArgs> RefreshComplete;
        public event EventHandler<ServerRulesFailedToRespondEventArgs> ServerRulesFailedToRespond;

        /// <param name="ip">IPv4 address in host byte order.</param>
        /// <param name="queryPort">The server's query port.</param>
        public void RequestServerRules(int ip, int queryPort)
        {
            var request = Interlocked.Increment(ref _request);
            SteamCallbacks.Post(() =>
            {
                if (request == Volatile.Read(ref _request))
                {
                    ServerRulesFailedToRespond?.Invoke(this, new ServerRulesFailedToRespondEventArgs());
                }
            });
        }

        /// <summary>Stops the running request: it reports nothing more.</summary>
        public void CancelRequest()
        {
            Interlocked.Increment(ref _request);
        }

        public void Dispose()
        {
            CancelRequest();
        }
    }

    public class ServerRulesRefreshCompletedEventArgs : EventArgs
    {
        public ServerRulesRefreshCompletedEventArgs(ServerDataWrap serverData)
        {
            ServerData = serverData;
        }

        public ServerDataWrap ServerData { get; private set; }
    }

    public class ServerRulesFailedToRespondEventArgs : EventArgs
    {
    }
}
