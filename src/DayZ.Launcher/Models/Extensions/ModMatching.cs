/*
 * Finds installed extensions that match a server's mod data by Steam id, short hash, signature key
 * names or mod name. The constructor copies the extensions into a hash set and picks a name
 * normalizer. Each lookup then scans that set on its own and returns a fresh result, so lookups
 * share no state beyond the set and the normalizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
using Launcher.ViewModels;
using Utils;
using Utils.Collections;

namespace Launcher.ViewModels.Servers
{
    public class ModMatching
    {
        private IModNameNormalizer ModNameNormalizer { get; set; }
        public ISet<ExtensionInfo> Extensions { get; private set; }

        /// <summary>
        /// Extensions that are equal by ExtensionInfo equality collapse into one entry. A null
        /// normalizer falls back to a new ModNameNormalizer.
        /// </summary>
        public ModMatching(IEnumerable<ExtensionInfo> allExtensions, IModNameNormalizer normalizer = null)
        {
            Extensions = new HashSet<ExtensionInfo>(allExtensions);
            ModNameNormalizer = normalizer ?? new ModNameNormalizer();
        }

        [CanBeNull]
        public ExtensionInfo GetBySteamId(ulong steamId)
        {
            // Returns null when nothing matches; with several matches, which one comes first
            // depends on hash-set enumeration order.
            return Extensions.FirstOrDefault(e => Equals(e.Identifier, new SteamAddonIdentifier(steamId)));
        }

        [NotNull]
        public ICollection<ExtensionInfo> GetByHash(uint shortHash)
        {
            return Extensions.Where(t => t.ShortHash == shortHash).ToHashSet();
        }

        [NotNull]
        public ICollection<ExtensionInfo> GetBySignatures(ISet<string> signatures)
        {
            var result = new HashSet<ExtensionInfo>();
            var set = new HashSet<string>(signatures, StringComparer.InvariantCultureIgnoreCase);
            // The key name a3 is dropped case-insensitively, so it never counts towards a match.
            set.Remove("a3");

            foreach (ExtensionInfo ext in Extensions)
            {
                LoggerUtils.CreateForCurrentClass()
                    .DebugFormat("Maching signatures {0}: {1}", ext.DisplayName, ext.Files.Count);
                // An extension with no files is skipped rather than counted as matching every
                // signature.
                if (ext.Files.Count == 0)
                {
                    continue;
                }

                // Every file must share at least one signature key name with the set; e.g. one
                // file signed by x and one by y, checked against the set {x}, ends false because
                // the second file has no overlap.
                bool allFileMatch = true;
                foreach (var pboFile in ext.Files)
                {
                    var intersect = pboFile.Signatures.Select(t => t.KeyName)
                        .Intersect(set, StringComparer.InvariantCultureIgnoreCase);
                    allFileMatch &= intersect.Any();
                }

                if (allFileMatch && !ext.IsCorrupted())
                {
                    result.Add(ext);
                }
            }

            return result;
        }

        public ICollection<ExtensionInfo> GetByName(string name)
        {
            var result = new OrderedSet<ExtensionInfo>();

            var normName = ModNameNormalizer.Normalize(name);

            // Level-1 matches are added before level-2 matches, so they come first in the result.
            var metcheck1 = this.Extensions.Where(ext =>
                ext.NormalizedNames.Any(t => string.Equals(t.NormalizedNameLevel1, normName.NormalizedNameLevel1, StringComparison.InvariantCultureIgnoreCase))
            ).ToList();
            result.AddRange(metcheck1);

            var metcheck2 = this.Extensions.Where(ext =>
                ext.NormalizedNames.Any(t => string.Equals(t.NormalizedNameLevel1, normName.NormalizedNameLevel1, StringComparison.InvariantCultureIgnoreCase))
            ).ToList();
            result.AddRange(metcheck2);

            var metcheck3 = this.Extensions.Where(ext =>
                ext.NormalizedNames.Any(t => string.Equals(t.NormalizedNameLevel2, normName.NormalizedNameLevel2, StringComparison.InvariantCultureIgnoreCase))
            );
            result.AddRange(metcheck3);

            return result;
        }
    }
}
