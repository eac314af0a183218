/*
 * Identifies a Steam file by its published id and file handle, with value equality so equal pairs
 * match in sets and dictionary keys.
 */
using System;

namespace Launcher.Steam {
    public class SteamFileIdentity : IEquatable<SteamFileIdentity> {
        public ulong PublishedId { get; private set; }
        public ulong FileHandle { get; private set; }

        public SteamFileIdentity(ulong publishedId, ulong fileHandle) {
            PublishedId = publishedId;
            FileHandle = fileHandle;
        }

        public bool Equals(SteamFileIdentity other) {
            return PublishedId == other.PublishedId && FileHandle == other.FileHandle;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance with the same values.
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((SteamFileIdentity) obj);
        }

        public override int GetHashCode() {
            // Multiplying by 397 before the XOR keeps swapped pairs apart: (1, 2) hashes to 399
            // while (2, 1) hashes to 795.
            return (PublishedId.GetHashCode() * 397) ^ FileHandle.GetHashCode();
        }
    }
}
