/*
 * Compares extension view models by seven displayed details: update date, display name, local
 * name, identifier, mod status, required disk space and author. Two models count as equal only
 * when all seven match, which makes the comparer usable for sets, dictionaries or Distinct over
 * view models.
 */
using System.Collections.Generic;

namespace Launcher.Extensions.ViewModels
{
    internal class DetailExtensionViewModelComparerer : IEqualityComparer<ExtensionViewModel>
    {
        public bool Equals(ExtensionViewModel x, ExtensionViewModel y)
        {
            if (ReferenceEquals(x, y)) return true;
            // A single null argument yields false; two nulls, or the same instance, already
            // returned true above.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;
            
            return 
                x.LastUpdateDate == y.LastUpdateDate && 
                x.DisplayName == y.DisplayName &&
                x.LocalName == y.LocalName &&
                Equals(x.Identifier, y.Identifier) &&
                x.ModStatus == y.ModStatus &&
                x.FileSystemSpaceRequired == y.FileSystemSpaceRequired &&
                x.Author == y.Author;
        }

        public int GetHashCode(ExtensionViewModel obj)
        {
            // XOR of the same seven fields that Equals compares keeps equal models on equal hash
            // codes; a null string hashes as an empty one.
            return 
                obj.LastUpdateDate.GetHashCode() ^
                (obj.DisplayName ?? "").GetHashCode() ^
                (obj.LocalName ?? "").GetHashCode() ^
                obj.Identifier.GetHashCode() ^
                obj.ModStatus.GetHashCode() ^
                obj.FileSystemSpaceRequired.GetHashCode() ^
                (obj.Author ?? "").GetHashCode();
        }
    }
}
