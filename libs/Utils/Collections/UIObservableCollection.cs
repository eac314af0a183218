/*
 * Observable collection that adds many items at once: it fills the inner list directly, bypassing
 * per-item notifications, and then sends one Count change, one indexer change and one Reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Utils.Collections
{
    /// <summary>An observable collection for the UI thread that adds many items with a single reset notification.</summary>
    public class UIObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) return;
            var list = items.ToList();
            // Null or empty input returns before any notification.
            if (list.Count == 0) return;
            // Throws if called from a CollectionChanged handler while more than one handler is
            // attached.
            CheckReentrancy();
            foreach (var item in list)
            {
                // Items.Add skips InsertItem, so overrides of it do not run here.
                Items.Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
