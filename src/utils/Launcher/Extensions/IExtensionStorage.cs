/*
 * Contract for one source of extensions, attached to an owning extension manager. It restores and
 * saves its data as a string, says whether it can repair or remove extensions, exposes its current
 * extensions, runs asynchronously and raises events for synchronization, installation, list
 * changes and start.
 */
using Launcher.Extensions.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utils;

namespace Launcher.Extensions
{
    public interface IExtensionStorage : IAsyncPreloadable
    {
        event EventHandler<ModSynchronizedArgs> ModSynchronized;
        event EventHandler<ModSynchronizedArgs> ModInstalled;
        event EventHandler ExtensionListChanged;

        IExtensionManager Owner { get; set; }

        bool CanRepairExtension { get; }

        bool CanRemoveExtension { get; }

        IEnumerable<ExtensionInfo> Extensions { get; }

        /// <summary>
        /// Write-only: the storage can be told whether the game is running, but callers cannot read
        /// the value back.
        /// </summary>
        bool IsDayZRunning { set; }

        void RequestExtensionListUpdate();

        void RemoveExtension([NotNull] ExtensionInfo extension);

        void RepairExtension([NotNull] ExtensionInfo extension);

        IModIntegrityCheckerResult CheckExtensionIntegrity([NotNull] ExtensionInfo extension);

        bool IsPreloaded { get; }


        bool IsRunning { get; }

        Task RunAsync();
        event EventHandler Started;

        void Shutdown();
    }
}
