/*
 * Contract for the ordered list of loaded extensions. It is initialized with a function that
 * supplies the available extensions, exposes loaded identifiers and their load order, and changes
 * the list by loading or unloading one item or all, by replacing it through Set or SetExactly, by
 * moving one extension relative to another and by lazy loading. LoadedExtensionsListChanged
 * reports changes, and WaitForLoadedListUpdate lets callers await a complete list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.Eventing.Reader;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using log4net;
using Utils;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public interface ILoadedExtensionsManager
    {
        event NotifyCollectionChangedEventHandler LoadedExtensionsListChanged;
        IEnumerable<IAddonIdentifier> LoadedExtensions { get; }
        /// <summary>
        /// identifier is marked NotNull; the result is that identifier's position in the load
        /// order.
        /// </summary>
        int GetLoadOrder([NotNull] IAddonIdentifier identifier);
        bool IsLoaded([NotNull] IAddonIdentifier identifier);
        IReadOnlyList<IAddonIdentifier> GetLoadedExtensions();
        Task Set(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds);

        Task SetExactly(IEnumerable<IAddonIdentifier> loadedAddonPublishedIds);

        void Load(ExtensionInfo extension);
        void LoadAll();

        void Unload(ExtensionInfo extension);
        void UnloadAll();

        /// <summary>
        /// Changes the existing mod load order
        /// </summary>
        void Change(ExtensionInfo movedExtension, ExtensionInfo targetExtension);



        /// <summary>
        /// Called whenever somebody is interested in waiting until the list of loaded extensions is complete.
        /// Mostly used by tests.
        /// </summary>
        System.Threading.Tasks.Task WaitForLoadedListUpdate();

        void LoadExtensions(IList<IAddonIdentifier> addedItemsToLoad);

        void Initialize(Func<IEnumerable<ExtensionInfo>> func);

        /// <summary>
        /// Takes collection-changed arguments, so it fits a handler for changes to another
        /// collection.
        /// </summary>
        void HandleLazyLoad(NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs);

        void RequestLazyLoad(IEnumerable<IAddonIdentifier> identifiers);
    }
}
