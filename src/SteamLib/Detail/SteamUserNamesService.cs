/*
 * Resolves Steam user ids to display names through the facade's author service, caching names and
 * sharing one pending request per id. GetUserNameAsync answers from the cache, joins a pending
 * request, or starts one that a retrieval callback or a 10-second timeout completes. The callback
 * caches a name only when a request for that id was pending, and it raises UserNameRetrieved for
 * every retrieval.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace Launcher.Steam
{
    public class SteamUserNameRetrievedEventArgs : EventArgs
    {
        public ulong SteamUserId { get; private set; }
        public string SteamUserName { get; private set; }
        public SteamUserNameRetrievedEventArgs(ulong steamUserId, string steamUserName)
        {
            SteamUserId = steamUserId;
            SteamUserName = steamUserName;
        }
    }

    public class SteamUserNamesService
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        private readonly ILauncherSteamFacade _steamFacade;

        /// <summary>
        /// Filled only by the retrieval callback, not by the immediate-answer path in
        /// GetUserNameAsync.
        /// </summary>
        private readonly ConcurrentDictionary<ulong, string> _namesCache =
            new ConcurrentDictionary<ulong, string>();

        /// <summary>
        /// Holds one pending completion source per id; an entry is removed on retrieval or on
        /// timeout.
        /// </summary>
        private readonly ConcurrentDictionary<ulong, TaskCompletionSource<string>> _tasks =
            new ConcurrentDictionary<ulong, TaskCompletionSource<string>>();

        public event EventHandler<SteamUserNameRetrievedEventArgs> UserNameRetrieved;

        public bool IsReady
        {
            get { return _steamFacade != null && _steamFacade.IsSteamInitialized && _steamFacade.AuthorService != null && _steamFacade.AuthorService.IsInitialized; }
        }

        public SteamUserNamesService(ILauncherSteamFacade steamFacade)
        {
            _steamFacade = steamFacade;
            _steamFacade.AuthorService.AuthorNameRetrieved += AuthorService_AuthorNameRetrieved;
        }



        private void AuthorService_AuthorNameRetrieved(object sender, SteamLayerWrap.AuthorNameServiceEventArgs e)
        {
            TaskCompletionSource<string> task;
            // TryRemove lets only one of the callback and the timeout claim the pending source.
            // Names requested through RequestUserName have no source, so they are announced but
            // not cached.
            if (_tasks.TryRemove(e.UserId, out task))
            {
                _namesCache[e.UserId] = e.AuthorName;
                task.TrySetResult(e.AuthorName);
            }
            UserNameRetrieved.Raise(this, new SteamUserNameRetrievedEventArgs(e.UserId, e.AuthorName));
        }

        public async Task<string> GetUserNameAsync(ulong steamUserId)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException($"Service is not ready.");
            }
                

            if (_namesCache.ContainsKey(steamUserId))
            {
                return await Task.FromResult(_namesCache[steamUserId]).ConfigureAwait(false);
            }
            if (_tasks.ContainsKey(steamUserId))
            {
                return await _tasks[steamUserId].Task.ConfigureAwait(false);
            }


            // GetOrAdd keeps a single source per id if two callers race past the checks; the id is
            // stored as the task's async state.
            var tcs = _tasks.GetOrAdd(steamUserId, t => new TaskCompletionSource<string>(t));
            var cancellationTokenSource = new CancellationTokenSource(Timeout);
            // After 10 seconds the registration drops the pending entry and cancels the task, so
            // awaiting callers get a TaskCanceledException. The registration is disposed when this
            // method returns.
            using (cancellationTokenSource.Token.Register(() =>
            {
                TaskCompletionSource<string> removed;
                _tasks.TryRemove(steamUserId, out removed);
                tcs.TrySetCanceled();
            }))
            {
                var userName = _steamFacade.AuthorService.GetAuthorName(steamUserId);
                // A null immediate answer means the name must arrive through the callback;
                // otherwise the task completes at once without touching the cache.
                if (userName == null)
                {
                    return await tcs.Task.ConfigureAwait(false);
                }
                tcs.TrySetResult(userName);
                return await tcs.Task.ConfigureAwait(false);
            }
        }

        public string GetUserNameIfKnownAsync(ulong steamUserId)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException("Service is not ready.");
            }
            
            // Falls back to the author service's immediate answer, which may be null.
            if (_namesCache.ContainsKey(steamUserId)) return _namesCache[steamUserId];
            return _steamFacade.AuthorService.GetAuthorName(steamUserId);
        }

        public void RequestUserName(ulong steamUserId)
        {
            if (!IsReady)
            {
                throw new InvalidOperationException("Service is not ready.");
            }
            
            // Skips ids already cached or pending, so repeated calls send no extra request.
            if (_namesCache.ContainsKey(steamUserId)) return;
            if (_tasks.ContainsKey(steamUserId)) return;

            _steamFacade.AuthorService.RequestAuthorName(steamUserId);
            
        }

        public string GetFromCacheOrNull(ulong steamUserId)
        {
            string result = null;
            _namesCache.TryGetValue(steamUserId, out result);
            return result;
        }
    }
}
