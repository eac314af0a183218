/*
 * Thread-safe set backed by a ConcurrentDictionary whose keys are the members and whose byte
 * values carry no meaning. The ICollection members forward to the Try methods, so duplicates and
 * missing items are ignored instead of throwing.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Utils.Collections.Concurrent
{
    /// <summary>A thread-safe set.</summary>
    public class ConcurrentSet<T> : ICollection<T>
    {
        /// <summary>
        /// Every value is 0; only the keys matter.
        /// </summary>
        private readonly ConcurrentDictionary<T, byte> _items;

        public ConcurrentSet()
        {
            _items = new ConcurrentDictionary<T, byte>();
        }

        public ConcurrentSet(IEqualityComparer<T> comparer)
        {
            _items = new ConcurrentDictionary<T, byte>(comparer);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// False when the item is already present.
        /// </summary>
        public bool TryAdd(T item)
        {
            return _items.TryAdd(item, 0);
        }

        public bool TryRemove(T item)
        {
            byte ignored;
            return _items.TryRemove(item, out ignored);
        }

        /// <summary>
        /// A duplicate is dropped without an error.
        /// </summary>
        public void Add(T item)
        {
            TryAdd(item);
        }

        public bool Remove(T item)
        {
            return TryRemove(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(T item)
        {
            return _items.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Keys is a copy taken when it is read, so a set changed by other threads does not
            // break the copy.
            _items.Keys.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates that copy, so items added or removed later are not seen.
            return _items.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
