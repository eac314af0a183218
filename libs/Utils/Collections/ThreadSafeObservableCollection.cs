/*
 * Observable collection whose changes all run under one lock, through overrides of the base change
 * hooks. Enumeration and ToSyncArray copy the items under that same lock, so readers never walk a
 * list that is changing. The base class raises its change events inside these hooks, so handlers
 * run while the lock is held.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Utils.Collections
{
    /// <summary>An observable collection whose changes are made under a lock and whose enumeration works on a snapshot.</summary>
    public class ThreadSafeObservableCollection<T> : ObservableCollection<T>, IEnumerable<T>
    {
        /// <summary>
        /// Shared with derived types; NonUIObservableCollection hands it to WPF as the lock for
        /// binding reads.
        /// </summary>
        protected readonly object SyncRoot = new object();

        /// <summary>A copy of the items taken under the lock.</summary>
        public T[] ToSyncArray()
        {
            lock (SyncRoot)
            {
                // Count is read under the lock, so the array size matches the items copied.
                var result = new T[Count];
                CopyTo(result, 0);
                return result;
            }
        }

        /// <summary>
        /// Hides the base enumerator; callers using this type or IEnumerable&lt;T&gt; get the
        /// snapshot.
        /// </summary>
        public new IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)ToSyncArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override void InsertItem(int index, T item)
        {
            lock (SyncRoot) base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            lock (SyncRoot) base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            lock (SyncRoot) base.SetItem(index, item);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (SyncRoot) base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            lock (SyncRoot) base.ClearItems();
        }
    }
}
