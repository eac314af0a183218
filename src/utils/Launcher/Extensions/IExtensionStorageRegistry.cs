/*
 * Holds extension storages keyed by StorageId, with an indexer for lookup, registration, removal
 * that reports success as a bool, existence checks, and enumeration with or without string ids.
 */
using Launcher.Extensions.Models;
using System;
using System.Collections.Generic;
using Utils.Collections;

namespace Launcher.Extensions
{
    using StorageList = NotifyingReadOnlyObservableCollection<IExtensionStorage>;

    interface IExtensionStorageRegistry
    {
        IEnumerable<IExtensionStorage> EnumerateStores();

        IEnumerable<Tuple<string, IExtensionStorage>> EnumerateStoresWithIds();

        IExtensionStorage this[StorageId storageId] { get; }

        void Register(StorageId storageId, IExtensionStorage extensionStorage);

        bool Unregister(StorageId storageId);

        bool Exists(StorageId storageId);
    }
}
