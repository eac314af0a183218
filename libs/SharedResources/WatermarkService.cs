/*
 * Lays a hint over any element through two attached properties. Changing either one rebuilds the
 * element's watermark adorner, at once when the element is loaded or in a Loaded handler
 * otherwise. Update removes earlier watermark adorners and adds a new one only while Show is true
 * and a watermark is set, so after each update the layer holds at most one per element. The
 * adorner is a presenter that ignores hit testing and is sized to the element, so clicks and
 * typing still reach the element below.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SharedResources
{
    /// <summary>
    /// Attached properties that lay a hint text (<c>Watermark</c>) over a control while <c>Show</c> is true,
    /// e.g. over an empty filter text box.
    /// </summary>
    public static class WatermarkService
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark", typeof(object), typeof(WatermarkService), new PropertyMetadata(null, OnChanged));

        public static readonly DependencyProperty ShowProperty = DependencyProperty.RegisterAttached(
            "Show", typeof(bool), typeof(WatermarkService), new PropertyMetadata(false, OnChanged));

        public static object GetWatermark(DependencyObject element)
        {
            return element.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject element, object value)
        {
            element.SetValue(WatermarkProperty, value);
        }

        public static bool GetShow(DependencyObject element)
        {
            return (bool)element.GetValue(ShowProperty);
        }

        public static void SetShow(DependencyObject element, bool value)
        {
            element.SetValue(ShowProperty, value);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as FrameworkElement;
            if (control == null)
                return;
            // Before Loaded the element may not yet sit under an adorner layer, so the update
            // waits until it is in the tree.
            if (control.IsLoaded)
                Update(control);
            else
                control.Loaded += (sender, args) => Update(control);
        }

        private static void Update(FrameworkElement control)
        {
            var layer = AdornerLayer.GetAdornerLayer(control);
            // Without an AdornerDecorator among the element's ancestors there is no layer, and the
            // hint is not shown.
            if (layer == null)
                return;

            var adorners = layer.GetAdorners(control);
            if (adorners != null)
            {
                // Only watermark adorners are removed; any other adorners of the element stay in
                // place.
                foreach (var adorner in adorners)
                {
                    if (adorner is WatermarkAdorner)
                        layer.Remove(adorner);
                }
            }

            var watermark = GetWatermark(control);
            if (GetShow(control) && watermark != null)
                layer.Add(new WatermarkAdorner(control, watermark));
        }

        private sealed class WatermarkAdorner : Adorner
        {
            private readonly ContentPresenter _presenter;

            public WatermarkAdorner(FrameworkElement adornedElement, object watermark)
                : base(adornedElement)
            {
                IsHitTestVisible = false;
                var control = adornedElement as Control;
                // The left margin follows the control's padding and border plus 2, e.g. padding 4
                // and border 1 place the hint 7 units in, close to where a text box starts its
                // text.
                _presenter = new ContentPresenter
                {
                    Content = watermark,
                    Opacity = 0.5,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = control != null
                        ? new Thickness(control.Padding.Left + control.BorderThickness.Left + 2, 0, 0, 0)
                        : new Thickness(2, 0, 0, 0)
                };
                AddVisualChild(_presenter);
            }

            /// <summary>
            /// The presenter is the single visual child, so GetVisualChild can ignore the index.
            /// </summary>
            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index)
            {
                return _presenter;
            }

            protected override Size MeasureOverride(Size constraint)
            {
                // The adorner takes the adorned element's rendered size, so the presenter is
                // measured and arranged over exactly that area.
                _presenter.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                _presenter.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
