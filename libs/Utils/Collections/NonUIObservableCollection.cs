using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace Utils.Collections
{
    public enum NonUIObservableCollectionMode
    {
        /// <summary>Changed on one thread only.</summary>
        Normal,

        /// <summary>May be changed from any thread; WPF views read it under the same lock.</summary>
        Threadsafe
    }

    /// <summary>
    /// An observable collection that view models fill from worker threads. Notifications can be held back while a batch
    /// of changes is made (<see cref="SuppressNotifications"/>) and are then sent as one reset.
    /// </summary>
    public class NonUIObservableCollection<T> : ThreadSafeObservableCollection<T>, IEnumerable<T>
    {
        private readonly NonUIObservableCollectionMode _mode;
        private bool _suppressed;

        public NonUIObservableCollection()
            : this(NonUIObservableCollectionMode.Normal)
        {
        }

        public NonUIObservableCollection(NonUIObservableCollectionMode mode)
        {
            _mode = mode;
            if (mode == NonUIObservableCollectionMode.Threadsafe)
            {
                BindingOperations.EnableCollectionSynchronization(this, SyncRoot);
            }
        }

        public void SuppressNotifications()
        {
            _suppressed = true;
        }

        public void ResumeNotifications()
        {
            _suppressed = false;
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public new IEnumerator<T> GetEnumerator()
        {
            if (_mode != NonUIObservableCollectionMode.Threadsafe)
            {
                return Items.GetEnumerator();
            }
            lock (SyncRoot)
            {
                return new List<T>(Items).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressed) base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_suppressed) base.OnPropertyChanged(e);
        }
    }
}
