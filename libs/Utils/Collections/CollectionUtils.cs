using System;
using System.Collections.Generic;
using System.Linq;

namespace Utils.Collections
{
    public static class CollectionUtils
    {
        /// <summary>
        /// Compares <paramref name="current"/> with <paramref name="incoming"/> without changing either: items are
        /// matched by <paramref name="identityComparer"/>, and a matched pair that differs by
        /// <paramref name="dataComparer"/> counts as updated.
        /// </summary>
        public static SynchronizationResult<T> DetectChanges<T>(this IList<T> current, IList<T> incoming,
            IEqualityComparer<T> dataComparer, IEqualityComparer<T> identityComparer)
        {
            return Compare(current, incoming, dataComparer, identityComparer, null, null);
        }

        /// <summary>
        /// Makes <paramref name="local"/> follow <paramref name="remote"/>: items only in remote are added, items only in
        /// local are removed, and matched items whose data differ are updated through <paramref name="update"/>(local, remote).
        /// </summary>
        public static SynchronizationResult<T> Synchronize<T>(IList<T> local, IList<T> remote, Action<T, T> update,
            IEqualityComparer<T> dataComparer, IEqualityComparer<T> identityComparer)
        {
            var result = Compare(local, remote, dataComparer, identityComparer, update, null);
            foreach (var removed in result.Removed)
            {
                local.Remove(removed);
            }
            foreach (var added in result.Added)
            {
                local.Add(added);
            }
            return result;
        }

        private static SynchronizationResult<T> Compare<T>(IList<T> current, IList<T> incoming,
            IEqualityComparer<T> dataComparer, IEqualityComparer<T> identityComparer, Action<T, T> update, object unused)
        {
            var result = new SynchronizationResult<T>();
            var currentList = current.ToList();
            var incomingList = (incoming ?? new List<T>()).ToList();
            var currentByIdentity = new Dictionary<T, T>(identityComparer);
            foreach (var item in currentList)
            {
                if (!currentByIdentity.ContainsKey(item)) currentByIdentity.Add(item, item);
            }
            var seen = new HashSet<T>(identityComparer);
            foreach (var item in incomingList)
            {
                if (!seen.Add(item)) continue;
                T existing;
                if (currentByIdentity.TryGetValue(item, out existing))
                {
                    if (!dataComparer.Equals(existing, item))
                    {
                        if (update != null) update(existing, item);
                        result.Updated.Add(existing);
                    }
                }
                else
                {
                    result.Added.Add(item);
                }
            }
            foreach (var item in currentList)
            {
                if (!seen.Contains(item)) result.Removed.Add(item);
            }
            return result;
        }
    }
}
