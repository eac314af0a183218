/*
 * Matches the public members of System.Configuration's ApplicationSettingsBase: context, property,
 * value and provider collections, a string-keyed indexer, initialize, previous-version lookup,
 * reload, reset, save and upgrade, and the change, changing, loaded and saving events. A settings
 * class deriving from ApplicationSettingsBase therefore already has every member needed.
 */
using System.Configuration;

namespace Launcher.Properties
{
    public interface ISettingsBase
    {
        SettingsContext Context { get; }
        SettingsPropertyCollection Properties { get; }
        SettingsPropertyValueCollection PropertyValues { get; }
        SettingsProviderCollection Providers { get; }
        string SettingsKey { get; set; }
        bool IsSynchronized { get; }

        void Initialize(SettingsContext context, SettingsPropertyCollection properties, SettingsProviderCollection providers);
        object GetPreviousVersion(string propertyName);
        void Reload();
        void Reset();
        void Save();
        void Upgrade();

        object this[string propertyName] { get; set; }
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        event SettingChangingEventHandler SettingChanging;
        event SettingsLoadedEventHandler SettingsLoaded;
        event SettingsSavingEventHandler SettingsSaving;
    }
}
