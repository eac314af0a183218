/*
 * Separates asynchronous extension list updating, which applies a ListProcessingResult against
 * known Steam items and can ask for a mod rename, from a set of list operations: add, remove, find
 * a matching extension and get the mod folder path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Utils;

namespace Launcher.Extensions
{
    internal interface IExtensionListUpdateOperations
    {
        void AddExtension([NotNull] ExtensionInfo extension);
        void RemoveExtension([NotNull] ExtensionInfo extension);

        /// <summary>
        /// May return null when no extension matches the Steam file, so callers must check the
        /// result.
        /// </summary>
        [CanBeNull]
        ExtensionInfo FindMatchingExtension([NotNull] SteamFileInfo steamFileInfo);

        string GetModFolderPath();
    }

    internal interface IExtensionListUpdater
    {
        Task UpdateExtensionListAsync(bool dayzRunning, [NotNull] ListProcessingResult result, IList<SteamFileInfo> knownItems);
        event EventHandler<ExtensionEventArgs> RequestModRename;
    }
}
