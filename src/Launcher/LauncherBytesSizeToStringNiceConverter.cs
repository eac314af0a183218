/*
 * WPF converter that picks the largest unit, from bytes up to gigabytes, that keeps the number at
 * one or more. It formats the number with one decimal place, a space as the group separator, and
 * the decimal sign of the UI culture.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Threading;

namespace Launcher
{
    public class LauncherBytesSizeToStringNiceConverter : IValueConverter
    {
        public string NullValue { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // sizes from int64 to double, because float works badly with big numbers
            double size;
            // Unsupported types, null included, count as 0 and are shown as 0.0 in the byte unit;
            // NullValue is not used on this path.
            if (value is Int32)
                size = (Int32)value;
            else if (value is UInt32)
                size = (UInt32)value;
            else if (value is UInt64)
                size = (UInt64)value;
            else if (value is Int64)
                size = (Int64)value;
            else if (value is double)
                size = (double)value;
            else if (value is float)
                size = (float)value;
            else
                size = 0;

            var sizes = new[] { Strings.Unit_Bytes, Strings.Unit_KiloBytes, Strings.Unit_MegaBytes, Strings.Unit_GigaBytes};
            int i = 0;
            // Divides by 1024 until the size drops below 1024 or the last unit is reached, so
            // gigabytes absorb anything larger. For example, 1536 becomes 1.5 kilobytes, while
            // 5,368,709,120,000 bytes stops at 5000 gigabytes and prints as 5 000.0.
            for (; size >= 1024.0 && (i + 1) < sizes.Length; i++, size /= 1024.0)
                ;

            // format numbers with decimal separator of current culture
            string decimalSeparator = Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
            // A new NumberFormatInfo is culture-independent apart from the two separators set
            // here, and the culture argument is not consulted.
            var numberFormatInfo = new NumberFormatInfo { NumberGroupSeparator = " ", NumberDecimalSeparator = decimalSeparator };
            string filteredNumber = string.Format(numberFormatInfo, "{0:#,0.0}", size);

            return string.Format(numberFormatInfo, "{0} {1}", filteredNumber, sizes[i]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
