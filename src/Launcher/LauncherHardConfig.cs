/*
 * Carries the image cache path; it stays null unless a caller sets it.
 */
namespace Launcher
{
	internal class LauncherHardConfig
	{
		public string ImageCachePath { get; set; }
	}
}
