/*
 * One-way WPF binding converter that maps a ModStatus value to its localized label from Strings;
 * any other input, including null, gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Launcher.Components
{
    /// <summary>
    /// Shows a mod's status as its label text.
    /// </summary>
    public class ModStatusToDisplayStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ModStatus))
                return null;

            switch ((ModStatus)value)
            {
                case ModStatus.Ok:
                    return Strings.ModStatus_Label_OK;
                case ModStatus.Busy:
                    return Strings.ModStatus_Label_Working;
                case ModStatus.Corrupted:
                    return Strings.ModStatus_Label_Corrupted;
                // UpdateAvailable is shown with the "update queued" label, not with a separate
                // "available" text.
                case ModStatus.UpdateAvailable:
                    return Strings.ModStatus_Label_UpdateQueued;
                // Both queued-installation states share one label, so the listed variant looks the
                // same as the plain one.
                case ModStatus.InstallationQueued:
                case ModStatus.InstallationQueuedListed:
                    return Strings.ModStatus_Label_InstallQueued;
                case ModStatus.Listed:
                    return Strings.ModStatus_Label_Listed;
                case ModStatus.NotReady:
                    return Strings.ModStatus_Label_NotReady;
                case ModStatus.DependenciesMissing:
                    return Strings.ModStatus_Label_DependenciesMissing;
                // Statuses without a case here get no label.
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels are not parsed back into statuses, so a two-way binding would throw when it
            // writes back.
            throw new NotSupportedException();
        }
    }
}
