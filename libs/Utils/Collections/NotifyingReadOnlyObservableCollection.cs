/*
 * ReadOnlyObservableCollection keeps its CollectionChanged and PropertyChanged events protected;
 * this type makes both public by forwarding subscriptions to the base events.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Utils.Collections
{
    /// <summary>A read-only view of an observable collection whose change events are public.</summary>
    public class NotifyingReadOnlyObservableCollection<T> : ReadOnlyObservableCollection<T>
    {
        /// <summary>
        /// Wraps the given list rather than copying it, so the list's later changes show through
        /// and raise these events.
        /// </summary>
        public NotifyingReadOnlyObservableCollection(ObservableCollection<T> list)
            : base(list)
        {
        }

        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }

        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }
    }
}
