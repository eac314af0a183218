/*
 * Set that keeps insertion order: a dictionary maps each item to its node in a linked list.
 * Lookup, add and remove therefore take constant time, while enumeration follows the list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Utils.Collections
{
    /// <summary>A set that keeps its items in the order they were first added.</summary>
    public class OrderedSet<T> : ICollection<T>
    {
        /// <summary>
        /// Holds the same items as _items; every change must update both.
        /// </summary>
        private readonly Dictionary<T, LinkedListNode<T>> _index = new Dictionary<T, LinkedListNode<T>>();
        private readonly LinkedList<T> _items = new LinkedList<T>();

        public int Count
        {
            get { return _index.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>Adds the item at the end; false if it is already there.</summary>
        public bool Add(T item)
        {
            if (_index.ContainsKey(item)) return false;
            // An item removed and then added again goes to the end.
            _index[item] = _items.AddLast(item);
            return true;
        }

        /// <summary>
        /// The ICollection form drops the bool, so duplicates are ignored without any sign.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public void Clear()
        {
            _items.Clear();
            _index.Clear();
        }

        public bool Contains(T item)
        {
            return _index.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies in insertion order.
            _items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            LinkedListNode<T> node;
            if (!_index.TryGetValue(item, out node)) return false;
            // Both structures are updated, so the two stay in step.
            _index.Remove(item);
            _items.Remove(node);
            return true;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
