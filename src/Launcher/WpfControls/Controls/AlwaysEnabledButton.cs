using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Launcher.Controls {
    public class AlwaysEnabledButton : Button {
        /// <summary>
        /// This button style will always be enabled, even if it
        /// ends up being bound to a command that would normally ask WPF to disable it.
        /// </summary>
        static AlwaysEnabledButton() {
            // The default is true, and the coercion below overrides every requested value. A
            // command whose CanExecute returns false, or an explicit IsEnabled false, therefore
            // never disables this button.
            IsEnabledProperty.OverrideMetadata(typeof(AlwaysEnabledButton),
                new FrameworkPropertyMetadata(true,
                                              IsEnabledPropertyChanged,
                                              CoerceIsEnabled));
        }

        static void IsEnabledPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args) {
        }

        /// <summary>
        /// The requested value is ignored.
        /// </summary>
        static object CoerceIsEnabled(DependencyObject source, object value) {
            return true;
        }
    }
}
