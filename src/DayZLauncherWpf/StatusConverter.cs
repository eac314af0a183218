/*
 * A multi-binding converter that turns launcher state into one status line. Offline mode yields
 * OfflineModeText, a finished update yields UpdatedText, and an update in progress fills
 * UpdatingText with byte counts shown in MiB.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Launcher
{
    class StatusConverter : IMultiValueConverter
    {
        public string OfflineModeText { get; set; }
        public string UpdatedText { get; set; }
        public string UpdatingText { get; set; }

        /// <summary>
        /// The values must be, in order: online flag, total bytes, done bytes, text and done flag.
        /// A wrong type or too few values returns "(?)". A total of zero gives a float NaN or
        /// infinity rather than an exception. For example, done=52428800 and total=104857600 format
        /// as 50, 100 and 50 percent.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var isOnlineMode = (bool)values[0];
                if (!isOnlineMode) return OfflineModeText;

                var total = (ulong)values[1];
                var done = (ulong)values[2];
                var text = (string)values[3];
                var isDone = (bool)values[4];

                return !isDone
                    ? string.Format(UpdatingText, text, done / (1024f * 1024f), total / (1024f * 1024f), (float)done / total * 100f)
                    : UpdatedText;
            }
            catch (Exception)
            {
                return "(?)";
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
