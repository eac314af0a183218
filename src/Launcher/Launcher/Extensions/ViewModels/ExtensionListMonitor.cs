/*
 * Turns a set of Steam published IDs into a task that completes once every ID has appeared in, or
 * been removed from, the extension manager's list. The constructor copies the IDs, subscribes to
 * list changes and checks once right away. An ID already present, or an empty input set, therefore
 * counts immediately. Each later change event rechecks the whole current list plus the removed
 * items.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions.Models;

namespace Launcher.Extensions.ViewModels
{
    public class ExtensionListMonitor
    {
        private readonly ISet<ulong> _steamIdsToWaitFor;
        private readonly IExtensionManager _extensionManager;
        private readonly TaskCompletionSource<bool> _taskCompletionSource = new TaskCompletionSource<bool>();

        public ExtensionListMonitor(ISet<ulong> steamIdsToWaitFor, IExtensionManager extensionManager)
        {
            _steamIdsToWaitFor = new HashSet<ulong>(steamIdsToWaitFor);
            _extensionManager = extensionManager;
            _extensionManager.ExtensionsListChanged += ExtensionManagerOnExtensionsListChanged;
            Update();
        }

        private void Update(IEnumerable<ExtensionInfo> ofType = null)
        {
            _steamIdsToWaitFor.ExceptWith(_extensionManager.ObservableExtensions.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId));
            if (ofType != null)
            {
                _steamIdsToWaitFor.ExceptWith(ofType.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId));
            }
            if (!_steamIdsToWaitFor.Any())
            {
                // TrySetResult ignores repeated completion attempts once the set has emptied.
                _taskCompletionSource.TrySetResult(true);
            }
        }

        private void ExtensionManagerOnExtensionsListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Update(e.OldItems?.OfType<ExtensionInfo>());
        }

        public Task Task => _taskCompletionSource.Task;
    }
}
