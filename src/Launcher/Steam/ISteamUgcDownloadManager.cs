/*
 * Declares the contract for a preloadable UGC download manager and the download status shape it
 * reports. Consumers follow progress, completion, installation and general updates through events,
 * and read the shared UgcItemsList. They start work through ForceDownload, Repair and the two
 * ForceRefreshItemState overloads, while CurrentStatus gives the current download status.
 */
using System;
using System.Collections.Generic;
using Launcher.Extensions;
using Launcher.Extensions.Models;

namespace Launcher.Steam
{
    internal interface ISteamUgcDownloadManager : IPreloadable
    {
        event EventHandler<UgcDownloadCompleteEventArgs> UgcDownloadComplete;
        event EventHandler<UgcDownloadProgressArgs> UgcDownloadProgressChanged;

        event EventHandler<UgcItemInstalledEventArgs> UgcItemInstalled;

        SteamUgcDownloadStatus CurrentStatus { get; }

        event EventHandler Updated;

        /// <summary>
        /// SynchronizedCollection locks on its SyncRoot for each single call, so a read-then-write
        /// sequence that must stay consistent has to hold SyncRoot itself.
        /// </summary>
        SynchronizedCollection<UgcItemStatus> UgcItemsList { get; }

        void Init0(SteamExtensionStorage extensionStorage);

        void Init(SteamExtensionStorage extensionStorage);
        bool ForceDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal);
        void Repair(ExtensionInfo extension);
        void ForceRefreshItemState(ulong publishedId);
        void ForceRefreshItemState(ulong publishedId, ExtensionInfo extensionInfo);
    }

    public enum SteamFacadeUpdateSpeed
    {
        Normal=0,
        Slow=1
    }

    internal interface ISteamUgcDownloadStatus : System.ComponentModel.INotifyPropertyChanged
    {
        ulong TotalBytes { get; }
        ulong DownloadedBytes { get; }
        string DisplayName { get; }
        bool IsDownloading { get; }
    }
}
