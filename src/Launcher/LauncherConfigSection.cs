/*
 * Configuration section whose ImageCacheDirName reads and writes through the section indexer,
 * defaulting to "images".
 */
using System.Configuration;

namespace Launcher
{
	internal class LauncherConfigSection : ConfigurationSection
	{
		[ConfigurationProperty("ImageCacheDirName", DefaultValue = "images")]
		public string ImageCacheDirName
		{
			get { return (string) this["ImageCacheDirName"]; }
			set { this["ImageCacheDirName"] = value; }
		}
	}
}
