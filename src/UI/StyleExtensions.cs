/*
 * A data binding that always uses Settings.Default as its source in two-way mode, so bound
 * controls read settings and write edits back.
 */
using System.Windows;
using System.Windows.Data;
using Launcher.Properties;
using Binding = System.Windows.Data.Binding;

namespace Launcher
{
    class SettingBindingExtension : Binding
    {
        public SettingBindingExtension()
        {
            Initialize();
        }

        public SettingBindingExtension(string path)
            : base(path)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors call this, so the path and parameterless forms get the same source and
        /// mode.
        /// </summary>
        private void Initialize()
        {
            Source = Settings.Default;
            Mode = BindingMode.TwoWay;
        }
    }
}
