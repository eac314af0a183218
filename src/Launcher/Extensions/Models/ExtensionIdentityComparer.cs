/*
 * Treats two extensions as the same when their Identifier values are equal, whatever their state;
 * a null extension or identifier hashes to 0.
 */
using System.Collections.Generic;

namespace Launcher.Extensions.Models
{
    public class ExtensionIdentityComparer : IEqualityComparer<ExtensionInfo>
    {
        public bool Equals(ExtensionInfo x, ExtensionInfo y)
        {
            if(ReferenceEquals(x, y)) return true;
            if(x == null || y == null) return false;
            return Equals(x.Identifier, y.Identifier);
        }

        public int GetHashCode(ExtensionInfo obj)
        {
            return obj != null && obj.Identifier != null ? obj.Identifier.GetHashCode() : 0;
        }
    }
}
