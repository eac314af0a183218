/*
 * Describes a Steam user-generated file and builds it from the native wrapper record. FromWrapper
 * copies the scalar fields, fills the tag and child-id sets, and converts Unix timestamps to local
 * time. When a key-value store is present, it also parses the store for signatures, library
 * bitness and version. HasTag offers a case-insensitive tag lookup over the result.
 */
using System.Collections.Generic;
using System.Linq;
using SteamLayerWrap;
using Utils;
using Utils.GameData.Steam;

namespace Launcher.Steam
{
    public static class SteamFileInfoExtensions
    {
        /// <summary>
        /// Returns false for null or empty Tags; otherwise it compares with invariant-culture
        /// case-insensitive equality, so "Maps" matches "maps" even though the HashSet, with its
        /// default comparer, may hold both spellings.
        /// </summary>
        public static bool HasTag(this SteamFileInfo sfi, string tag)
        {
            return sfi.Tags != null && sfi.Tags.Count > 0 && sfi.Tags.Any(t => string.Equals(t, tag,  System.StringComparison.InvariantCultureIgnoreCase));
        }
    }

    public class SteamFileInfo
    {
        public ulong FileHandle { get; set; }

        public ulong PreviewFileHandle { get; set; }

        public bool IsLegacyWorkshopItem { get; set; }

        public string Filename { get; set; }

        public ulong FileSize { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int Visibility { get; set; }

        public ulong PublishedId { get; set; }

        public uint CreatorAppId { get; set; }

        public string Author { get; set; }

        public ulong AuthorId { get; set; }

        public System.DateTime TimeUpdated { get; set; }

        public System.DateTime TimeCreated { get; set; }

        public ISet<ulong> ChildrenIds { get; private set; }

        public bool Contains64BitLibs { get; set; }
        public bool Contains32BitLibs { get; set; }
        public ISet<string> Signatures { get; private set; }
        public string Version { get; set; }

        public ISet<string> Tags { get; private set; }

        /// <summary>
        /// The sets are created here and have private setters, so FromWrapper and callers add to
        /// them rather than replace them.
        /// </summary>
        public SteamFileInfo()
        {
            Tags = new HashSet<string>();
            ChildrenIds = new HashSet<ulong>();
            Signatures = new HashSet<string>();
        }

        public static SteamFileInfo FromWrapper(SteamFileInfoWrap wrap)
        {
            var sfi = new SteamFileInfo();
            sfi.PublishedId = wrap.PublishedId;
            sfi.Author = wrap.Author;
            sfi.AuthorId = wrap.AuthorId;
            sfi.FileHandle = wrap.FileHandle;
            sfi.PreviewFileHandle = wrap.PrevfileHandle;
            sfi.IsLegacyWorkshopItem = wrap.IsLegacyItem;
            sfi.FileSize = wrap.FileSize;
            sfi.Title = wrap.Title;
            sfi.Description = wrap.Description;
            sfi.Visibility = wrap.Visibility;
            sfi.CreatorAppId = wrap.CreatorAppId;
            // Null lists from the wrapper become empty sequences, leaving the sets empty;
            // duplicate entries collapse in the HashSet.
            sfi.ChildrenIds.AddRange(wrap.ChildrenIds ?? System.Linq.Enumerable.Empty<ulong>());
            sfi.Tags.AddRange(wrap.Tags ?? System.Linq.Enumerable.Empty<string>());
            // Timestamps go through FromUnixTime and then ToLocalTime, so the stored values depend
            // on the machine's time zone.
            sfi.TimeCreated = DateTimeExtension.FromUnixTime(wrap.TimeCreated).ToLocalTime();
            sfi.TimeUpdated = DateTimeExtension.FromUnixTime(wrap.TimeUpdated).ToLocalTime();

            // Without a key-value store, Signatures stays empty, both bitness flags stay false and
            // Version stays null.
            if (wrap.KeyValueStore != null)
            {
                var ktc = new KeyValueTagContainer();
                ktc.Load(wrap.KeyValueStore);
                if (ktc.Signatures != null)
                    sfi.Signatures.AddRange(ktc.Signatures);
                sfi.Contains32BitLibs = ktc.Contains32BitLibs;
                sfi.Contains64BitLibs = ktc.Contains64BitLibs;
                sfi.Version = ktc.Version;
            }

            return sfi;
        }
    }
}
