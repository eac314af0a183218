/*
 * WPF value converters for the launcher UI. One maps a ModStatus to one of the images set on its
 * properties, and two read a game-time string to pick a day or night icon or build a tooltip.
 * PingToString formats an integer ping. The game-time and ping converters catch every exception
 * and return DependencyProperty.UnsetValue, so the binding falls back instead of throwing.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Launcher.Components.Converters;

namespace Launcher.Components
{
    /// <summary>
    /// Each image is assigned from XAML. A status with no matching case yields null, so no image is
    /// shown.
    /// </summary>
    public class ModStatusToImageConverter : IValueConverter
    {
        public ImageSource OkImage { get; set; }

        public ImageSource CorruptedImage { get; set; }

        public ImageSource UpdateAvailableImage { get; set; }

        public ImageSource InstallationQueuedImage { get; set; }

        public ImageSource InstallationQueuedListedImage { get; set; }

        public ImageSource BusyImage { get; set; }

        public ImageSource ListedImage { get; set; }

        public ImageSource NotReadyImage { get; set; }

        public ImageSource DependenciesMissingImage { get; set; }

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Unboxing throws for a null or non-ModStatus value, and there is no catch here.
            var modStatus = (ModStatus) value;

            switch (modStatus)
            {
                case ModStatus.Ok:
                    return OkImage;
                case ModStatus.Corrupted:
                    return CorruptedImage;
                case ModStatus.UpdateAvailable:
                    return UpdateAvailableImage;
                case ModStatus.InstallationQueued:
                    return InstallationQueuedImage;
                case ModStatus.Busy:
                    return BusyImage;
                case ModStatus.InstallationQueuedListed:
                    return InstallationQueuedListedImage;
                case ModStatus.Listed:
                    return ListedImage;
                case ModStatus.NotReady:
                    return NotReadyImage;
                case ModStatus.DependenciesMissing:
                    return DependenciesMissingImage;
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// Adds nothing to its base class; it only gives tooltip bindings their own type name.
    /// </summary>
    public class ModStatusToToolTipConverter : ModStatusToDisplayStringConverter
    {
    }

    namespace Converters
    {
        /// <summary>
        /// Expects hours at positions 0-1, minutes at 3-4, the day multiplier from position 6 up to
        /// the first 'N', and the night multiplier after it. For example, "12:00 2N4" gives hour
        /// 12, day "2" and night "4".
        /// </summary>
        public class GameTimeToImgSourceConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
            {
                try
                {
                    var gameTime = (string) value;

                    // An empty string returns an empty source. A null value fails at Substring and
                    // falls to the catch.
                    if (gameTime != "")
                    {
                        int realTimeHour = int.Parse(gameTime.Substring(0, 2));
                        int realTimeMinute = int.Parse(gameTime.Substring(3, 2));
                        string timeMultiplayerNight = gameTime.Substring(gameTime.IndexOf('N') + 1);
                        // If there is no 'N', IndexOf returns -1, the length becomes -7 and
                        // Substring throws, so the result is UnsetValue.
                        string timeMultiplayerDay = gameTime.Substring(6, gameTime.IndexOf('N') - 6);
                        var timeMultiplayer = 0.0f;

                        // Hours 19 through 23 and 0 through 5 count as night, and 6 through 18
                        // count as day.
                        if (realTimeHour >= 19 || realTimeHour <= 5)
                        {
                            if (timeMultiplayerNight != "")
                                timeMultiplayer = float.Parse(gameTime.Substring(gameTime.IndexOf('N') + 1));
                            else timeMultiplayer = 0;
                            // Only a multiplier strictly above 1 counts as fast. A missing or "1"
                            // multiplier gives the slow icon.
                            if (timeMultiplayer > 1) return "/Themes/DefaultStyle/Images/night_fast.png";
                            return "/Themes/DefaultStyle/Images/night_slow.png";
                        }
                        else
                        {
                            if (timeMultiplayerDay != "")
                                timeMultiplayer = float.Parse(gameTime.Substring(6, gameTime.IndexOf('N') - 6));
                            else timeMultiplayer = 0;
                            if (timeMultiplayer > 1) return "/Themes/DefaultStyle/Images/day_fast.png";
                            return "/Themes/DefaultStyle/Images/day_slow.png";
                        }
                    }
                    else return "";
                }
                catch (System.Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            public object ConvertBack(object value, System.Type targetType,
                object parameter, System.Globalization.CultureInfo culture)
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Parses the same layout as the image converter. For example, "09:05 2N4" at hour 9 uses
        /// day multiplier 2 and returns "9:05 - 2x".
        /// </summary>
        public class GameTimeToTooltipConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
            {
                try
                {
                    var gameTime = (string) value;

                    if (gameTime != "")
                    {
                        // The hour is parsed to an int, so a leading zero is lost in the output
                        // ("09" shows as "9"). The minutes stay as text.
                        var realTimeHour = int.Parse(gameTime.Substring(0, 2));
                        var realTimeMinute = gameTime.Substring(3, 2);
                        var timeMultiplayerNight = gameTime.Substring(gameTime.IndexOf('N') + 1);
                        var timeMultiplayerDay = gameTime.Substring(6, gameTime.IndexOf('N') - 6);
                        var timeMultiplayer = 0.0f;

                        if (realTimeHour >= 19 || realTimeHour <= 5)
                        {
                            if (timeMultiplayerNight != "")
                                timeMultiplayer = float.Parse(gameTime.Substring(gameTime.IndexOf('N') + 1));
                            else timeMultiplayer = 0;
                        }
                        else
                        {
                            if (timeMultiplayerDay != "")
                                timeMultiplayer = float.Parse(gameTime.Substring(6, gameTime.IndexOf('N') - 6));
                            else timeMultiplayer = 0;
                        }

                        // float.Parse and the float-to-string concatenation both use the current
                        // culture.
                        if (timeMultiplayer > 1)
                            return realTimeHour + ":" + realTimeMinute + " - " +
                                   timeMultiplayer + "x";
                        else return realTimeHour + ":" + realTimeMinute;
                    }
                    else return "";
                }
                catch (System.Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            public object ConvertBack(object value, System.Type targetType,
                object parameter, System.Globalization.CultureInfo culture)
            {
                throw new System.NotSupportedException();
            }
        }

        public class PingToString : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
            {
                try
                {
                    // Any non-int value, including null, throws here and yields UnsetValue.
                    var ping = (int) value;
                    return ping.ToString();
                }
                catch (System.Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            public object ConvertBack(object value, System.Type targetType,
                object parameter, System.Globalization.CultureInfo culture)
            {
                try
                {
                    return int.Parse((string) value);
                }
                catch (System.Exception)
                {
                    // Text that does not parse as an int returns null instead of throwing.
                    return null;
                }
            }
        }
    }
}
