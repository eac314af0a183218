using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SteamLayerWrap;
using Utils.Threading;
using log4net;
using System.Linq;
using Launcher.Extensions;
using Launcher.Properties;
using Launcher.Reporting;
using Launcher.Steam.Servers;
using Utils;
using System.ServiceModel.Configuration;

namespace Launcher.Steam
{
    /// <summary>
    /// AllSuccessful is zero, so an unset batch result reads as all successful.
    /// </summary>
    public enum BatchResult
    {
        AllSuccessful,
        AtLeastOneFailure,
        AbortedNoErrors
    }

    public interface ILauncherSteamFacade
    {
        event EventHandler<SteamInitializedEventArgs> SteamInitialized;

        /// <summary>
        /// The event argument is the uint app id, the same type the DLC methods take.
        /// </summary>
        event EventHandler<uint> DlcDownloaded;
        /// <summary>
        /// Provides public interface for batch subscription operations.
        /// </summary>
        BatchSubscriber BatchSubscriber { get; }

        // ##########################

        ISteamUgcMonitor UgcMonitor { get; }

        AuthorNameServiceWrap AuthorService { get; }
        uint AppID { get; }

        /// <summary>
        /// Checks if launcher was initialized
        /// </summary>
        bool IsSteamInitialized { get; }

        // ##########################  

        bool IsSteamClientRunning { get; }        

        // ##########################

        bool IsOnline { get; }
        IServerBrowserService ServerBrowserService { get; }

        // ##########################

        void SetSynchronizationContext(IContext context);

        // ##########################

        void InitSteam(string contentListCacheDirectoryPath, [CanBeNull] Version gameVersion);

        /// <summary>
        /// The file handle and the published id are distinct ulong values, so keep the argument
        /// order.
        /// </summary>
        void StartDownloadByHandle(ulong handle, ulong publishedId, string path);

        // ##########################

        void CancelDownload(ulong handle);

        /// <summary>
        /// Cancels currently active file downloads and removes them from download queue.
        /// </summary>
        /// <param name="handles">File download handles.</param>
        void CancelDownload(params ulong[] handles);

        // ##########################

        bool GetSteamIsOnline();

        /// <summary>
        /// Returns nothing. SubscribeAsync reports success as a bool instead.
        /// </summary>
        void Subscribe(ulong publishedId);

        void UnsubscribeById(ulong publishedId);

        IEnumerable<SteamFileInfoWrap> GetAddonContentList();

        /// <summary>
        /// Gets the fresh subscribed content list, taking a newly built one that still hasn't been returned to launcher
        /// synchronously.
        /// </summary>
        Task<IEnumerable<SteamFileInfoWrap>> GetSubscribedContentListAsync();

        string GetCurrentGameLanguage();

        /// <summary>
        /// Takes the same cache directory path as InitSteam, so both calls should use one value.
        /// </summary>
        void Shutdown(string contentListCacheDirectoryPath);

        // ##########################

        void SuppressChangeNotifications();

        /// <summary>
        /// Undoes SuppressChangeNotifications, so keep the two calls paired.
        /// </summary>
        void ResumeChangeNotifications();

        // ##########################

        bool GetIsSteamRunning();

        string GetCurrentBranchName();

        int GetCurrentAppBuildId();

        Task<bool> SubscribeAsync(ulong publishedId);

        /// <summary>
        /// Same as the overload above, but it can be cancelled through the token.
        /// </summary>
        Task<bool> SubscribeAsync(ulong publishedId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns void. RequestUgcDetailAsync is the form that yields a UgcDetailReply.
        /// </summary>
        void RequestUgcDetail(ulong[] publishedIds, UgcDetailRequestFlags flags);

        Task<UgcDetailReply> RequestUgcDetailAsync(ulong[] publishedIds, UgcDetailRequestFlags flags);

        bool IsDlcInstalled(uint appId);

        bool IsAppSubscribed(uint appId);

        DlcDownloadProgress GetDlcDownloadProgress(uint appId);

        void InstallDlc(uint appId);

        /// <summary>
        /// outInfo is supplied by the caller and the bool reports the outcome. Use GetDlcCount when
        /// iterating indices.
        /// </summary>
        bool GetDlcDataByIndex(int index, DlcInfo outInfo);

        int GetDlcCount();

        bool MarkContentCorrupt(bool missingFilesOnly);

        // ##########################

        ulong GetUserSteamId();

        // ##########################   
        MatchmakingServiceWrap CreateMatchmakingServiceWrap();
        ServerRulesServiceWrap CreateRulesManagerWrap();

        /// <summary>
        /// A plain object, in the usual form of a lock target.
        /// </summary>
        object SyncRoot { get; }

        SteamUserNamesService UserNamesService { get; }

        void SetSpeed(SteamFacadeUpdateSpeed steamFacadeUpdateSpeed);

        // BEGIN TEMP FUNCTIONS

        /// <summary>
        /// Hook function temporarily inserted to separate out only one usage of mod folder object list
        /// </summary>
        /// <returns>The mods subscribed.</returns>
        IList<ulong> GetSubscribedItems();

        /// <summary>
        /// Temp function only added here in scope of refactoring code from ModItemGridViewModel.
        /// </summary>
        int GetSubscribedItemsCount();

        // END TEMP FUNCTIONS

        BatchSubscriber CreateSubscriber(string tag);
    }
}
