/*
 * Chooses the arrow image for one sort mode: given the current PingSorterMode and reversed flag,
 * it returns DownSymbol or UpSymbol only when the mode equals ExpectedSortMode.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Launcher.ViewModels.Servers {
    public class PingSortModeMarkConverter : IMultiValueConverter {
        public PingSorterMode ExpectedSortMode { get; set; }

        public ImageSource UpSymbol { get; set; }

        public ImageSource DownSymbol { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // With fewer than two values, or any still unset, no image is produced.
            if (values.Length < 2 || values.Any(v => v == DependencyProperty.UnsetValue)) {
                return DependencyProperty.UnsetValue;
            }

            // A value of the wrong type makes a cast throw; the exception is swallowed and the
            // method falls through to UnsetValue.
            try {
                var currentSortMode = (PingSorterMode)values[0];
                bool isReversed = (bool)values[1];

                if (ExpectedSortMode == currentSortMode) {
                    return isReversed ? DownSymbol : UpSymbol;
                }
            } catch (Exception) {
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
