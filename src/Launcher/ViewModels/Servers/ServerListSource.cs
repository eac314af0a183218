/*
 * Collects servers reported by a list future, removes duplicates by query endpoint and hands them
 * to listeners in batches. HookFuture subscribes to the future's events, and each added server
 * goes into a concurrent bag. A timer that first fires 500 ms after construction and then every
 * second swaps that bag for an empty one, builds row view models through the factory and raises
 * Expanded and ExpandedRaw once per batch. RefreshAsync clears the set of seen servers, links the
 * token to the Cancelled event and leaves the fetching to the subclass's RefreshAsyncCore, while
 * Completed fires when the future reports completion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows;
using log4net;
using Launcher.Properties;
using Launcher.Steam.Servers;
using SharedResources;
using Utils;
using Utils.Collections;
using Utils.Collections.Concurrent;

namespace Launcher.ViewModels.Servers {
    public abstract class ServerListSource : IServerListSource {
        private Func<IServerInfo, ServerRowViewModel> Factory { get; set; }

        protected IServerBrowserService ServerBrowserService { get; private set; }
        /// <summary>
        /// Holds the servers already emitted since the last refresh. The comparer treats two
        /// entries with the same query endpoint as one, so repeated reports of a server are
        /// dropped.
        /// </summary>
        private readonly ConcurrentSet<IServerInfo> _allServers = new ConcurrentSet<IServerInfo>(new KeyComparer());
        protected static ILog Logger = LoggerUtils.CreateForCurrentClass();
        private Timer _batchUpdateTimer;
        /// <summary>
        /// Filled on the future's event thread and drained on the timer thread, and the field
        /// itself is replaced atomically on each tick.
        /// </summary>
        private ConcurrentBag<IServerInfo> _batchUpdateQueue = new ConcurrentBag<IServerInfo>();
        private IServerBrowserListFuture _future;

        public event EventHandler<ServerListSourceExtendedEventArgs> Expanded;
        public event EventHandler<ServerListSourceExtendedRawEventArgs> ExpandedRaw;
        public event EventHandler Completed;
        public event EventHandler Cancelled;

        public ServerListSource(Func<IServerInfo, ServerRowViewModel> factory, IServerBrowserService ses) {
            ServerBrowserService = ses;
            Factory = factory;

            _batchUpdateTimer = new Timer(BatchUpdateTimerTick, null, TimeSpan.FromMilliseconds(500), TimeSpan.FromMilliseconds(1000));
        }

        protected virtual void OnExpanded(ServerListSourceExtendedEventArgs e) {
            var handler = Expanded;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnExpandedRaw(ServerListSourceExtendedRawEventArgs e) {
            var handler = ExpandedRaw;
            if (handler != null) handler(this, e);
        }

        public void HookFuture(IServerBrowserListFuture future) {
            _future = future;
            if (_future != null) {
                _future.FutureServerAdded += FutureOnFutureServerAdded;
                _future.FutureServerComplete += FutureOnFutureServerComplete;

                // Raises Completed at once for a future whose task had already finished when it
                // was hooked.
                if (_future.CompletionTask.IsCompleted) OnCompleted();
            }
        }

        /// <summary>
        /// Detaches only the two handlers; _future still refers to the same future afterwards.
        /// </summary>
        public void UnhookFuture() {
            if (_future != null) {
                _future.FutureServerAdded -= FutureOnFutureServerAdded;
                _future.FutureServerComplete -= FutureOnFutureServerComplete;
            }
        }

        private void FutureOnFutureServerComplete(object sender, EventArgs eventArgs) {
            OnCompleted();
        }

       

        private void FutureOnFutureServerAdded(object sender, FutureServerAddedEventArgs e) {
            _batchUpdateQueue.Add(e.Server);
        }

        protected abstract void RefreshAsyncCore(CancellationToken cancellationToken);

        protected virtual void OnCompleted() {
            var handler = Completed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void BatchUpdateTimerTick(object state) {
            if (_batchUpdateQueue.IsEmpty) {
                return;
            }

            // Because a fresh bag is swapped in first, servers the future adds during this tick
            // land in the new bag and wait for the next tick instead of being handled twice.
            ConcurrentBag<IServerInfo> oldQueue = Interlocked.Exchange(ref _batchUpdateQueue, new ConcurrentBag<IServerInfo>());
            List<ServerRowViewModel> newServersToAdd = new List<ServerRowViewModel>();
            List<IServerInfo> newRawServers = new List<IServerInfo>();

            foreach (IServerInfo qServer in oldQueue) {
                try {
                    // TryAdd fails for an endpoint that was already seen, so three reports of one
                    // endpoint spread over several ticks still produce a single row.
                    if (_allServers.TryAdd(qServer)) {
                        newServersToAdd.Add(Factory(qServer));
                        newRawServers.Add(qServer);
                    }
                } catch (Exception ex) {
                    Logger.Error(ex);
                    // When the factory throws, the server is taken back out of the seen set so a
                    // later report of the same endpoint is tried again.
                    _allServers.TryRemove(qServer);
                }
            }

            // Both events come from the same batch, so ExpandedRaw lists exactly the servers whose
            // rows Expanded carries, in the same order.
            if (newServersToAdd.Any()) {
                OnExpanded(new ServerListSourceExtendedEventArgs(newServersToAdd));
                OnExpandedRaw(new ServerListSourceExtendedRawEventArgs(newRawServers));
            }
        }

        public void RefreshAsync(CancellationToken cancellationToken) {
            // Clearing the seen set lets every server from the new fetch be emitted again, even
            // one that was shown before.
            _allServers.Clear();

            // The callback runs when the token is cancelled, or immediately if the token is
            // already cancelled at registration.
            cancellationToken.Register(() => { Cancelled.Raise(this, EventArgs.Empty); });
            RefreshAsyncCore(cancellationToken);
        }

        
        /// <summary>
        /// Compares servers by query endpoint alone. Two nulls are equal, and a null server or a
        /// null endpoint hashes to 0.
        /// </summary>
        private class KeyComparer : EqualityComparer<IServerInfo> {
            public override bool Equals([CanBeNull] IServerInfo x, [CanBeNull] IServerInfo y) {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;
                return Equals(x.QueryEndPoint, y.QueryEndPoint);
            }

            public override int GetHashCode([CanBeNull] IServerInfo obj) {
                if (obj == null || obj.QueryEndPoint == null) return 0;
                return obj.QueryEndPoint.GetHashCode();
            }
        }
    }

    public class ServerListSourceExtendedEventArgs : EventArgs {
        public IEnumerable<ServerRowViewModel> ServerRowViewModels { get; private set; }

        public ServerListSourceExtendedEventArgs(IEnumerable<ServerRowViewModel> serverRowViewModels) {
            ServerRowViewModels = serverRowViewModels;
        }
    }

    public class ServerListSourceExtendedRawEventArgs : EventArgs {
        public IEnumerable<IServerInfo> Servers { get; private set; }

        public ServerListSourceExtendedRawEventArgs(IEnumerable<IServerInfo> server) {
            Servers = server;
        }
    }
}
