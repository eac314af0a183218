/*
 * Event data naming the changed item and the name of the property that changed, both fixed at
 * construction.
 */
using System;

namespace Launcher.Extensions
{
    public class ItemPropertyChangedEventArgs<T> : EventArgs
    {
        public T Item { get; private set; }
        public string PropertyName { get; private set; }

        public ItemPropertyChangedEventArgs(T item, string propertyName)
        {
            Item = item;
            PropertyName = propertyName;
        }
    }
}
