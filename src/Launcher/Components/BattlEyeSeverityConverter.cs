/*
 * Maps a BattlEyeSeverity value to one of the three images assigned to the converter, so a WPF
 * binding can show an icon for each severity. The conversion only runs one way, and ConvertBack
 * throws.
 */
using Launcher.ViewModels;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Launcher.Components
{
	class BattlEyeSeverityConverter : IValueConverter
	{
		public ImageSource InfoImage { get; set; }
		public ImageSource WarningImage { get; set; }
		public ImageSource ErrorImage { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is unboxed directly, so the binding has to supply a BattlEyeSeverity.
			switch ((BattlEyeSeverity) value)
			{
				case BattlEyeSeverity.Info: return InfoImage;
				case BattlEyeSeverity.Warning: return WarningImage;
				case BattlEyeSeverity.Error: return ErrorImage;
			}
			// A severity without a case above yields null, and the bound image then shows nothing.
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
