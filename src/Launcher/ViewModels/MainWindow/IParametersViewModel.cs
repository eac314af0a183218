/*
 * Declares launch-option toggles, a filter text, initial profile setup and later profile updates,
 * shutdown, and an event raised when the preferred platform changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Launcher.ViewModels
{
    /// <summary>Interface of the MainWindow.ConnectionList ViewModel.</summary>
    internal interface IParametersViewModel
    {
        bool IsBattlEyeEnabled { get; set; }
        bool IsFilePatchingEnabled { get; set; }
        bool IsHeadlessClientEnabled { get; set; }
        string FilterText { get; set; }

        void Initialize(string dayzFolder, ObservableCollection<string> profiles);

        void UpdateProfiles(ObservableCollection<string> profiles);

        void Shutdown();

        event EventHandler PreferredPlatformChanged;
    }
}
