/*
 * Coordinates registered extension storages and a composer that merges their extensions into one
 * observable list. The expected order is: RegisterStorage for each storage, then Init, then Run,
 * then Shutdown, and finally Dispose. Init hooks the storages, feeds each one its JSON settings
 * from the app-data folder and waits for the preloads. Run starts the storages, the task queue and
 * the composer. Remove and repair requests go through a task queue keyed by extension identifier,
 * so only one queued operation per extension is accepted at a time. Storage events are re-raised
 * with the manager as sender, and any storage list change triggers a re-compose.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using SharedResources;
using log4net;
using Utils;
using Utils.GameData;
using Utils.Threading.Tasks;

namespace Launcher.Extensions
{
    public class ExtensionManager : ObservableObject, IExtensionManager, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ExtensionManager));

        private readonly string _appDataDirectoryPath;

        /// <summary>
        /// Holds the merged extension list built from all registered storages; ObservableExtensions
        /// and Get read from it.
        /// </summary>
        private readonly ExtensionListComposer _composer;
        private readonly IExtensionStorageRegistry _extensionStorageRegistry;
        /// <summary>
        /// Serializes remove and repair operations; its entries are keyed by extension identifier.
        /// </summary>
        private readonly TaskQueue _taskQueue = new TaskQueue();
        private readonly ILoadedExtensionsManager _loadedManager;

        private bool _isInitialized;

        public event NotifyCollectionChangedEventHandler ExtensionsListChanged;
        public event EventHandler Started;
        public event EventHandler<ModSynchronizedArgs> ModSynchronized;
        public event EventHandler<ModSynchronizedArgs> ModInstalled;
        public event EventHandler<ExtensionPropertyChangedEventArgs> ExtensionPropertyHasChanged;

        public bool IsRunning { get; private set; }

        public PboRegistry PboRegistry { get; private set; }

        public BisignRegistry BisignRegistry { get; private set; }

        public IExtensionsCollection ObservableExtensions => _composer.Extensions;

        public ExtensionManager([NotNull] string appDataDirectoryPath, PboRegistry pboRegistry, BisignRegistry bisignRegistry, ILoadedExtensionsManager loadedExtensionsManager)
        {
            if (appDataDirectoryPath == null)
                throw new ArgumentNullException(nameof(appDataDirectoryPath));

            _appDataDirectoryPath = appDataDirectoryPath;
            PboRegistry = pboRegistry;
            BisignRegistry = bisignRegistry;
            _loadedManager = loadedExtensionsManager;

            _extensionStorageRegistry = new ExtensionStorageRegistry();
            _composer = new ExtensionListComposer(_extensionStorageRegistry);

            // Lazy loading of changed extensions is handled before outside subscribers see the
            // change, and the event is re-raised with the manager as sender.
            _composer.ExtensionsListChanged += (sender, e) =>
            {
                _loadedManager.HandleLazyLoad(e);

                var handler = ExtensionsListChanged;

                if (handler != null)
                {
                    handler(this, e);
                }
            };

            _composer.ExtensionPropertyHasChanged += (sender, e) =>
            {
                var handler = ExtensionPropertyHasChanged;

                if (handler != null)
                {
                    handler(this, e);
                }
            };

            _taskQueue.TaskComplete += TaskQueueOnTaskComplete;
        }

        /// <summary>
        /// Must be called after every storage is registered, because storages registered later are
        /// neither hooked nor preloaded. The call blocks until all preloads finish.
        /// </summary>
        public void Init()
        {
            // Every storage is hooked before any preload starts.
            _extensionStorageRegistry.EnumerateStores().Apply(HookStorage);

            var preloadTasks = new List<Task>();

            _extensionStorageRegistry.EnumerateStoresWithIds().Apply(store =>
            {
                // A storage with no settings file receives an empty string.
                string uiCfg = "";
                string storeId = store.Item1;
                // The settings file is <appData>\<storeId>.json, so a store registered as "abc"
                // reads abc.json.
                string configPath = GetConfigPath(store.Item1);

                if (File.Exists(configPath))
                    uiCfg = File.ReadAllText(configPath);
                else
                    Logger.InfoFormat("Can't load settings for storage {0} because file {1} doesn't exist.", store.Item1, store.Item2);

                try
                {
                    // The catch only sees exceptions thrown synchronously by PreloadData. The
                    // awaited continuation completes whether the preload succeeds or faults, so a
                    // faulted preload does not make WaitAll throw.
                    var task = store.Item2.PreloadData(uiCfg).ContinueWith(tsk =>
                    {
                        Logger.InfoFormat("Store {0} preloaded", storeId);
                    });

                    preloadTasks.Add(task);
                }
                catch (Exception exception)
                {
                    Logger.Warn(exception);
                }
            });

            Task.WaitAll(preloadTasks.ToArray());

            _isInitialized = true;
        }

        public async Task Run()
        {
            // Each storage's RunAsync is invoked on its own started task, and WhenAll waits for
            // those calls to return.
            var tasks = _extensionStorageRegistry.EnumerateStoresWithIds().Select(store => new Task(() =>
            {
                store.Item2.RunAsync();
            })).ToList();

            tasks.Apply(t => t.Start());

            await Task.WhenAll(tasks);

            // Queue starting should be earlier than the first task enqueued
            _taskQueue.Start();

            // Runs integrity checks over the composer's current list before a new compose is
            // requested. An exception from a storage check is logged and rethrown, which faults
            // Run.
            CheckAddonsIntegrity();

            _composer.RequestListCompose();
            _composer.Start();

            // Started is raised before IsRunning becomes true, so handlers still see IsRunning as
            // false.
            Started.Raise(this, EventArgs.Empty);

            IsRunning = true;
        }

        /// <summary>
        /// Only detaches event handlers and clears Owner; saving settings and stopping storages
        /// happen in Shutdown.
        /// </summary>
        public void Dispose()
        {
            foreach (var store in _extensionStorageRegistry.EnumerateStores())
            {
                UnhookStorage(store);
            }
        }

        public Launcher.Extensions.Models.ExtensionInfo Get(IAddonIdentifier addonIdentifier)
        {
            // Searches a snapshot of the composed list and returns null when no extension has an
            // equal identifier.
            return _composer.Extensions.ToSyncArray().FirstOrDefault(mod => object.Equals(mod.Identifier, addonIdentifier));
        }

        public void RegisterStorage(StorageId id, IExtensionStorage storage)
        {
            // A second registration with the same id throws InvalidOperationException.
            _extensionStorageRegistry.Register(id, storage);
        }

        /// <summary>
        /// Stops the composer first, then saves each storage's settings to its JSON file and shuts
        /// the storage down. Each step's failure is logged and does not stop the remaining
        /// storages.
        /// </summary>
        public void Shutdown()
        {
            _composer.Shutdown();

            _extensionStorageRegistry.EnumerateStoresWithIds().Apply(store =>
            {
                string configPath = GetConfigPath(store.Item1);

                try
                {
                    File.WriteAllText(configPath, store.Item2.SaveData());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                try
                {
                    store.Item2.Shutdown();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            });
        }

        /// <summary>
        /// Runs synchronously without the task queue and asks every storage, not only the owning
        /// one, to remove the extension.
        /// </summary>
        public void DeleteAddon(Launcher.Extensions.Models.ExtensionInfo extension, bool removeFromList = true)
        {
            if (extension == null)
                throw new ArgumentNullException(nameof(extension));

            foreach (IExtensionStorage store in _extensionStorageRegistry.EnumerateStores())
            {
                store.RemoveExtension(extension);
            }

            if (removeFromList)
                RemoveFromList(extension);
        }

        private void RemoveFromList(Launcher.Extensions.Models.ExtensionInfo extension)
        {
            if (extension == null)
                throw new ArgumentNullException(nameof(extension));

            _composer.Remove(extension);
        }

        /// <summary>
        /// Queues the removal. It throws InvalidOperationException when an operation for the same
        /// identifier is already queued. It does nothing when no storage holds the extension or the
        /// storage cannot remove extensions.
        /// </summary>
        public void RemoveAddon(Launcher.Extensions.Models.ExtensionInfo extension)
        {
            if (extension == null)
                throw new ArgumentNullException(nameof(extension));

            DoOnStorageQueued("Remove", extension , (s, e) =>
            {
                if (s.CanRemoveExtension)
                    s.RemoveExtension(e);
            });
        }

        /// <summary>
        /// Queues a repair under the same rules as RemoveAddon, gated on CanRepairExtension.
        /// </summary>
        public void RepairAddon(Launcher.Extensions.Models.ExtensionInfo extension)
        {
            if (extension == null)
                throw new ArgumentNullException(nameof(extension));

            DoOnStorageQueued("Repair", extension, (s, e) =>
            {
                if (s.CanRepairExtension)
                    s.RepairExtension(e);
            });
        }

        /// <summary>
        /// Runs immediately, not queued; it returns null when no storage holds the extension.
        /// </summary>
        public IModIntegrityCheckerResult CheckExtensionIntegrity(Launcher.Extensions.Models.ExtensionInfo extension)
        {
            if (extension == null)
                throw new ArgumentNullException(nameof(extension));

            return DoOnStorage(extension, (s, e) => s.CheckExtensionIntegrity(extension));
        }

        public bool CheckExtensionIntegrityOfAll()
        {
            // The non-short-circuit | checks every extension even after a corruption is found. For
            // example, with results ok, corrupted, ok the fold goes false, true, true, and the
            // method returns true.
            return ObservableExtensions.ToList().Aggregate(false, (current, extensionInfo) => current | (CheckExtensionIntegrity(extensionInfo) is ModCorruptedResult));
        }

        private string GetConfigPath(string storeName)
        {
            // Builds the settings file path from the app-data directory and the store name, for
            // example "abc" gives <appData>\abc.json.
            return Path.Combine(_appDataDirectoryPath, storeName + ".json");
        }

        private void TaskQueueOnTaskComplete(object sender, TaskQueueFailEventArgs e)
        {
            Logger.DebugFormat("Task complete: {0}", e);
        }

        /// <summary>
        /// The storage is resolved when the task is enqueued, not when it runs. An extension with
        /// no owning storage is silently skipped.
        /// </summary>
        private void DoOnStorageQueued(string operationName, Launcher.Extensions.Models.ExtensionInfo extension, Action<IExtensionStorage, Launcher.Extensions.Models.ExtensionInfo> action)
        {
            if (_taskQueue.FindInQueue(extension.Identifier))
                throw new InvalidOperationException("There is a running operation on that extension");

            var storage = GetStorageOfExtension(extension);

            if (storage != null)
            {
                _taskQueue.EnqueueTask(operationName, () =>
                {
                    action(storage, extension);
                }, extension.Identifier);
            }
        }

        /// <summary>
        /// Logs and rethrows, so callers still see the failure.
        /// </summary>
        private void DoOnStorage(Launcher.Extensions.Models.ExtensionInfo extension, Action<IExtensionStorage, Launcher.Extensions.Models.ExtensionInfo> action)
        {
            try
            {
                var storage = GetStorageOfExtension(extension);

                if (storage != null)
                {
                    action(storage, extension);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike the void overload, exceptions pass through without logging, and default(T) is
        /// returned when no storage holds the extension.
        /// </summary>
        private T DoOnStorage<T>(Launcher.Extensions.Models.ExtensionInfo extension, Func<IExtensionStorage, Launcher.Extensions.Models.ExtensionInfo, T> function)
        {
            var storage = GetStorageOfExtension(extension);

            if (storage != null)
            {
                return function(storage, extension);
            }

            return default(T);
        }

        /// <summary>
        /// Returns the first storage, in registry order, whose extension snapshot contains an equal
        /// identifier; otherwise returns null.
        /// </summary>
        private IExtensionStorage GetStorageOfExtension(Launcher.Extensions.Models.ExtensionInfo extension)
        {
            return _extensionStorageRegistry.EnumerateStores()
                                            .FirstOrDefault(t => t.Extensions.ToList().Any(x => object.Equals(x.Identifier, extension.Identifier)));
        }

        private void HookStorage(IExtensionStorage storage)
        {
            // UnhookStorage reverses each of these steps, clearing Owner last.
            storage.Owner = this;
            storage.ExtensionListChanged += HandleStorageExtensionListChanged;
            storage.ModSynchronized += HandleModSynchronized;
            storage.ModInstalled += HandleModInstalled;
        }

        private void UnhookStorage(IExtensionStorage storage)
        {
            storage.ExtensionListChanged -= HandleStorageExtensionListChanged;
            storage.ModSynchronized -= HandleModSynchronized;
            storage.ModInstalled -= HandleModInstalled;
            storage.Owner = null;
        }

        private void HandleStorageExtensionListChanged(object sender, EventArgs eventArgs)
        {
            // Any storage's list change only requests a compose; the composer rebuilds the merged
            // list.
            _composer.RequestListCompose();
        }

        private void HandleModSynchronized(object sender, ModSynchronizedArgs e)
        {
            ModSynchronized.Raise(this, e);
        }

        private void HandleModInstalled(object sender, ModSynchronizedArgs e)
        {
            ModInstalled.Raise(this, e);
        }

        private void CheckAddonsIntegrity()
        {
            CheckAddonsIntegrity(_composer.Extensions.ToList());
        }

        /// <summary>
        /// Checks each extension with its owning storage in turn; the first exception stops the
        /// loop.
        /// </summary>
        private void CheckAddonsIntegrity(IEnumerable<Launcher.Extensions.Models.ExtensionInfo> extensions)
        {
            Logger.Debug("Checking addons cache");

            if (extensions == null)
                throw new ArgumentNullException(nameof(extensions));

            foreach (var extensionInfo in extensions)
            {
                DoOnStorage(extensionInfo, (storage, ext) =>
                {
                    storage.CheckExtensionIntegrity(ext);
                });
            }
        }
    }
}
