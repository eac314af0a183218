namespace Launcher.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class PresetSettings : global::System.Configuration.ApplicationSettingsBase, IPresetSettings, ISettingsBase {
        
        private static PresetSettings defaultInstance = ((PresetSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new PresetSettings())));

        public PresetSettings() {
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }

        public static PresetSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastActivePreset {
            get {
                return ((string)(this["LastActivePreset"]));
            }
            set {
                this["LastActivePreset"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUpgradeNeeded {
            get {
                return ((bool)(this["IsUpgradeNeeded"]));
            }
            set {
                this["IsUpgradeNeeded"] = value;
            }
        }

        string ISettingsBase.SettingsKey {
            get {
                return SettingsKey;
            }
            set {
                SettingsKey = value;
            }
        }

        bool ISettingsBase.IsSynchronized {
            get {
                return this.IsSynchronized;
            }
        }

        object ISettingsBase.GetPreviousVersion(string propertyName) {
            return GetPreviousVersion(propertyName);
        }

        void ISettingsBase.Reload() {
            Reload();
        }

        void ISettingsBase.Reset() {
            Reset();
        }

        event global::System.Configuration.SettingChangingEventHandler ISettingsBase.SettingChanging {
            add {
                SettingChanging += value;
            }
            remove {
                SettingChanging -= value;
            }
        }

        event global::System.Configuration.SettingsLoadedEventHandler ISettingsBase.SettingsLoaded {
            add {
                SettingsLoaded += value;
            }
            remove {
                SettingsLoaded -= value;
            }
        }

        event global::System.Configuration.SettingsSavingEventHandler ISettingsBase.SettingsSaving {
            add {
                SettingsSaving += value;
            }
            remove {
                SettingsSaving -= value;
            }
        }

        void ISettingsBase.Initialize(global::System.Configuration.SettingsContext context, global::System.Configuration.SettingsPropertyCollection properties, global::System.Configuration.SettingsProviderCollection providers) {
            this.Initialize(context, properties, providers);
        }
    }
}
