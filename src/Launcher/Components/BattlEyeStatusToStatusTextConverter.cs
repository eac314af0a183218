/*
 * Turns a BattlEyeStatusCode into its localized status text from the launcher's string resources,
 * so a binding can show the current state. Each handled code has its own resource string.
 * Conversion runs one way only, and ConvertBack throws.
 */
using System;
using System.Windows.Data;

namespace Launcher.Components
{
	class BattlEyeStatusToStatusTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is unboxed directly, so the bound source has to be a BattlEyeStatusCode.
			switch ((BattlEyeStatusCode)value)
			{
				case BattlEyeStatusCode.InstallingService:
					return Launcher.Strings.BEInstalling;

				case BattlEyeStatusCode.Installed:
					return Launcher.Strings.BEInstalled;

				case BattlEyeStatusCode.InstallFailed:
					return Launcher.Strings.BEInstallFailed;

				case BattlEyeStatusCode.Starting:
					return Launcher.Strings.BEStarting;

				case BattlEyeStatusCode.StartFailed:
					return Launcher.Strings.BEStartupFailed;

				case BattlEyeStatusCode.CommunicationFailed:
					return Launcher.Strings.BESCommFailed;

				case BattlEyeStatusCode.Updating:
					return Launcher.Strings.BEUpdating;

				case BattlEyeStatusCode.UpdateFailed:
					return Launcher.Strings.BESUpdateFailed;

				case BattlEyeStatusCode.LaunchingGame:
					return Launcher.Strings.BELaunching;

				case BattlEyeStatusCode.LaunchFailed:
					return Launcher.Strings.BELaunchFailed;

				// InitializationFailed is shown with the file-blocking note, which is a different
				// resource from the FileBlocked text used for FileLoadingBlocked below.
				case BattlEyeStatusCode.InitializationFailed:
					return Launcher.Strings.BEFileBlockingNote;

				case BattlEyeStatusCode.FileLoadingBlocked:
					return Launcher.Strings.BEFileBlocked;
			}
			// Any code without a case here yields null, so the bound text stays empty.
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
