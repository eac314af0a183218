using System;
using System.Windows;
using System.Windows.Markup;

namespace Utils.Presentation
{
    /// <summary>
    /// Builds a XAML control's content (its InitializeComponent) only when the control is first loaded, so that controls
    /// on pages not yet shown cost nothing at start-up.
    /// </summary>
    public static class LazyControlInitialization
    {
        /// <param name="control">A control generated from XAML whose constructor does not call InitializeComponent.</param>
        /// <param name="initialized">Called once right after the content was built.</param>
        /// <param name="loaded">Called once, on the first Loaded, after <paramref name="initialized"/>.</param>
        public static void ForceInitialize(FrameworkElement control, Action initialized = null, RoutedEventHandler loaded = null)
        {
            if (control == null) throw new ArgumentNullException("control");
            RoutedEventHandler handler = null;
            handler = (sender, e) =>
            {
                control.Loaded -= handler;
                var connector = control as IComponentConnector;
                if (connector != null) connector.InitializeComponent();
                if (initialized != null) initialized();
                if (loaded != null) loaded(sender, e);
            };
            control.Loaded += handler;
        }
    }
}
