/*
 * Identifies a Steam-published addon by its numeric publish id. Equality, hashing, the == and !=
 * operators and the "steam:" text form all derive from that id alone.
 */
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models {
    [DataContract]
    public class SteamAddonIdentifier : AddonIdentifier {
        private int _hashCode;
        ulong _publishId;

        [DataMember]
        public ulong PublishId {
            get { return _publishId; }
            // The private setter also refreshes _hashCode, keeping it in step with the id.
            private set { _publishId = value; _hashCode = value.GetHashCode(); }
        }

        public SteamAddonIdentifier() {
        }

        public SteamAddonIdentifier(ulong publishId) {
            _publishId = publishId;
            _hashCode = publishId.GetHashCode();
        }

        protected bool Equals(SteamAddonIdentifier other) {
            return PublishId == other.PublishId;
        }

        public override bool Equals(IAddonIdentifier other) {
            return Equals((object)other);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires an exact type match, so a subclass instance with the same id is unequal.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SteamAddonIdentifier)obj);
        }

        public static bool operator ==(SteamAddonIdentifier left, SteamAddonIdentifier right) {
            // Static object.Equals checks reference identity and nulls before calling the virtual
            // Equals. Two nulls compare equal, one null compares unequal, and the operator is
            // never re-entered.
            return Equals(left, right);
        }

        public static bool operator !=(SteamAddonIdentifier left, SteamAddonIdentifier right) {
            return !Equals(left, right);
        }

        public override int GetHashCode() {
            // Hashes PublishId directly, which matches Equals because Equals compares only the id.
            return PublishId.GetHashCode();
        }

        public override string ToString() {
            return "steam:"+PublishId;
        }
    }
}
