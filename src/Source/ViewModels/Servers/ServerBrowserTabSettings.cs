/*
 * Data contracts for the server browser's saved view settings. Each tab has its own
 * ServerBrowserTabSettings, holding filter strings, a sort name and a reversed flag, serialized
 * under the short keys in the DataMember names.
 */
using System.Runtime.Serialization;

namespace Launcher.ViewModels.Servers {
    [DataContract]
    public class ServerBrowserSettings {

        [DataMember(Name = "official")]
        public ServerBrowserTabSettings OfficialTab { get; set; }

        [DataMember(Name = "community")]
        public ServerBrowserTabSettings CommunityTab { get; set; }

        [DataMember(Name = "recent")]
        public ServerBrowserTabSettings RecentTab { get; set; }

        [DataMember(Name = "favorites")]
        public ServerBrowserTabSettings FavoritesTab { get; set; }

        [DataMember(Name = "friends")]
        public ServerBrowserTabSettings FriendsTab { get; set; }

        [DataMember(Name = "lan")]
        public ServerBrowserTabSettings LanTab { get; set; }
    }

    [DataContract]
    public class ServerBrowserTabSettings {
        [DataMember(Name = "filters")]
        public string[] Filters { get; set; }

        /// <summary>
        /// Stored as a string rather than a PingSorterMode, so mapping it to a mode is left to the
        /// code that reads it.
        /// </summary>
        [DataMember(Name = "sort")]
        public string Sort { get; set; }

        [DataMember(Name = "sort-reversed")]
        public bool IsSortReversed { get; set; }

        public ServerBrowserTabSettings() {
            // A newly constructed instance starts with an empty filter array rather than null.
            Filters = new string[0];
        }
    }
}
