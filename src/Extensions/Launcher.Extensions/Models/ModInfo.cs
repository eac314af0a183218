/*
 * Describes a mod: an extension with a name, a directory and a list of addons, on top of the
 * shared ExtensionInfo state.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Utils;

namespace Launcher.Extensions.Models {
    [DataContract]
    public class ModInfo : ExtensionInfo {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DirectoryInfo Directory { get; set; }

        [DataMember, NotNull]
        public IList<AddonInfo> Addons { get; private set; }

        public ModInfo() {
            Addons = new List<AddonInfo>();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so Addons is an empty non-null list before
        /// Identifier is set.
        /// </summary>
        public ModInfo(IAddonIdentifier identifier) : this() {
            Identifier = identifier;
        }

        public override string ToString() {
            // Prints the identifier's own form, such as "steam:42", or "(no id)" when no
            // identifier is set.
            if (Identifier != null)
                return Identifier.ToString();
            return "(no id)";
        }
    }
}
