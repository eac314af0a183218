using System;
using System.Windows;

namespace Utils.Presentation
{
    /// <summary>A request to move the item in <see cref="ItemContainer"/> to the place of <see cref="ToContainer"/> (null: to the end).</summary>
    public class ReorderEventArgs : RoutedEventArgs
    {
        public static readonly RoutedEvent ReorderRequestedEvent = EventManager.RegisterRoutedEvent(
            "ReorderRequested", RoutingStrategy.Bubble, typeof(EventHandler<ReorderEventArgs>), typeof(ReorderEventArgs));

        public ReorderEventArgs(object source, DependencyObject itemContainer, DependencyObject toContainer)
            : base(ReorderRequestedEvent, source)
        {
            ItemContainer = itemContainer;
            ToContainer = toContainer;
        }

        public DependencyObject ItemContainer { get; private set; }

        public DependencyObject ToContainer { get; private set; }
    }
}
