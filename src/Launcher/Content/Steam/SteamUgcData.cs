/*
 * Serializable container of saved UGC item records; construction starts with an empty set instead
 * of null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.Steam {
    [DataContract]
    public class SteamUgcData {
        [DataMember]
        public HashSet<SteamUgcDataItem> Items { get; set; }

        public SteamUgcData() {
            Items = new HashSet<SteamUgcDataItem>();
        }
    }
}
