// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Collections.Generic;

namespace SteamLayerWrap
{
    public interface ISteamAPIWrap
    {
        event EventHandler<ContentListChangedArgs> SubscribedListChanged;
        event EventHandler<ContentListChangedArgs> AddonListChanged;
        event EventHandler<SubscribeArgs> Subscribed;
        event EventHandler<SubscribeArgs> SubscribeFailed;
        event EventHandler<SubscribeArgs> Unsubscribed;
        event EventHandler<SubscribeArgs> UnsubscribeFailed;

        uint AppID { get; }
        ulong UserAccountId { get; }
        bool IsInitialized { get; }
        bool IsSteamOnline { get; }
        bool IsSteamRunning { get; }

        SteamStatusCheckerWrap SteamStatusChecker { get; }
        SteamAppsWrap SteamApps { get; }
        FileDownloaderWrap FileDownloader { get; }
        UGCDetailClientWrap DetailClient { get; }
        UGCDownloadMonitorWrap UGCDownloadMonitor { get; }
        AuthorNameServiceWrap AuthorNameService { get; }
        ServerFavoritesServiceWrap ServerFavoritesService { get; }
        MatchmakingServiceWrap MatchmakingService { get; }
        ServerRulesServiceWrap ServerRulesService { get; }

        bool Init(string[] requiredTags, string[] subscribedTags, int[] requiredLegacyDlcs, bool buildContentLists);
        void Shutdown();
        void LoadContentLists(string directoryPath);
        void SaveContentLists(string directoryPath);

        void SetRaiseSubscribedItemsListChanged(bool raise);
        void SetRaiseAddonListChanged(bool raise);
        void SetRaisePublishedItemsListChanged(bool raise);

        void Subscribe(ulong publishedId);
        void Unsubscribe(ulong publishedId);
        IList<ulong> GetSubscribedItems();
        int GetSubscribedItemsCount();
        List<SteamFileInfoWrap> GetAddonContentList();

        MatchmakingServiceWrap CreateMatchmakingService();
        ServerRulesServiceWrap CreateServerRulesService();
    }
}
