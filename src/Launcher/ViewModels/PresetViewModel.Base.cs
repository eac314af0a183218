using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Launcher.Extensions.Models;
using Launcher.Presets;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// One preset of the presets list: its name and the load order of its mods.
    /// In edit mode the name is edited in <see cref="NewName"/> and applied by <see cref="ApplyRenameCommand"/>.
    /// </summary>
    internal class PresetViewModel : ViewModel, IDataErrorInfo
    {
        private readonly PresetsViewModel _parent;
        private string _name;
        private string _newName;
        private bool _isModified;
        private EditMode _editMode;

        public PresetViewModel(PresetsViewModel parentViewModel)
        {
            _parent = parentViewModel;
            LoadedAddonPublishedIds = new ObservableCollection<IAddonIdentifier>();
            ApplyRenameCommand = new RelayCommand(ApplyRename);
        }

        public ObservableCollection<IAddonIdentifier> LoadedAddonPublishedIds { get; private set; }

        public string Name
        {
            get { return _name; }
            set { SetValue(ref _name, value); }
        }

        public string NewName
        {
            get { return _newName; }
            set { SetValue(ref _newName, value); }
        }

        public bool IsModified
        {
            get { return _isModified; }
            set { SetValue(ref _isModified, value); }
        }

        public EditMode EditMode
        {
            get { return _editMode; }
            set
            {
                if (value == EditMode.Edit)
                    NewName = Name;
                SetValue(ref _editMode, value);
            }
        }

        public ICommand ApplyRenameCommand { get; private set; }

        public string this[string columnName]
        {
            get
            {
                if (columnName == "NewName" && EditMode == EditMode.Edit)
                    return PresetNameErrorHandling.GetErrorMessageForPresetNameForRename(Name, NewName, _parent.Presets);
                return "";
            }
        }

        public string Error
        {
            get { return ""; }
        }

        private void ApplyRename()
        {
            if (this is DefaultPresetViewModel || NewName == Name ||
                !PresetNameErrorHandling.CheckNameIsValidForRename(Name, NewName, _parent.Presets))
                return;

            // the file of the old name is removed (a stand-in item that is not in the list), then the preset is saved under the new name
            _parent.DeletePresetCoreAsync(new PresetViewModel(_parent) { Name = Name });
            Name = NewName;
            _parent.SavePreset(this);
            EditMode = EditMode.ReadOnly;
        }
    }
}
