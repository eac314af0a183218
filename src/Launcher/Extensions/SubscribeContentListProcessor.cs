/*
 * Sorts a fresh list of subscribed Workshop items from Steam into added, updated and removed sets,
 * measured against the extensions already known. Each fresh item counts as added or updated
 * depending on whether the injected operations find a matching extension. Removals come from the
 * observable collection instead: only Steam-identified entries whose publish id is missing from
 * the fresh list qualify. The loaded-extensions manager is consulted only while the game runs, and
 * it keeps loaded entries out of the removed set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
using Launcher.Steam;

namespace Launcher.Extensions
{
    /// <summary>
    /// Compares the subscribed Workshop items reported by Steam with the known Steam extensions:
    /// new items are added, known items are updated, items no longer subscribed are removed
    /// (except loaded ones while DayZ is running).
    /// </summary>
    internal class SubscribeContentListProcessor : ISubscribeContentListProcessor
    {
        private readonly IExtensionListUpdateOperations _operations;
        private readonly ILoadedExtensionsManager _loadManager;

        public SubscribeContentListProcessor(IExtensionListUpdateOperations operations, ILoadedExtensionsManager loadManager)
        {
            if (operations == null) throw new ArgumentNullException("operations");
            if (loadManager == null) throw new ArgumentNullException("loadManager");
            _operations = operations;
            _loadManager = loadManager;
        }

        public ListProcessingResult ListProcessingResultCore(IEnumerable<SteamFileInfo> freshAddonListFromSteam, bool dayzRunning, ObservableExtensionsCollection observableExtensionsFromSteam)
        {
            // Materialized once because the sequence is walked twice, once for the id set and once
            // in the loop.
            var fresh = freshAddonListFromSteam.ToList();
            var freshIds = new HashSet<ulong>(fresh.Select(t => t.PublishedId));

            var added = new List<SteamFileInfo>();
            var updated = new List<SteamFileInfo>();
            foreach (var info in fresh)
            {
                if (_operations.FindMatchingExtension(info) == null)
                    added.Add(info);
                else
                    updated.Add(info);
            }

            // ToList snapshots the collection before filtering; entries whose identifier is not a
            // SteamAddonIdentifier are never put in the removed set here.
            var removed = observableExtensionsFromSteam.ToList()
                .Where(t => t.Identifier is SteamAddonIdentifier && !freshIds.Contains(((SteamAddonIdentifier)t.Identifier).PublishId))
                .Where(t => !dayzRunning || !_loadManager.IsLoaded(t.Identifier))
                .ToList();

            return new ListProcessingResult
            {
                AddedAddons = added,
                UpdatedAddons = updated,
                RemovedAddons = removed
            };
        }
    }
}
