/*
 * Collects the outcome of adding local mod folders for display: the chosen folders, the mods added
 * and the ones refused. Each item carries its name and path and, for refused ones, two message
 * lines. The collections are created once in the constructor and never replaced, so bindings to
 * them stay valid.
 */
using System.Collections.ObjectModel;
using SharedResources.Mvvm;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>Outcome of adding local mod folders: the folders chosen, the mods added and the folders refused as corrupted.</summary>
    internal class LocalModAddResultViewModel : ViewModel
    {
        public LocalModAddResultViewModel()
        {
            Folders = new ObservableCollection<string>();
            Added = new ObservableCollection<LocalModAddResultItemViewModel>();
            Corrupted = new ObservableCollection<LocalModAddResultItemViewModel>();
        }

        public ObservableCollection<string> Folders { get; private set; }

        public ObservableCollection<LocalModAddResultItemViewModel> Added { get; private set; }

        public ObservableCollection<LocalModAddResultItemViewModel> Corrupted { get; private set; }
    }

    internal class LocalModAddResultItemViewModel
    {
        public string ModName { get; set; }

        public string FullPath { get; set; }

        public string CorruptionMessage { get; set; }

        public string CorruptionMessageSub { get; set; }
    }
}
