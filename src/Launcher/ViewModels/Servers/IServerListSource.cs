/*
 * Declares a server list source whose refresh returns void, so its results arrive through the
 * Expanded, ExpandedRaw, Completed and Cancelled events.
 */
using System;
using System.Threading;

namespace Launcher.ViewModels.Servers
{
    public interface IServerListSource
    {
        event EventHandler<ServerListSourceExtendedEventArgs> Expanded;
        event EventHandler<ServerListSourceExtendedRawEventArgs> ExpandedRaw;
        event EventHandler Completed;
        event EventHandler Cancelled;

        void RefreshAsync(CancellationToken cancellationToken);
    }
}
