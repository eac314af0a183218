/*
 * Keeps extension storages in a dictionary keyed by the string form of their StorageId. Each id
 * may be registered once. Enumeration and lookup are exposed to the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.Extensions
{
    internal class ExtensionStorageRegistry : IExtensionStorageRegistry
    {
        private readonly IDictionary<string, IExtensionStorage> _stores = new Dictionary<string, IExtensionStorage>();

        public void Register(StorageId storageId, IExtensionStorage extensionStorage)
        {
            // Ids are compared through their string conversion; a duplicate throws instead of
            // replacing the storage.
            if (_stores.ContainsKey((string)storageId))
            {
                throw new InvalidOperationException($"Storage with specified ID '{storageId}' is already registered.");
            }

            _stores.Add((string)storageId, extensionStorage);
        }

        public IEnumerable<IExtensionStorage> EnumerateStores()
        {
            // Returns a copy, so callers can enumerate while storages are registered or
            // unregistered.
            return _stores.Values.ToList();
        }

        public IEnumerable<Tuple<string, IExtensionStorage>> EnumerateStoresWithIds()
        {
            // Not copied: the query runs over the live dictionary, so registering or unregistering
            // during enumeration throws.
            return _stores.Select(t => Tuple.Create(t.Key, t.Value));
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException; call Exists first to avoid it.
        /// </summary>
        public IExtensionStorage this[StorageId storageId] => _stores[(string)storageId];

        public bool Exists(StorageId storageId)
        {
            return _stores.ContainsKey((string)storageId);
        }

        public bool Unregister(StorageId storageId)
        {
            // Returns false when the id was not registered.
            return _stores.Remove((string)storageId);
        }
    }
}
