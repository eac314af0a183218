/*
 * Declares the server browser service and the future it returns for list queries. A caller can
 * follow a GetList query through FutureServerAdded and FutureServerComplete, or await
 * CompletionTask, and read results from the Servers map keyed by ServerKey. Favorites are managed
 * through their own three calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Launcher.Steam.Servers
{
    public interface IServerBrowserListFuture
    {
        event EventHandler<FutureServerAddedEventArgs> FutureServerAdded;

        event EventHandler<EventArgs> FutureServerComplete;

        bool IsRunning { get; }

        int NumberOfServers { get; set; }

        IDictionary<ServerKey, IServerInfo> Servers { get; }

        Task CompletionTask { get; }
    }

    public interface IServerBrowserService
    {
        IServerBrowserListFuture GetList(ListType requestedListType, System.Threading.CancellationToken cancellationToken);
        IServerBrowserListFuture GetList(ListType requestedListType, System.Threading.CancellationToken cancellationToken, IEnumerable<System.Net.IPEndPoint> servers);
        /// <summary>
        /// The nullable pair lets an implementation return no entry for an endpoint instead of a
        /// key and its info.
        /// </summary>
        Task<KeyValuePair<ServerKey, IServerInfo>?> GetServerInfo(System.Net.IPEndPoint serverKey, System.Threading.CancellationToken cancellationToken);
        Task<IEnumerable<ServerKey>> GetQuickListAsync(ListType reqestedListType, System.Threading.CancellationToken cancellationToken);
        bool IsFavorite(ServerKey serverKey);
        void AddFavorite(ServerKey serverKey);
        void RemoveFavorite(ServerKey serverKey);
    }
}
