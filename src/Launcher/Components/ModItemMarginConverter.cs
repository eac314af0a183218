/*
 * Works out the margin of a mod list item from two bound flags: whether the action buttons are
 * always visible, and whether the item is selected.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Launcher.Components
{
    public class ModItemMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A missing value or a value that is not a bool counts as false.
                bool modActionButtonsAlwaysVisible = values[0] as bool? ?? false;
                bool currentItemIsSelected = values[1] as bool? ?? false;

                // This is true only for (false, true): buttons hidden by default and the item
                // selected, which gives a 40-unit top gap. (true, true), (true, false) and (false,
                // false) all get the plain margin.
                if (modActionButtonsAlwaysVisible != currentItemIsSelected && !modActionButtonsAlwaysVisible)
                {
                    return new Thickness(0,40.0d,0,1);
                }

                return new Thickness(0,0,0,1);
            }
            catch (Exception)
            {
                return new Thickness(0,0,0,1);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
