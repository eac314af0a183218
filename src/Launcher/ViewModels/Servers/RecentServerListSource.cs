/*
 * Fetches the recent-servers list from the server browser service on a worker thread and passes
 * the resulting future to the base class through HookFuture, so its servers flow into the base
 * class's batching. Cancellation and other failures are logged here instead of being rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Steam.Servers;

namespace Launcher.ViewModels.Servers {
    public class RecentServerListSource : ServerListSource {
        public RecentServerListSource([Utils.NotNull] Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses) : base(factory, ses) {
        }

        /// <summary>
        /// Cancellation can surface in two places: before the worker starts, through Task.Run's
        /// token, which the outer handler catches, or inside the fetch, which the inner handler
        /// catches.
        /// </summary>
        protected override async void RefreshAsyncCore(CancellationToken cancellationToken) {
            try {
                await Task.Run(async () => {
                    try {
                        var future = ServerBrowserService.GetList(ListType.Recent, cancellationToken);
                        // The future is hooked before the await so that servers reported while the
                        // list loads reach the base class's queue.
                        HookFuture(future);
                        await future.CompletionTask;
                    } catch (OperationCanceledException) {
                        Logger.DebugFormat("Refresh cancelled");
                    } catch (Exception ex) {
                        Logger.Error(ex);
                    }
                }, cancellationToken);
            } catch (OperationCanceledException) {
                Logger.DebugFormat("Refresh cancelled");
            }
        }
    }
}
