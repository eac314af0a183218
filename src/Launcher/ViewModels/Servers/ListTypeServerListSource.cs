/*
 * Fills one server browser tab by asking the server browser service for a list of the given type,
 * optionally with a set of endpoints, and hooking the future it returns. The fetch runs on the
 * thread pool, and cancellation and errors are logged here rather than passed on.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Steam.Servers;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Fills a server browser tab with Steam's list of the given type (as RecentServerListSource does for the history),
    /// told apart by the servers given (see <see cref="ServerBrowserService.GetList(ListType, CancellationToken, IEnumerable{IPEndPoint})"/>).
    /// </summary>
    public class ListTypeServerListSource : ServerListSource
    {
        private readonly ListType _listType;
        /// <summary>
        /// May be null; ServersViewModel passes the official endpoints only to the official and
        /// community tabs.
        /// </summary>
        private readonly IEnumerable<IPEndPoint> _servers;

        public ListTypeServerListSource(Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses, ListType listType, IEnumerable<IPEndPoint> servers) : base(factory, ses)
        {
            _listType = listType;
            _servers = servers;
        }

        /// <summary>
        /// A token cancelled before Task.Run starts surfaces here as OperationCanceledException and
        /// is logged as debug, not as an error.
        /// </summary>
        protected override async void RefreshAsyncCore(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(async () =>
                {
                    try
                    {
                        var future = ServerBrowserService.GetList(_listType, cancellationToken, _servers);
                        // Unhooking before hooking keeps the future of this refresh the last one
                        // hooked.
                        UnhookFuture();
                        HookFuture(future);
                        // Awaiting the completion keeps the try blocks around the whole fetch, so
                        // a cancellation or failure while it runs is logged here.
                        await future.CompletionTask;
                    }
                    catch (OperationCanceledException)
                    {
                        Logger.DebugFormat("Refresh cancelled");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                Logger.DebugFormat("Refresh cancelled");
            }
        }
    }
}
