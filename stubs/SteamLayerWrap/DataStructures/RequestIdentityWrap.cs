// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Threading;

namespace SteamLayerWrap.DataStructures
{
    /// <summary>Identity of an asynchronous Steam query (its SteamAPICall_t); equal ids are the same query.</summary>
    public sealed class RequestIdentityWrap
    {
        private static long _lastId;

        public RequestIdentityWrap(ulong id)
        {
            Id = id;
        }

        public ulong Id { get; private set; }

        internal static RequestIdentityWrap Next()
        {
            return new RequestIdentityWrap((ulong)Interlocked.Increment(ref _lastId));
        }

        public override bool Equals(object obj)
        {
            var other = obj as RequestIdentityWrap;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Id.ToString();
        }
    }
}
