/*
 * WPF converter that formats a byte count as text in the fixed unit named by Mode, which defaults
 * to MB. The count is divided by Mode's integer value and shown with one decimal place. Null input
 * returns NullValue, and ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Launcher
{
    public class LauncherBytesSizeToStringConverter : IValueConverter
    {
        public string NullValue { get; set; }

        public LauncherBytesSizeToStringConverter()
        {
            Mode = LauncherBytesSizeConvereterMode.MB;
        }

        public LauncherBytesSizeConvereterMode Mode { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return NullValue;

            float size = 0;
            // Non-null values of any type other than these four leave size at 0, so the output is
            // 0.0 followed by the unit.
            if (value is Int32)
                size = (float)((Int32)value) / (Int32)Mode;
            else if (value is UInt32)
                size = (float)((UInt32)value) / (Int32)Mode;
            else if (value is UInt64)
                size = (float)((UInt64)value) / (Int32)Mode;
            else if (value is Int64)
                size = (float)((Int64)value) / (Int32)Mode;

            // F1 uses the current thread's culture rather than the culture argument, and {1}
            // prints the name of the Mode enum member.
            return String.Format("{0:F1} {1}", size, Mode);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
