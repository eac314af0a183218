/*
 * Picks one of five images for a NotReadyReason, so a binding can show a state icon for each case,
 * with None showing the ready image. Conversion runs one way only, and ConvertBack throws.
 */
using Launcher.Views;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Launcher.Components
{
	class NotReadyReasonToIconConverter : IValueConverter
	{
		public ImageSource CorruptedImage { get; set; }
		public ImageSource NotReadyImage { get; set; }
		public ImageSource BusyImage { get; set; }
		public ImageSource ListedImage { get; set; }
		public ImageSource ReadyImage { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is unboxed directly, so the binding has to supply a NotReadyReason.
			switch ((NotReadyReason)value)
			{
				case NotReadyReason.NotReady: return NotReadyImage;
				case NotReadyReason.Corrupted: return CorruptedImage;
				case NotReadyReason.BeingProcessed: return BusyImage;
				// NotInstalled is shown with the listed image, not the not-ready one.
				case NotReadyReason.NotInstalled: return ListedImage;
				case NotReadyReason.None: return ReadyImage;
			}
			// An unmatched reason returns an empty string, not null, so the caller gets a string
			// where it otherwise gets an ImageSource.
			return "";
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
