/*
 * Two-way WPF converter that binds one bit of an integer to a boolean, with the bit position taken
 * from the converter parameter (default 0). Convert remembers the last integer it read, and
 * ConvertBack edits that remembered integer, so ConvertBack needs a prior Convert on the same
 * instance.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Launcher.Components
{
    internal class BooleanToBitArrayConverter : IValueConverter
    {
        /// <summary>
        /// Last integer read by Convert; ConvertBack sets or clears one bit in it, so all bindings
        /// sharing this instance share this value.
        /// </summary>
        private int _value;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert parses the bound value as a string. For example, value "5" with parameter
            // "2" gives (5 >> 2) & 1 = 1, so the result is true.
            var position = parameter == null || parameter == DependencyProperty.UnsetValue ? 0 : int.Parse((string)parameter);

            var intValue = int.Parse((string)value);

            _value = intValue;

            return ((intValue >> position) & 1) == 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var setBit = (bool)value;
            var position = parameter == null || parameter == DependencyProperty.UnsetValue ? 0 : int.Parse((string)parameter);

            if (setBit)
            {
                _value |= 1 << position;
            }
            else
            {
                // Clearing bit 2 of the remembered 5 gives 5 & ~4 = 1. The result is returned as
                // an int, not a string.
                _value &= ~(1 << position);
            }

            return _value;
        }
    }
}
