/*
 * An ItemsControl that adds only a LastItemFills flag, false by default, for its style or template
 * to use when laying out items.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls {
    public class SimpleToolbar : ItemsControl {

        public static readonly DependencyProperty LastItemFillsProperty = DependencyProperty.Register("LastItemFills", typeof(bool), typeof(SimpleToolbar), new PropertyMetadata(default(bool)));
        public bool LastItemFills {
            get { return (bool)GetValue(LastItemFillsProperty); }
            set { SetValue(LastItemFillsProperty, value); }
        }
    }
}
