/*
 * Preset view model that only names itself with the unsaved-preset string from Strings.
 */
using Launcher.Extensions.ViewModels;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    internal class DefaultPresetViewModel : PresetViewModel
    {
        public DefaultPresetViewModel(PresetsViewModel parentViewModel) : base(parentViewModel)
        {
            Name = Strings.PresetName_UnsavedPreset;
        }
    }
}
