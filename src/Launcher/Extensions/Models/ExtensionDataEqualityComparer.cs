/*
 * Compares two ExtensionInfo objects by their observable state rather than by identity, so two
 * snapshots of an extension count as equal only when what they show matches. Equals walks the
 * flags, texts, signature status, check result, dependency set and file path. GetHashCode XORs the
 * hashes of a subset of those fields through a helper that maps null to 0. Dependency lists are
 * compared as unordered sets.
 */
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher.Extensions.Models
{
    public class ExtensionDataEqualityComparer : IEqualityComparer<ExtensionInfo>
    {
        public bool Equals(ExtensionInfo x, ExtensionInfo y)
        {
            // Handles the trivial cases first, so no property is ever read from a null argument.
            if(x == y) return true;
            if(x == null || y == null)
            {
                return false;
            }

            // File system objects are compared by FullName, so two separate FileInfo instances for
            // the same path are equal, and a missing object matches only another missing one.
            // ModCheckResult goes through object.Equals, which also treats two nulls as equal.
            return x.IsAutomaticUpdateEnabled == y.IsAutomaticUpdateEnabled
                   && x.IsBusy == y.IsBusy
                   && x.Url == y.Url
                   && x.IsFileSystemObjectRequired == y.IsFileSystemObjectRequired
                   && x.DisplayName == y.DisplayName
                   && x.CanBeAutoupdated == y.CanBeAutoupdated
                   && x.CanBeRemoved == y.CanBeRemoved
                   && x.CanBeRepaired == y.CanBeRepaired
                   && x.IsFresh == y.IsFresh
                   && x.IsUpdateAvailable == y.IsUpdateAvailable
                   && x.Tag == y.Tag
                   && x.IsInstalled == y.IsInstalled
                   && x.IsQueuedForProcessing == y.IsQueuedForProcessing
                   && x.ExtensionSignatureStatus == y.ExtensionSignatureStatus
                   && Equals(x.ModCheckResult, y.ModCheckResult)
                   && ComparerDependencyDefinitions(x.DependencyDefinitions, y.DependencyDefinitions)
                   && (x.FileSystemObject == null ? null : x.FileSystemObject.FullName) == (y.FileSystemObject == null ? null : y.FileSystemObject.FullName)
                   && x.IsReady == y.IsReady
                   && x.IsFresh == y.IsFresh
                   && x.Author == y.Author
                   && x.ContainsExtensions32 == y.ContainsExtensions32
                   && x.ContainsExtensions64 == y.ContainsExtensions64;
        }

        private bool ComparerDependencyDefinitions(IEnumerable<DependecyInfo> dependencyDefinitions, IEnumerable<DependecyInfo> dependecyInfos)
        {
            // Turning both lists into sets drops order and duplicates: [A, B, A] and [B, A]
            // compare equal. Items are matched by each DependecyInfo's own Equals, such as the
            // published id for SteamDependencyInfo or the case-insensitive folder name for
            // LocalDependecyInfo.
            var d1 = dependencyDefinitions.ToHashSet();
            var d2 = dependecyInfos.ToHashSet();

            return d1.Count == d2.Count && d1.SetEquals(d2);
        }

        public int GetHashCode(ExtensionInfo obj)
        {
            if (ReferenceEquals(null, obj)) return 0;

            // Dependencies contribute only their count, and the two platform flags are not mixed
            // in, so objects that differ only in those parts get the same hash.
            return GetHashCode(obj.IsAutomaticUpdateEnabled)
                   ^ GetHashCode(obj.IsBusy)
                   ^ GetHashCode(obj.Url)
                   ^ GetHashCode(obj.IsFileSystemObjectRequired)
                   ^ GetHashCode(obj.DisplayName)
                   ^ GetHashCode(obj.CanBeAutoupdated)
                   ^ GetHashCode(obj.CanBeRemoved)
                   ^ GetHashCode(obj.CanBeRepaired)
                   ^ GetHashCode(obj.IsFresh)
                   ^ GetHashCode(obj.IsUpdateAvailable)
                   ^ GetHashCode(obj.Tag)
                   ^ GetHashCode(obj.IsInstalled)
                   ^ GetHashCode(obj.IsQueuedForProcessing)
                   ^ GetHashCode(obj.ExtensionSignatureStatus)
                   ^ GetHashCode(obj.ModCheckResult)
                   ^ GetHashCode(obj.DependencyDefinitions.Count())
                   ^ GetHashCode(obj.FileSystemObject == null ? null : obj.FileSystemObject.FullName)
                   ^ GetHashCode(obj.IsReady)
                   ^ GetHashCode(obj.IsFresh)
                   ^ GetHashCode(obj.Author);
        }

        /// <summary>
        /// Null values contribute 0, which leaves the XOR unchanged.
        /// </summary>
        private int GetHashCode(object t)
        {
            return t != null ? t.GetHashCode() : 0;
        }
    }
}
