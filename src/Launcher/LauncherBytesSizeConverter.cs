/*
 * WPF value converter that turns an integer byte count into a float by dividing by the integer
 * value of Mode, which defaults to MB. It converts one way only, and ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Launcher
{
    public class LauncherBytesSizeConverter : IValueConverter
    {
        public LauncherBytesSizeConverter()
        {
            Mode = LauncherBytesSizeConvereterMode.MB;
        }

        public LauncherBytesSizeConvereterMode Mode { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Int32, UInt32, UInt64 and Int64 are handled. A value of any other type, null
            // included, returns -1 boxed as an int rather than a float.
            if (value is Int32)
                return (float)((Int32)value) / (Int32)Mode;

            if (value is UInt32)
                return (float)((UInt32)value) / (Int32)Mode;

            if (value is UInt64)
                return (float)((UInt64)value) / (Int32)Mode;

            if (value is Int64)
                return (float)((Int64)value) / (Int32)Mode;

            return -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
