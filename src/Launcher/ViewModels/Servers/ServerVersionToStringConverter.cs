using System;
using System.Globalization;
using System.Windows.Data;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Shows a server version as Steam reports it (major * 100 + minor, e.g. 124) as "1.24".
    /// </summary>
    public class ServerVersionToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var version = (int)value;
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1:00}", version / 100, version % 100);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
