/*
 * Extension helpers for bulk changes to collections, in-place sorting of observable collections
 * and iteration that goes on past failures. The methods that swallow errors report them through
 * one shared log4net logger. Most helpers copy their input into a list first, so the input may be
 * a query over the collection being changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using log4net;

namespace Utils
{
    public static class CollectionExtensions
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CollectionExtensions));

        /// <summary>Number of items the (filtered) collection view shows.</summary>
        public static int Count(this System.ComponentModel.ICollectionView view)
        {
            // Walks the view's enumeration on every call, so items hidden by the view's filter are
            // not counted and the cost grows with the number of items.
            return view.Cast<object>().Count();
        }

        /// <summary>
        /// Null items adds nothing; the items are copied first, so a query over this same
        /// collection is read in full before the first Add.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items.ToList())
            {
                collection.Add(item);
            }
        }

        /// <summary>Replaces the whole content of the collection with the given items.</summary>
        public static void SetRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // Copied before Clear, so a query over the collection itself still sees the old
            // contents; null just empties the collection.
            var list = items == null ? new List<T>() : items.ToList();
            collection.Clear();
            foreach (var item in list)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Returns how many items matched; the matches are listed before removal because removing
        /// while enumerating the collection would throw.
        /// </summary>
        public static int RemoveWhere<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            var toRemove = collection.Where(predicate).ToList();
            foreach (var item in toRemove)
            {
                collection.Remove(item);
            }
            return toRemove.Count;
        }

        /// <summary>Removes each of the given items from the collection.</summary>
        public static void RemoveAll<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // The items must not be null; an item not in the collection is skipped by Remove.
            foreach (var item in items.ToList())
            {
                collection.Remove(item);
            }
        }

        /// <summary>
        /// Runs eagerly over the live source; the first exception from the action stops the loop
        /// and reaches the caller.
        /// </summary>
        public static void Apply<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>Runs the action for every item; a failing item is logged and the rest still run.</summary>
        public static void TryForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) return;
            // Works on a copy, so the action may add to or remove from the source.
            foreach (var item in source.ToList())
            {
                try
                {
                    action(item);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
        }

        /// <summary>Sorts the observable collection in place by the given key.</summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector)
        {
            // Moves items one at a time instead of clearing, so bound views get Move events.
            // Example: [c, a, b] sorts to [a, b, c]; at i = 0, a is found at index 1 and moved to
            // 0, giving [a, c, b]; at i = 1, b is moved from 2 to 1; at i = 2, c is already in
            // place.
            var sorted = collection.OrderBy(keySelector).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                var oldIndex = i;
                while (!EqualityComparer<T>.Default.Equals(collection[oldIndex], sorted[i])) oldIndex++;
                if (oldIndex != i)
                {
                    collection.Move(oldIndex, i);
                }
            }
        }

        /// <summary>
        /// A key that is already present fails the same way as IDictionary.Add.
        /// </summary>
        public static void Add<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, KeyValuePair<TKey, TValue> pair)
        {
            dictionary.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Selected values that are equal by the default comparer collapse into one entry.
        /// </summary>
        public static HashSet<TKey> ToHashSet<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector)
        {
            return new HashSet<TKey>(source.Select(selector));
        }

        /// <summary>Like ToDictionary, but a repeated key keeps its first value instead of throwing.</summary>
        public static Dictionary<TKey, TValue> ToDictionarySafe<T, TKey, TValue>(this IEnumerable<T> source,
            Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var item in source)
            {
                var key = keySelector(item);
                // Null keys are skipped, since Dictionary cannot hold them. Example: keys x, y, x
                // give two entries, and x keeps the value of its first item.
                if (key == null || result.ContainsKey(key)) continue;
                result.Add(key, valueSelector(item));
            }
            return result;
        }
    }
}
