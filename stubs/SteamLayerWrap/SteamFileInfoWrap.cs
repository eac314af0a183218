// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Collections.Generic;

namespace SteamLayerWrap
{
    /// <summary>Details of a Workshop item (SteamUGCDetails_t with its children and key-value tags).</summary>
    public class SteamFileInfoWrap
    {
        public ulong PublishedId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public ulong FileHandle { get; set; }
        public ulong PrevfileHandle { get; set; }
        public ulong FileSize { get; set; }
        public bool IsLegacyItem { get; set; }
        public string Author { get; set; }
        public ulong AuthorId { get; set; }
        public uint CreatorAppId { get; set; }
        public int Visibility { get; set; }

        /// <summary>Unix time.</summary>
        public uint TimeCreated { get; set; }

        /// <summary>Unix time.</summary>
        public uint TimeUpdated { get; set; }

        public List<string> Tags { get; set; }
        public List<ulong> ChildrenIds { get; set; }

        /// <summary>The item's key-value tags; a key may occur more than once.</summary>
        public List<KeyValuePair<string, string>> KeyValueStore { get; set; }
    }
}
