/*
 * Binding converter that makes an element visible only when the bound EditMode equals the mode
 * passed as the converter parameter, and collapses it otherwise. It converts one way only.
 */
using Launcher.Presets;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Launcher.Presets
{
    [ValueConversion(typeof(EditMode), typeof(Visibility))]
    internal class EditModeToVisibilityConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is null or is not an EditMode.
            EditMode mode = (EditMode)value;

            // The parameter must be a boxed EditMode, for example one supplied through x:Static; a
            // plain string would fail the cast. With no parameter, the result is Collapsed.
            if (parameter != null && mode == (EditMode)parameter)
                return Visibility.Visible;
            
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion 
    }
}
