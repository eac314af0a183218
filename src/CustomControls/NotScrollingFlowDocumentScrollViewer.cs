/*
 * FlowDocumentScrollViewer that never scrolls itself: both scroll bars are disabled, mouse wheel
 * input passes on to its parents, and the document's page width follows the viewer's width. Size
 * changes restart a half-second timer, so the width update runs once after resizing settles rather
 * than on every change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace CustomControls
{
    public class NotScrollingFlowDocumentScrollViewer : FlowDocumentScrollViewer
    {
        private const int ViewerContentWidthDifference = 20;
        private const int MinWidthUpdateTreshold = 100;

        private readonly DispatcherTimer _timer = new DispatcherTimer(DispatcherPriority.ContextIdle);

        static NotScrollingFlowDocumentScrollViewer()
        {
            DocumentProperty.OverrideMetadata(typeof(NotScrollingFlowDocumentScrollViewer), new FrameworkPropertyMetadata(OnDocumentChanged));
        }

        public NotScrollingFlowDocumentScrollViewer()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

            SizeChanged += OnSizeChanged;

            _timer.Interval = TimeSpan.FromSeconds(0.5);
            _timer.Tick += TimerOnTick;
        }

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // The update is queued at ApplicationIdle and the timer stopped, so each burst of size
            // changes produces a single update.
            Dispatcher.InvokeAsync(() =>
            {
                if (Document != null)
                {
                    UpdatePageWidth(Document, this);
                }

            }, DispatcherPriority.ApplicationIdle);
            _timer.Stop();
        }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void UpdatePageWidth(FlowDocument doc, NotScrollingFlowDocumentScrollViewer viewer)
        {
            // Widths of 100 or less are ignored. Otherwise the minimum and maximum page width both
            // equal the viewer width capped at 800, so 650 gives 650 and 1200 gives 800.
            if (viewer.ActualWidth <= MinWidthUpdateTreshold)
            {
                return;
            }

            doc.MinPageWidth = Math.Min(Math.Max(0, viewer.ActualWidth), 800);
            doc.MaxPageWidth = Math.Min(800, viewer.ActualWidth);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            _timer.Stop();
            _timer.Start();
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // Skipping the base handler and leaving Handled false lets the wheel event keep
            // routing to ancestors, so an outer scroll viewer scrolls instead.
            e.Handled = false;
        }
    }
}
