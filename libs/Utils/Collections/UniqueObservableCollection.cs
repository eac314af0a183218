using System.Collections.ObjectModel;

namespace Utils.Collections
{
    /// <summary>An observable collection that holds each item at most once: adding an item already present does nothing.</summary>
    public class UniqueObservableCollection<T> : ObservableCollection<T>
    {
        protected override void InsertItem(int index, T item)
        {
            if (Contains(item)) return;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            var existing = IndexOf(item);
            if (existing >= 0 && existing != index) return;
            base.SetItem(index, item);
        }
    }
}
