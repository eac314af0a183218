/*
 * Returns a new config on each call, with the image cache path fixed to ImageCache.
 */
namespace Launcher
{
	internal class LauncherHardConfigProvider : ILauncherHardConfigProvider
	{
		public LauncherHardConfig GetHardConfig()
		{
			return new LauncherHardConfig { ImageCachePath = "ImageCache" };
		}
	}
}
