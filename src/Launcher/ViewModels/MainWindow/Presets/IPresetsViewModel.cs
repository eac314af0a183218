/*
 * Declares the presets view model: a sorted preset view, an active preset, a modified flag, and
 * commands to save, rename, delete and activate presets. A save-as flow has its own visibility,
 * name, validity flag, and apply and cancel commands. Import and sharing are separate entry
 * points.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;
using Launcher.Steam;
using SharedResources;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Interface of the Presets - PresetViewModel list.
    /// </summary>
    internal interface IPresetsViewModel : IDataErrorInfo, INotifyPropertyChanged
    {
        ICollectionView PresetsSorted { get; }
        IUpdateableCommand SaveActivePresetCommand { get; set; }
        IUpdateableCommand RenamePresetCommand { get; set; }
        IUpdateableCommand DeletePresetCommand { get; set; }
        IUpdateableCommand ActivatePresetCommand { get; set; }
        IUpdateableCommand SaveAsNewPresetCommand { get; set; }
        IUpdateableCommand SaveAsNewPresetApplyCommand { get; set; }
        IUpdateableCommand SaveAsNewPresetCancelCommand { get; set; }
        bool HasAnyPresets { get; }
        bool IsTextBoxFocused { get; set; }
        bool IsModified { get; set; }
        bool IsPresetPopupOpen { get; set; }
        PresetViewModel ActivePreset { get; set; }
        bool SaveAsVisible { get; set; }
        string SaveAsNewName { get; set; }
        /// <summary>
        /// The flag is read-only, so validity is derived by the implementation rather than set by
        /// the view.
        /// </summary>
        bool SaveAsNewNameIsValid { get; }

        void ClearIsModified();
        Task InitializeAsync();
        Task ImportPresetAsync(PresetTransferInfo presetInfo);
        void EnablePresetSharing(IExtensionManager extensionManager, ILauncherSteamFacade steamFacade);
    }
}
