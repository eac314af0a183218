using Launcher.Extensions.Models;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// A loaded mod that depends on a mod being unloaded; <see cref="Unload"/> marks it to be unloaded too.
    /// </summary>
    public class DependencyUnloadAffectedDependencyItemViewModel : ViewModel
    {
        private bool _unload = true;

        public DependencyUnloadAffectedDependencyItemViewModel(ExtensionInfo extension)
        {
            Extension = extension;
        }

        public ExtensionInfo Extension { get; private set; }

        public string DisplayName
        {
            get { return Extension.DisplayName; }
        }

        public bool Unload
        {
            get { return _unload; }
            set { SetValue(ref _unload, value); }
        }
    }
}
