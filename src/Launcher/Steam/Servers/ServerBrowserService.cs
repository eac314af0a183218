/*
 * Runs server list queries through a LinearRequestQueue. For each reported server, the service
 * filters by the requested endpoints and the official split, fetches the server's rules, then
 * stores and announces it on a ServerBrowserListFuture. Rules requests go out one at a time:
 * _rulesLock serialises them, _rulesRequest holds the pending TaskCompletionSource, and the rules
 * service's two callbacks complete it, with RulesTimeout as a fallback. Non-null rules are cached
 * per ServerKey. The future completes after the query task ends and the per-server tasks collected
 * so far settle. Favourite calls go straight to the favourites wrapper.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Launcher.ViewModels.Servers;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Lists DayZ servers through Steam's matchmaking service (one query at a time, see LinearRequestQueue),
    /// completes each server with its rules (mods, signatures) and keeps the player's favourites in Steam.
    /// </summary>
    public class ServerBrowserService : IServerBrowserService
    {
        private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
        /// <summary>
        /// This is how long GetRulesAsync waits for a rules reply before cancelling the Steam
        /// request and returning null.
        /// </summary>
        private static readonly TimeSpan RulesTimeout = TimeSpan.FromSeconds(3);

        private readonly LinearRequestQueue _queue;
        private readonly ServerRulesServiceWrap _rulesService;
        private readonly ServerFavoritesServiceWrap _favoritesService;
        /// <summary>
        /// Only non-null rules replies are stored here; a cache hit skips both the lock and the
        /// Steam request.
        /// </summary>
        private readonly IRulesCache _rulesCache = new RulesCacheFactory().Create();
        /// <summary>
        /// Initial count 1 admits one rules request at a time, since there is a single
        /// _rulesRequest slot and a single CancelRequest call to track it.
        /// </summary>
        private readonly SemaphoreSlim _rulesLock = new SemaphoreSlim(1);
        /// <summary>
        /// This field is set only while _rulesLock is held and is null otherwise, so callbacks
        /// arriving with nothing pending are ignored.
        /// </summary>
        private TaskCompletionSource<ServerDataWrap> _rulesRequest;

        public ServerBrowserService(MatchmakingServiceWrap matchmakingService, ServerRulesServiceWrap rulesService, Version gameVersion, ServerFavoritesServiceWrap favoritesService)
        {
            _queue = new LinearRequestQueue(matchmakingService);
            _rulesService = rulesService;
            _favoritesService = favoritesService;
            // Both callbacks feed the single pending request; a failure to respond completes it
            // with null, which GetRulesAsync returns without caching.
            _rulesService.RefreshComplete += (sender, e) => CompleteRulesRequest(e.ServerData);
            _rulesService.ServerRulesFailedToRespond += (sender, e) => CompleteRulesRequest(null);
        }

        /// <summary>
        /// Null data, as returned after a timeout or a failed reply, leaves the constructor's empty
        /// lists and defaults in place. Signatures are compared case-insensitively. DLC flags are
        /// cast straight to the Dlcs enum, so its values must follow the wrapper's bit layout.
        /// </summary>
        public static void ApplyServerDataToServerInfo(ServerDataWrap data, ServerInfo serverInfo)
        {
            if (data == null)
            {
                return;
            }
            serverInfo.ModList = data.ModList.ToList();
            serverInfo.SignatureList = new HashSet<string>(data.SignatureList, StringComparer.InvariantCultureIgnoreCase);
            serverInfo.IsModListOverflowed = data.IsModListOverflowed;
            serverInfo.IsSignatureListOverflowed = data.IsSignatureListOverflowed;
            serverInfo.DownloadableContent = (Dlcs)data.DlcFlags;
        }

        /// <summary>
        /// With no endpoint set, only the shard check decides for Official and Community lists; any
        /// other list type keeps every reported server.
        /// </summary>
        public IServerBrowserListFuture GetList(ListType requestedListType, CancellationToken cancellationToken)
        {
            return GetList(requestedListType, cancellationToken, null);
        }

        /// <param name="servers">
        /// Only these servers; for the official and community lists, Bohemia's official servers: the official list keeps
        /// them and the servers of an official shard (<see cref="ServerRowViewModel.IsOfficialShard"/>), the community list the others.
        /// </param>
        public IServerBrowserListFuture GetList(ListType requestedListType, CancellationToken cancellationToken, IEnumerable<IPEndPoint> servers)
        {
            // A set gives quick lookups for each reported server; null means no endpoint
            // restriction.
            var wanted = servers == null ? null : new HashSet<IPEndPoint>(servers);
            // Official maps to true, Community to false, and every other list type to null, which
            // turns off the official/community split in AddServerAsync.
            var official = requestedListType == ListType.Official ? true : requestedListType == ListType.Community ? false : (bool?)null;
            var future = new ServerBrowserListFuture(cancellationToken);
            // Collects one AddServerAsync task per reported server, so the completion step can
            // wait for their rules lookups.
            var pending = new ConcurrentBag<Task>();
            var filter = new ServerFilterWrap();
            if (official == null && wanted != null && wanted.Count == 1)
            {
                filter.AddFilter("gameaddr", wanted.Single().ToString());
            }
            // Each server the query reports starts an AddServerAsync task at once; the query
            // itself does not wait for rules.
            var request = _queue.Query(new RequestRequestT(requestedListType, true, filter,
                (sender, e) => pending.Add(AddServerAsync(future, e, wanted, official, cancellationToken)), cancellationToken));
            // Runs after the query task ends. A cancelled query never raises completion; otherwise
            // the count is set and completion is raised once the collected server tasks settle.
            request.Task.ContinueWith(async t =>
            {
                if (t.IsCanceled)
                {
                    return;
                }
                await Task.WhenAll(pending.ToArray());
                // This counts only servers that passed the filter and were stored, not every
                // server the query reported.
                future.NumberOfServers = future.Servers.Count;
                future.RaiseFutureServerComplete();
            });
            return future;
        }

        /// <summary>
        /// Filters the server first, then fetches its rules before storing it, so listeners only
        /// see servers already carrying their mod and signature data.
        /// </summary>
        private async Task AddServerAsync(ServerBrowserListFuture future, RequestTServerAddedEventArgs e, ISet<IPEndPoint> wanted, bool? official, CancellationToken cancellationToken)
        {
            try
            {
                var info = ServerInfo.FromWrap(e.ServerIndex, e.ServerData);
                // A wanted endpoint may match either the query endpoint or the game connection
                // endpoint.
                var listed = wanted != null && (wanted.Contains(info.QueryEndPoint) || wanted.Contains(info.ConnectionEndPoint));
                // With a split, a server counts as official when listed or on an official shard.
                // For example, a listed server is kept for Official (true == true) and dropped for
                // Community (true == false), while an unlisted non-shard server goes the other
                // way. Without a split, all servers are kept when wanted is null, otherwise only
                // listed ones. A missing shard id is checked as an empty string.
                var keep = official.HasValue
                    ? (listed || ServerRowViewModel.IsOfficialShard(info.GameTags.shardID ?? "")) == official.Value
                    : wanted == null || listed;
                if (!keep)
                {
                    return;
                }
                // Null rules, after a timeout or no response, still add the server, just without
                // mods, signatures or DLC flags.
                ApplyServerDataToServerInfo(await GetRulesAsync(info.Key, cancellationToken), info);
                // A cancel during the rules wait keeps the server out of the list; the exception
                // is swallowed below.
                cancellationToken.ThrowIfCancellationRequested();
                // The server is stored under its ServerKey before RaiseNewServer, so listeners can
                // already find it in Servers.
                future.Servers[info.Key] = info;
                future.RaiseNewServer(info);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Other failures are logged and drop only this server; the task still ends
                // normally, so the list can complete.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Cached rules return at once; otherwise one request at a time is sent and awaited for up
        /// to RulesTimeout.
        /// </summary>
        private async Task<ServerDataWrap> GetRulesAsync(ServerKey key, CancellationToken cancellationToken)
        {
            if (_rulesCache.Contains(key))
            {
                return _rulesCache.Get(key);
            }
            // The wait honours the token, so a cancelled list stops queuing rules requests and the
            // OperationCanceledException reaches AddServerAsync.
            await _rulesLock.WaitAsync(cancellationToken);
            try
            {
                var request = new TaskCompletionSource<ServerDataWrap>();
                // The request is published before it is sent, so a callback that fires right away
                // still finds it.
                _rulesRequest = request;
                _rulesService.RequestServerRules((int)key.IpAddress, key.Port);
                // Whichever task finishes first wins. If the delay ends first, or is cancelled
                // (which also completes it), the Steam request is cancelled, and the method then
                // throws for cancellation or returns null for a timeout.
                if (await Task.WhenAny(request.Task, Task.Delay(RulesTimeout, cancellationToken)) != request.Task)
                {
                    _rulesService.CancelRequest();
                    cancellationToken.ThrowIfCancellationRequested();
                    return null;
                }
                // A failed-to-respond reply completes with null and is not cached, so the next
                // lookup for this key asks Steam again.
                if (request.Task.Result != null)
                {
                    _rulesCache.Set(key, request.Task.Result);
                }
                return request.Task.Result;
            }
            finally
            {
                // The slot is cleared before the lock is released, so late callbacks for this
                // request find no target and cannot complete the next one.
                _rulesRequest = null;
                _rulesLock.Release();
            }
        }

        /// <summary>
        /// TrySetResult ignores any completion after the first, such as a failure callback after a
        /// success.
        /// </summary>
        private void CompleteRulesRequest(ServerDataWrap data)
        {
            // The field is read once so a clear in GetRulesAsync cannot null it between the check
            // and the call.
            var request = _rulesRequest;
            if (request != null)
            {
                request.TrySetResult(data);
            }
        }

        /// <summary>
        /// Runs an Internet list limited to this one endpoint, which also applies the gameaddr
        /// filter. Returns the first stored server, or null when none matched or the server was
        /// dropped.
        /// </summary>
        public async Task<KeyValuePair<ServerKey, IServerInfo>?> GetServerInfo(IPEndPoint serverKey, CancellationToken cancellationToken)
        {
            var future = GetList(ListType.Internet, cancellationToken, new[] { serverKey });
            await future.CompletionTask;
            return future.Servers.Any() ? future.Servers.First() : (KeyValuePair<ServerKey, IServerInfo>?)null;
        }

        /// <summary>
        /// No per-server callback and no rules lookup happen here; the keys come from the finished
        /// request itself.
        /// </summary>
        public async Task<IEnumerable<ServerKey>> GetQuickListAsync(ListType reqestedListType, CancellationToken cancellationToken)
        {
            var request = _queue.Query(new RequestRequestT(reqestedListType, false, new ServerFilterWrap(), null, cancellationToken));
            await request.Task;
            return request.Keys;
        }

        public bool IsFavorite(ServerKey serverKey)
        {
            // The port is stored as an int in ServerKey but narrowed to ushort for the wrapper;
            // the same applies in AddFavorite and RemoveFavorite.
            return _favoritesService.IsFavorite(serverKey.IpAddress, (ushort)serverKey.Port);
        }

        public void AddFavorite(ServerKey serverKey)
        {
            _favoritesService.AddFavorite(serverKey.IpAddress, (ushort)serverKey.Port);
        }

        public void RemoveFavorite(ServerKey serverKey)
        {
            _favoritesService.RemoveFavorite(serverKey.IpAddress, (ushort)serverKey.Port);
        }
    }
}
