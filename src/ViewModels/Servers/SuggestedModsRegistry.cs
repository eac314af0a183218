/*
 * Data types for a suggested-mods registry entry: a mask of server criteria paired with where the
 * suggested mod can be obtained. The mask fields are nullable or reference types, so each
 * criterion can be left unset. The data side holds an optional Steam id, a main URL and a manual
 * download URL.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Utils;
using Utils.GameData;
using log4net;
using SteamLayerWrap;

namespace Launcher.ViewModels.Servers
{
    class SuggestedModsRegistryItem
    {
        public SuggestedModsRegistryItemMask Mask { get; set; }

        public SuggestedModsRegistryItemData Suggestions { get; set; }
    }

    class SuggestedModsRegistryItemData
    {
        public ulong? SteamId { get; set; }

        public string MainUrl { get; set; }

        public string ManualDownloadUrl { get; set; }

        public SuggestedModsRegistryItemData() { }

        /// <summary>
        /// This overload leaves SteamId null, and its argument order puts the manual download URL
        /// before the main URL.
        /// </summary>
        public SuggestedModsRegistryItemData(string manualDownloadUrl, string mainUrl = null)
        {
            MainUrl = mainUrl;
            ManualDownloadUrl = manualDownloadUrl;
        }

        /// <summary>
        /// For example, (123, "u") gives SteamId 123, ManualDownloadUrl "u" and MainUrl null.
        /// </summary>
        public SuggestedModsRegistryItemData(ulong? steamId, string manualDownloadUrl = null, string mainUrl = null)
        {
            SteamId = steamId;
            MainUrl = mainUrl;
            ManualDownloadUrl = manualDownloadUrl;
        }
    }

    class SuggestedModsRegistryItemMask
    {
        public IPAddress IpAddress { get; set; }

        public ushort? Port { get; set; }

        public string ServerNameRegex { get; set; }

        public string MissionName { get; set; }

        public string MapName { get; set; }

        public string[] Signatures { get; set; }
    }
}
