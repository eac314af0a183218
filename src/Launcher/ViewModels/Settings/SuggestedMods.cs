/*
 * Defines the data used for suggesting mods. ModMatchMask pairs a display name and possible mod
 * names with registry data and optional signature and map sets. ModMatchMaskSet adds Add overloads
 * that build masks from their parts, and SuggestedModInfo is the JSON data contract for one
 * suggested mod.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using log4net;
using Launcher.Configuration;
using Launcher.ViewModels.Servers;
using Launcher.Steam.Servers;
using SharedResources;
using Utils;
using Utils.Collections;

namespace Launcher.ViewModels.Settings {
    class ModMatchMask {
        public string DisplayName { get; set; }
        public ISet<string> PossibleModNames { get; private set; }
        public SuggestedModsRegistryItemData Data { get; set; }
        public ISet<string> Signatures { get; set; }
        public ISet<string> Maps { get; set; }


        public ModMatchMask(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data, IEnumerable<string> signatures, IEnumerable<string> maps) {
            this.DisplayName = displayName;
            this.PossibleModNames = possibleModNames.ToHashSet();
            this.Data = data;
            // A null signature or map list becomes an empty set, so masks built by the shorter Add
            // overloads have empty sets. Both sets compare case-insensitively under the invariant
            // culture.
            this.Signatures = new HashSet<string>(signatures ?? Enumerable.Empty<string>(), StringComparer.InvariantCultureIgnoreCase);
            this.Maps = new HashSet<string>(maps ?? Enumerable.Empty<string>(), StringComparer.InvariantCultureIgnoreCase);
        }
    }

    /// <summary>
    /// ModMatchMask does not override equality, so the set keeps each added mask even when two have
    /// identical fields.
    /// </summary>
    class ModMatchMaskSet: HashSet<ModMatchMask> {
        public void Add(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data) {
            this.Add(new ModMatchMask(displayName, possibleModNames, data, null, null));
        }

        public void Add(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data, string[] signatures) {
            this.Add(new ModMatchMask(displayName, possibleModNames, data, signatures, null));
        }

        public void Add(string displayName, IEnumerable<string> possibleModNames, SuggestedModsRegistryItemData data, string[] signatures, string[] maps) {
            this.Add(new ModMatchMask(displayName, possibleModNames, data, signatures, maps));
        }
    }

    [DataContract]
    class SuggestedModInfo {
        /// <summary>
        /// This is the only required member; with IsRequired set, reading JSON that lacks "name"
        /// throws a SerializationException.
        /// </summary>
        [DataMember(Name = "name", Order = 1, IsRequired = true, EmitDefaultValue = true)]
        public string ModName { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, null alternative names, workshop id or URLs are left out of
        /// the written JSON.
        /// </summary>
        [DataMember(Name = "alternativeNames", Order = 2, EmitDefaultValue = false)]
        public HashSet<string> AlternativeModNames { get; set; }

        /// <summary>
        /// The type is nullable so that a mod with no workshop id can be told apart from one whose
        /// id is 0.
        /// </summary>
        [DataMember(Name = "workshopId", Order = 3, EmitDefaultValue = false)]
        public ulong? WorkshopId { get; set; }

        [DataMember(Name = "downloadUrl", Order = 4, EmitDefaultValue = false)]
        public string DownloadUrl { get; set; }

        [DataMember(Name = "websiteUrl", Order = 5, EmitDefaultValue = false)]
        public string WebsiteUrl { get; set; }
    }
}
