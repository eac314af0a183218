// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Threading;

namespace SteamLayerWrap
{
    /// <summary>
    /// Server list queries (ISteamMatchmakingServers). No server is in reach: every query completes with
    /// <see cref="RefreshComplete"/> and a count of 0, and no server responds.
    /// </summary>
    public class MatchmakingServiceWrap : IDisposable
    {
        private int _request;

        public event EventHandler<ServerRespondedEventArgs> ServerResponded;
        public event EventHandler<ServerFailedToRespondEventArgs> ServerFailedToRespond;
        public event EventHandler<RefreshCompletedEventArgs> RefreshComplete;

        /// <summary>
        /// The filter is never read here, whereas Steam uses a query's key/value filters to narrow
        /// the server list; this stub gives the same empty result whatever the filter holds.
        /// </summary>
        public void RequestInternetServerList(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestInternetServerListWithDetails(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestFavoritesServerList(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestFavoritesServerListWithDetails(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestFriendsServerList(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestFriendsServerListWithDetails(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestHistoryServerList(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestHistoryServerListWithDetails(ServerFilterWrap filter)
        {
            StartQuery();
        }

        public void RequestLanServerList()
        {
            StartQuery();
        }

        public void RequestLanServerListWithDetails()
        {
            StartQuery();
        }

        /// <summary>Stops the running query: it reports nothing more.</summary>
        public void CancelRequest()
        {
            Interlocked.Increment(ref _request);
        }

        public void Dispose()
        {
            CancelRequest();
        }

        private void StartQuery()
        {
            var request = Interlocked.Increment(ref _request);
            SteamCallbacks.Post(() =>
            {
                if (request == Volatile.Read(ref _request))
                {
                    RefreshComplete?.Invoke(this, new RefreshCompletedEventArgs(0));
                }
            });
        }
    }

    public class RefreshCompletedEventArgs : EventArgs
    {
        public RefreshCompletedEventArgs(int serverCount)
        {
            ServerCount = serverCount;
        }

        public int ServerCount { get; private set; }
    }

    public class ServerRespondedEventArgs : EventArgs
    {
        public ServerRespondedEventArgs(int serverIndex, GameServerItemWrap serverInfo)
        {
            ServerIndex = serverIndex;
            ServerInfo = serverInfo;
        }

        public int ServerIndex { get; private set; }
        public GameServerItemWrap ServerInfo { get; private set; }
    }

    public class ServerFailedToRespondEventArgs : EventArgs
    {
    }
}
