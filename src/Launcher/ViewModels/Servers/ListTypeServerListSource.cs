using System;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Steam.Servers;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Fills a server browser tab with Steam's list of the given type (as RecentServerListSource does for the history).
    /// </summary>
    public class ListTypeServerListSource : ServerListSource
    {
        private readonly ListType _listType;

        public ListTypeServerListSource(Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses, ListType listType) : base(factory, ses)
        {
            _listType = listType;
        }

        protected override async void RefreshAsyncCore(CancellationToken cancellationToken)
        {
            await Task.Run(async () =>
            {
                try
                {
                    var future = ServerBrowserService.GetList(_listType, cancellationToken);
                    UnhookFuture();
                    HookFuture(future);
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
    }
}
