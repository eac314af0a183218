/*
 * Carries the item, the kind of move and an optional tag for ReorderListBox's SpecialMoveEvent.
 * The base constructor call ties each instance to that routed event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls
{
    public class SpecialMoveEventArgs : RoutedEventArgs
    {
        public SpecialMoveType Type { get; private set; }
        public object Item          { get; private set; }
        public object Tag           { get; private set; }

        public SpecialMoveEventArgs(object item, SpecialMoveType type) : base(ReorderListBox.SpecialMoveEvent)
        {
            Type = type;
            Item = item;
        }
        public SpecialMoveEventArgs(object item, SpecialMoveType type, object tag) : this(item, type)
        {
            Tag = tag;
        }
    }
}
