// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
// It answers as a running Steam client with a signed-in user who has no servers in reach, no subscribed or
// installed Workshop items and owns no DLC.
using System;
using System.Collections.Generic;

namespace SteamLayerWrap
{
    public class SteamAPIWrap : ISteamAPIWrap
    {
        /// <summary>Steam application id of DayZ.</summary>
        public const uint DayZAppId = 221100;

        private bool _raiseSubscribedItemsListChanged = true;
        private bool _raiseAddonListChanged = true;

        public event EventHandler<ContentListChangedArgs> SubscribedListChanged;
        public event EventHandler<ContentListChangedArgs> AddonListChanged;
        public event EventHandler<SubscribeArgs> Subscribed;
        public event EventHandler<SubscribeArgs> SubscribeFailed;
        public event EventHandler<SubscribeArgs> Unsubscribed;
        public event EventHandler<SubscribeArgs> UnsubscribeFailed;

        public SteamAPIWrap()
        {
            SteamStatusChecker = new SteamStatusCheckerWrap();
            SteamApps = new SteamAppsWrap();
            FileDownloader = new FileDownloaderWrap();
            DetailClient = new UGCDetailClientWrap();
            UGCDownloadMonitor = new UGCDownloadMonitorWrap();
            AuthorNameService = new AuthorNameServiceWrap();
            ServerFavoritesService = new ServerFavoritesServiceWrap();
            MatchmakingService = new MatchmakingServiceWrap();
            ServerRulesService = new ServerRulesServiceWrap();
        }

        public uint AppID { get { return DayZAppId; } }

        /// <summary>The stand-in has no Steam account behind it: the id is 0.</summary>
        public ulong UserAccountId { get { return 0; } }

        public bool IsInitialized { get; private set; }
        public bool IsSteamOnline { get { return SteamStatusChecker.CurrentState.IsOnline; } }
        public bool IsSteamRunning { get { return SteamStatusChecker.CurrentState.IsRunning; } }

        public SteamStatusCheckerWrap SteamStatusChecker { get; private set; }
        public SteamAppsWrap SteamApps { get; private set; }
        public FileDownloaderWrap FileDownloader { get; private set; }
        public UGCDetailClientWrap DetailClient { get; private set; }
        public UGCDownloadMonitorWrap UGCDownloadMonitor { get; private set; }
        public AuthorNameServiceWrap AuthorNameService { get; private set; }
        public ServerFavoritesServiceWrap ServerFavoritesService { get; private set; }
        public MatchmakingServiceWrap MatchmakingService { get; private set; }
        public ServerRulesServiceWrap ServerRulesService { get; private set; }

        public bool Init(string[] requiredTags, string[] subscribedTags, int[] requiredLegacyDlcs, bool buildContentLists)
        {
            IsInitialized = true;
            if (buildContentLists)
            {
                // The (empty) content lists are built: tell the listeners that asked for it.
                SteamCallbacks.Post(() =>
                {
                    if (_raiseSubscribedItemsListChanged)
                    {
                        SubscribedListChanged?.Invoke(this, new ContentListChangedArgs(GetAddonContentList()));
                    }

                    if (_raiseAddonListChanged)
                    {
                        AddonListChanged?.Invoke(this, new ContentListChangedArgs(GetAddonContentList()));
                    }
                });
            }

            return true;
        }

        public void Shutdown()
        {
            IsInitialized = false;
        }

        /// <summary>There are no Workshop items, so there is no content list to read.</summary>
        public void LoadContentLists(string directoryPath)
        {
        }

        /// <summary>There are no Workshop items, so there is no content list to keep.</summary>
        public void SaveContentLists(string directoryPath)
        {
        }

        public void SetRaiseSubscribedItemsListChanged(bool raise)
        {
            _raiseSubscribedItemsListChanged = raise;
        }

        public void SetRaiseAddonListChanged(bool raise)
        {
            _raiseAddonListChanged = raise;
        }

        /// <summary>The user has published no items, so that list never changes.</summary>
        public void SetRaisePublishedItemsListChanged(bool raise)
        {
        }

        /// <summary>No Workshop item is in reach: the subscription fails.</summary>
        public void Subscribe(ulong publishedId)
        {
            SteamCallbacks.Post(() => SubscribeFailed?.Invoke(this, new SubscribeArgs(publishedId, SteamResult.FileNotFound)));
        }

        /// <summary>The user is subscribed to nothing: the unsubscription fails.</summary>
        public void Unsubscribe(ulong publishedId)
        {
            SteamCallbacks.Post(() => UnsubscribeFailed?.Invoke(this, new SubscribeArgs(publishedId, SteamResult.FileNotFound)));
        }

        public IList<ulong> GetSubscribedItems()
        {
            return new List<ulong>();
        }

        public int GetSubscribedItemsCount()
        {
            return 0;
        }

        public List<SteamFileInfoWrap> GetAddonContentList()
        {
            return new List<SteamFileInfoWrap>();
        }

        public MatchmakingServiceWrap CreateMatchmakingService()
        {
            return new MatchmakingServiceWrap();
        }

        public ServerRulesServiceWrap CreateServerRulesService()
        {
            return new ServerRulesServiceWrap();
        }
    }
}
