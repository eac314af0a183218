/*
 * Loads and saves the ModFolder of SteamExtensionStorageSettings as JSON in steam.settings.json
 * under the application data folder.
 */
using System.IO;
using Utils.IO;

namespace Launcher.Extensions
{
	internal class SteamExtensionStorageSettingsSource
	{
		private readonly IKnownPathsService _knownPathsService;

		public SteamExtensionStorageSettingsSource(IKnownPathsService knownPathsService)
		{
			_knownPathsService = knownPathsService;
		}

		public void Update(SteamExtensionStorageSettings settings)
		{
			var data = JsonSerializerHelper.DeserializeFromFile<SteamExtensionStorageSettingsData>(GetPath());
			// A null result from the file read leaves the settings' current ModFolder unchanged.
			if (data != null) 
			{
				settings.ModFolder = data.ModFolder;
			}
		}

		private string GetPath()
		{
			return Path.Combine(_knownPathsService.AppDataFolderPath, "steam.settings.json");
		}

		public void Save(SteamExtensionStorageSettings settings)
		{
			// Only ModFolder is copied into the saved data, matching what Update reads back.
			var data = new SteamExtensionStorageSettingsData { ModFolder = settings.ModFolder };
			JsonSerializerHelper.SerializeToFile(GetPath(), data);
		}
	}
}
