/*
 * Holds the application and preset settings. On load, it upgrades each store whose IsUpgradeNeeded
 * flag is set, then clears the flag and saves, so the upgrade runs only once.
 */
using Launcher.Properties;

namespace Launcher
{
	internal class AppSettings : IAppSettings
	{
		public AppSettings(IApplicationSettings applicationSettings, IPresetSettings presetSettings)
		{
			ApplicationSettings = applicationSettings;
			PresetSettings = presetSettings;
		}

		public IApplicationSettings ApplicationSettings { get; private set; }

		public IPresetSettings PresetSettings { get; private set; }

		public void LoadSettings()
		{
			// The two stores are checked and upgraded independently of each other.
			if (ApplicationSettings.IsUpgradeNeeded)
			{
				ApplicationSettings.Upgrade();
				ApplicationSettings.IsUpgradeNeeded = false;
				ApplicationSettings.Save();
			}

			if (PresetSettings.IsUpgradeNeeded)
			{
				PresetSettings.Upgrade();
				PresetSettings.IsUpgradeNeeded = false;
				PresetSettings.Save();
			}
		}
	}
}
