/*
 * Central contract for managing extensions. It exposes the observable extension collection with
 * the PboRegistry and BisignRegistry, registers storages by StorageId, deletes, removes or repairs
 * addons, looks extensions up by identifier and checks integrity. Events report list and property
 * changes, start, synchronization and installation. Init, Run and Shutdown make up its lifecycle.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Utils;
using Utils.GameData;

namespace Launcher.Extensions
{
    public interface IExtensionManager
    {
        event NotifyCollectionChangedEventHandler ExtensionsListChanged;
        event EventHandler<ExtensionPropertyChangedEventArgs> ExtensionPropertyHasChanged;
        event EventHandler Started;
        event EventHandler<ModSynchronizedArgs> ModSynchronized;
        event EventHandler<ModSynchronizedArgs> ModInstalled;

        IExtensionsCollection ObservableExtensions { get; }
        PboRegistry PboRegistry { get; }
        BisignRegistry BisignRegistry { get; }

        void Init();
        Task Run();

        void DeleteAddon([NotNull] ExtensionInfo extension, bool removeFromList = true);
        void RemoveAddon([NotNull] ExtensionInfo extension);
        void RepairAddon([NotNull] ExtensionInfo extension);

        IModIntegrityCheckerResult CheckExtensionIntegrity([NotNull] ExtensionInfo extension);
        /// <summary>
        /// Unlike the per-extension check above, this returns one bool covering all extensions.
        /// </summary>
        bool CheckExtensionIntegrityOfAll();

        void Shutdown();

        ExtensionInfo Get(IAddonIdentifier identifier);

        void RegisterStorage(StorageId id, IExtensionStorage storage);
    }
}
