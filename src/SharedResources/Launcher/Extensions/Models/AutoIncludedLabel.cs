/*
 * Extension label carrying the watched folder path given at construction.
 */
namespace Launcher.Extensions.Models
{
	public class AutoIncludedLabel : ExtensionLabel
	{
		public string WatchedFolder { get; set; }

		public AutoIncludedLabel(string watchedFolder)
		{
			WatchedFolder = watchedFolder;
		}
	}
}
