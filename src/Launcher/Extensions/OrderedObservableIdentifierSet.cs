/*
 * Keeps addon identifiers in a list that rejects nulls and duplicates and guards it with a single
 * lock. After each change it raises CollectionChanged and a "Count" PropertyChanged. The events
 * fire outside the lock, on the calling thread, so handlers can read the set again without
 * deadlock. Most changes are reported as Reset; only Move reports the old and new index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    /// <summary>
    /// Ordered list of addon identifiers without duplicates (the load order of the loaded mods).
    /// </summary>
    internal class OrderedObservableIdentifierSet : IOrderedObservableIdentifierSet
    {
        /// <summary>
        /// Duplicates are detected with List.Contains, i.e. by each identifier's Equals, so the
        /// equality of the IAddonIdentifier implementations decides what counts as the same entry.
        /// </summary>
        private readonly List<IAddonIdentifier> _items = new List<IAddonIdentifier>();
        private readonly object _lock = new object();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { lock (_lock) return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(IAddonIdentifier identifier)
        {
            // IndexOf rejects null, but Contains and Remove accept it and return false, because
            // nulls are never stored.
            if (identifier == null) throw new ArgumentNullException("identifier");
            lock (_lock) return _items.IndexOf(identifier);
        }

        public void Add(IAddonIdentifier item)
        {
            // Add goes through AddRange, so a null or duplicate item is ignored without error.
            AddRange(new[] { item });
        }

        public void AddRange(IEnumerable<IAddonIdentifier> identifiers)
        {
            if (identifiers == null) throw new ArgumentNullException("identifiers");
            lock (_lock)
            {
                // Duplicates within the input are dropped as well, keeping the first; e.g. adding
                // [A, B, A] to [B] gives [B, A]. Reset fires even when every input was skipped.
                foreach (var identifier in identifiers)
                    if (identifier != null && !_items.Contains(identifier))
                        _items.Add(identifier);
            }
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void SetRange(IEnumerable<IAddonIdentifier> identifiers)
        {
            if (identifiers == null) throw new ArgumentNullException("identifiers");
            lock (_lock)
            {
                _items.Clear();
                foreach (var identifier in identifiers)
                    if (identifier != null && !_items.Contains(identifier))
                        _items.Add(identifier);
            }
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Move(int oldIndex, int newIndex)
        {
            IAddonIdentifier item;
            lock (_lock)
            {
                // Indices are not checked, so an out-of-range index throws from List before any
                // event fires. newIndex refers to the list after removal; e.g. Move(0,2) on
                // [A,B,C] gives [B,C,A].
                item = _items[oldIndex];
                _items.RemoveAt(oldIndex);
                _items.Insert(newIndex, item);
            }
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex));
        }

        public void Clear()
        {
            lock (_lock) _items.Clear();
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(IAddonIdentifier item)
        {
            lock (_lock) return _items.Contains(item);
        }

        public void CopyTo(IAddonIdentifier[] array, int arrayIndex)
        {
            lock (_lock) _items.CopyTo(array, arrayIndex);
        }

        public bool Remove(IAddonIdentifier item)
        {
            bool removed;
            lock (_lock) removed = _items.Remove(item);
            if (removed)
                OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            return removed;
        }

        public IEnumerator<IAddonIdentifier> GetEnumerator()
        {
            // Returns an enumerator over a copy taken under the lock, so callers can enumerate
            // while other threads change the set.
            lock (_lock) return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnChanged(NotifyCollectionChangedEventArgs e)
        {
            // Handlers are copied to locals first, so a handler removed concurrently cannot cause
            // a call through null.
            var handler = CollectionChanged;
            if (handler != null) handler(this, e);
            var propertyHandler = PropertyChanged;
            if (propertyHandler != null) propertyHandler(this, new PropertyChangedEventArgs("Count"));
        }
    }
}
