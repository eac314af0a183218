/*
 * Identifies a locally stored addon by its directory path. The constructor upper-cases and
 * normalizes the path once, and the hash code is computed from that form. Equality also ignores
 * case using the invariant culture, and ToString puts "local:" before the path.
 */
using System;
using System.Runtime.Serialization;
using Utils.IO;

namespace Launcher.Extensions.Models {
    [DataContract]
    public class LocalAddonIdentifier : IAddonIdentifier, IEquatable<IAddonIdentifier> {
        private string _path;
        readonly int _hashCode;

        [DataMember]
        public string Path {
            get { return _path; }
            private set { _path = value; }
        }

        public LocalAddonIdentifier(string path) {
            // A null path becomes the empty string. Upper-casing before normalizing means paths
            // that differ only in case produce the same hash.
            path = (path ?? string.Empty).ToUpperInvariant();
            var cleanPath = FileSystemUtils.NormalizeDirectoryPath(path);

            Path = cleanPath;
            _hashCode = cleanPath.GetHashCode();
        }

        protected bool Equals(LocalAddonIdentifier other) {
            return string.Equals(Path, other.Path, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((LocalAddonIdentifier)obj);
        }

        public override int GetHashCode() {
            return _hashCode;
        }

        /// <summary>
        /// Goes through Equals(object), whose exact-type check makes an identifier of any other
        /// type unequal, even if it holds the same path.
        /// </summary>
        public bool Equals(IAddonIdentifier other) {
            return Equals((object)other);
        }

        public override string ToString() {
            return "local:" + Path;
        }
    }
}
