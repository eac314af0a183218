/*
 * Turns mouse gestures on its own items into events and never changes Items itself. A left press
 * on an item records a start point, and moving past the system drag distance starts DoDragDrop
 * with the source list and container. OnDrop then raises ReorderRequested for a drop in the same
 * list, or SpecialMove on the source list for a drop from another list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Utils;
using Utils.Presentation;

namespace Launcher.Controls
{
    /// <summary>
    /// List box whose items are reordered by drag and drop (<see cref="ReorderRequested"/>). Dropping an item on
    /// another ReorderListBox or double-clicking it raises <see cref="SpecialMove"/> on the list the item came from.
    /// </summary>
    public class ReorderListBox : ListBox
    {
        /// <summary>
        /// A private format name, so OnDrop ignores data that no ReorderListBox put there.
        /// </summary>
        private const string DragFormat = "Launcher.Controls.ReorderListBox.Item";

        public static readonly RoutedEvent SpecialMoveEvent = EventManager.RegisterRoutedEvent(
            "SpecialMove", RoutingStrategy.Bubble, typeof(EventHandler<SpecialMoveEventArgs>), typeof(ReorderListBox));

        /// <summary>
        /// Non-null only while a press on an item may still become a drag.
        /// </summary>
        private Point? _dragStart;
        private ListBoxItem _dragContainer;

        public event EventHandler<SpecialMoveEventArgs> SpecialMove
        {
            add { AddHandler(SpecialMoveEvent, value); }
            remove { RemoveHandler(SpecialMoveEvent, value); }
        }

        public event EventHandler<ReorderEventArgs> ReorderRequested;

        public ReorderListBox()
        {
            AllowDrop = true;
        }

        /// <summary>Cancels a drag that has been started but not dropped (e.g. when a menu took the mouse).</summary>
        public void BreakReorder()
        {
            _dragStart = null;
            _dragContainer = null;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _dragContainer = FindContainer(e.OriginalSource as DependencyObject);
            _dragStart = _dragContainer == null ? (Point?)null : e.GetPosition(this);

            // The second press of a double-click cancels the pending drag and raises MoveAfter
            // with no target.
            if (_dragContainer != null && e.ClickCount == 2)
            {
                _dragStart = null;
                RaiseEvent(new SpecialMoveEventArgs(_dragContainer, SpecialMoveType.MoveAfter));
            }
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (_dragStart == null || _dragContainer == null || e.LeftButton != MouseButtonState.Pressed)
                return;

            // A drag starts once either axis reaches its minimum; e.g. with minimums of 4, a move
            // of (3,2) is ignored and a move of (5,0) starts the drag.
            var delta = e.GetPosition(this) - _dragStart.Value;
            if (Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            var container = _dragContainer;
            // Cleared before DoDragDrop, which blocks until the drop, so mouse moves during the
            // drag cannot start a second one.
            _dragStart = null;
            DragDrop.DoDragDrop(container, new DataObject(DragFormat, new DragPayload(this, container)), DragDropEffects.Move);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            var payload = e.Data.GetData(DragFormat) as DragPayload;
            if (payload == null)
                return;
            e.Handled = true;

            var target = FindContainer(e.OriginalSource as DependencyObject);
            if (payload.Source == this)
            {
                // Dropping an item onto itself raises nothing; target is null for a drop outside
                // any item.
                if (target != payload.Container)
                    ReorderRequested.Raise(this, new ReorderEventArgs(this, payload.Container, target));
            }
            else
            {
                // A move from another list goes to the source list: MoveBefore the item under the
                // cursor, otherwise MoveAfter.
                payload.Source.RaiseEvent(new SpecialMoveEventArgs(payload.Container,
                    target == null ? SpecialMoveType.MoveAfter : SpecialMoveType.MoveBefore, target));
            }
        }

        private ListBoxItem FindContainer(DependencyObject element)
        {
            while (element != null && !(element is ListBoxItem))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            var item = element as ListBoxItem;
            // The walk stops at the nearest ListBoxItem; an item owned by another ItemsControl,
            // such as a nested ListBox, gives null.
            return item != null && ItemsControlFromItemContainer(item) == this ? item : null;
        }

        private class DragPayload
        {
            public DragPayload(ReorderListBox source, ListBoxItem container)
            {
                Source = source;
                Container = container;
            }

            public ReorderListBox Source { get; private set; }

            public ListBoxItem Container { get; private set; }
        }
    }
}
