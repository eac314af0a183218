/*
 * Three settable folder paths; each stays null until a caller assigns it.
 */
namespace Launcher.Extensions
{
	public class SteamExtensionStorageSettings
	{
		public string GameRootFolder { get; set; }

		public string ModFolder { get; set; }

		public string ImageCacheFolder { get; set; }
	}
}
