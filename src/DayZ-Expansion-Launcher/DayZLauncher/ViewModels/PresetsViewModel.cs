/*
 * Manages the launcher's named mod presets. It loads them from a Presets folder under the base
 * data folder into an observable collection with a view sorted by name. It activates a preset by
 * passing that preset's addon ids to the loaded-extensions manager's SetExactly. It keeps a
 * snapshot of the loaded addon ids taken at the last activation or save and compares it with the
 * current ones to drive IsModified, which gates the save command. InitializeAsync must run before
 * the commands or the preset manager are used, and share or import do nothing until
 * EnablePresetSharing has supplied the extension manager and Steam facade. On application exit it
 * stores the last active preset name and saves the loaded addons as the default preset, which the
 * next start reloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using log4net;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Extensions.ViewModels;
using Launcher.Presets;
using Launcher.Properties;
using SharedResources;
using SharedResources.Mvvm;
using Launcher.Steam;
using Launcher.ViewModels.Servers;
using Utils;
using Utils.Presentation;

namespace Launcher.ViewModels
{
    internal class PresetsViewModel
        : ViewModel, IPresetsViewModel, IDataErrorInfo
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Subfolder name combined with the base data folder in InitializePresetsAsync to locate
        /// the preset files.
        /// </summary>
        private const string PresetFolderName = "Presets";
        /// <summary>
        /// Stored as LastActivePreset when the default preset, or no preset, is active. On load
        /// this value means "no named preset" and never matches a preset by name.
        /// </summary>
        private const string DefaultPresetPlaceholderName = "$";

        private readonly NotifyingProperty<bool> HasAnyPresetsProperty =
            N.Create<bool>("HasAnyPresets", false);

        private readonly ILoadedExtensionsManager _loadManager;

        private readonly NotifyingProperty<IUpdateableCommand> ActivatePresetCommandProperty =
            N.Create<IUpdateableCommand>("ActivatePresetCommand", null);

        private readonly NotifyingProperty ActivePresetProperty = new NotifyingProperty("ActivePreset",
            typeof(PresetViewModel), null);

        private readonly string _baseDataFolder;

        private readonly NotifyingProperty<IUpdateableCommand> DeletePresetCommandProperty =
            N.Create<IUpdateableCommand>("DeletePresetCommand", null);

        private readonly NotifyingProperty IsModifiedProperty = new NotifyingProperty("IsModified",
            typeof(bool), false);

        private readonly NotifyingProperty IsPresetPopupOpenProperty = new NotifyingProperty("IsPresetPopupOpen",
            typeof(bool), false);

        private readonly NotifyingProperty IsTextBoxFocusedProperty = new NotifyingProperty("IsTextBoxFocused",
            typeof(bool), false);

        private readonly NotifyingProperty<IUpdateableCommand> RenamePresetCommandProperty =
            N.Create<IUpdateableCommand>("RenamePresetCommand", null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveActivePresetCommandProperty =
            N.Create<IUpdateableCommand>("SaveActivePresetCommand", null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveAsNewPresetApplyCommandProperty =
            N.Create<IUpdateableCommand>("SaveAsNewPresetApplyCommand", null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveAsNewPresetCancelCommandProperty =
            N.Create<IUpdateableCommand>("SaveAsNewPresetCancelCommand", null);

        private readonly NotifyingProperty<IUpdateableCommand> SaveAsNewPresetCommandProperty =
            N.Create<IUpdateableCommand>("SaveAsNewPresetCommand", null);

        /// <summary>
        /// Snapshot of the loaded addon ids at the last activation or save. The change handlers
        /// compare it in order with the currently loaded ids to decide IsModified. It is first
        /// taken in the constructor.
        /// </summary>
        private IEnumerable<IAddonIdentifier> _publishedIdsState = new List<IAddonIdentifier>();

        private readonly NotifyingProperty SaveAsNewNameProperty = new NotifyingProperty("SaveAsNewName",
            typeof(string), null);

        private readonly NotifyingProperty SaveAsVisibleProperty = new NotifyingProperty("SaveAsVisible",
            typeof(bool), false);

        /// <summary>
        /// Stays null until EnablePresetSharing runs; LocateMod and SharePresetExecute read its
        /// extensions list.
        /// </summary>
        private IExtensionManager _extensionManager;

        /// <summary>
        /// Its presence is the whole test in IsSharingEnabled, so share and import stay disabled
        /// while it is null.
        /// </summary>
        private ExtensionListSharer _extensionListSharer;
        /// <summary>
        /// Created in InitializePresetsAsync. Saving, removing and the exit-time default save all
        /// go through it, so they depend on InitializeAsync having run first.
        /// </summary>
        private IPresetManager _presetManager;

        public bool HasAnyPresets
        {
            get { return GetValue<bool>(HasAnyPresetsProperty); }

            private set { SetValue(HasAnyPresetsProperty, value); }
        }

        /// <summary>
        /// Unsorted backing list; the UI reads it through PresetsSorted, and name validation and
        /// lookups search it directly.
        /// </summary>
        protected internal ObservableCollection<PresetViewModel> Presets { get; private set; }

        /// <summary>
        /// Default collection view of Presets with an ascending sort on Name, set up in the
        /// constructor.
        /// </summary>
        public ICollectionView PresetsSorted { get; private set; }

        public IUpdateableCommand SaveActivePresetCommand
        {
            get { return GetValue<IUpdateableCommand>(SaveActivePresetCommandProperty); }
            set { SetValue(SaveActivePresetCommandProperty, value, true); }
        }

        public IUpdateableCommand RenamePresetCommand
        {
            get { return GetValue<IUpdateableCommand>(RenamePresetCommandProperty); }
            set { SetValue(RenamePresetCommandProperty, value, true); }
        }

        public IUpdateableCommand DeletePresetCommand
        {
            get { return GetValue<IUpdateableCommand>(DeletePresetCommandProperty); }
            set { SetValue(DeletePresetCommandProperty, value, true); }
        }

        public IUpdateableCommand ActivatePresetCommand
        {
            get { return GetValue<IUpdateableCommand>(ActivatePresetCommandProperty); }
            set { SetValue(ActivatePresetCommandProperty, value, true); }
        }

        public IUpdateableCommand SaveAsNewPresetCommand
        {
            get { return GetValue<IUpdateableCommand>(SaveAsNewPresetCommandProperty); }
            set { SetValue(SaveAsNewPresetCommandProperty, value, true); }
        }

        public IUpdateableCommand SaveAsNewPresetApplyCommand
        {
            get { return GetValue<IUpdateableCommand>(SaveAsNewPresetApplyCommandProperty); }
            set { SetValue(SaveAsNewPresetApplyCommandProperty, value, true); }
        }

        public IUpdateableCommand SaveAsNewPresetCancelCommand
        {
            get { return GetValue<IUpdateableCommand>(SaveAsNewPresetCancelCommandProperty); }
            set { SetValue(SaveAsNewPresetCancelCommandProperty, value, true); }
        }

        public ICommand SharePresetCommand { get; private set; }

        private ICommand _importPresetCommand;
        public ICommand ImportPresetCommand
        {
            get
            {
                return _importPresetCommand;
            }
            private set
            {
                SetValue(ref _importPresetCommand, value);
            }
        }

        public bool IsTextBoxFocused
        {
            get { return (bool) GetValue(IsTextBoxFocusedProperty); }
            set { SetValue(IsTextBoxFocusedProperty, value, true); }
        }

        /// <summary>
        /// After storing the value, the setter refreshes the save command and asks WPF to requery
        /// every command, because CanSaveActivePreset reads this flag. The command must already
        /// exist, which InitializeCommands ensures.
        /// </summary>
        public bool IsModified
        {
            get { return (bool) GetValue(IsModifiedProperty); }
            set
            {
                SetValue(IsModifiedProperty, value, true);
                SaveActivePresetCommand.Update();
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Closing the popup also runs HideActiveControls, so the save-as box and any rename in
        /// progress are dismissed with it.
        /// </summary>
        public bool IsPresetPopupOpen
        {
            get { return (bool) GetValue(IsPresetPopupOpenProperty); }
            set
            {
                SetValue(IsPresetPopupOpenProperty, value, true);
                if (!value)
                    HideActiveControls();
            }
        }

        public PresetViewModel ActivePreset
        {
            get { return (PresetViewModel) GetValue(ActivePresetProperty); }
            set { SetValue(ActivePresetProperty, value, true); }
        }

        /// <summary>
        /// IDataErrorInfo indexer. Only SaveAsNewName is validated, against the existing presets;
        /// every other property returns an empty string, meaning no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == SaveAsNewNameProperty.Name)
                    return PresetNameErrorHandling.GetErrorMessageForPresetName(SaveAsNewName, Presets);
                return "";
            }
        }

        public string Error { get; private set; }

        public bool SaveAsVisible
        {
            get { return (bool) GetValue(SaveAsVisibleProperty); }
            set { SetValue(SaveAsVisibleProperty, value, true); }
        }

        /// <summary>
        /// Each assignment re-raises SaveAsNewNameIsValid and refreshes the Apply command, so the
        /// validity shown and Apply's enabled state follow the text as it is typed.
        /// </summary>
        public string SaveAsNewName
        {
            get { return (string) GetValue(SaveAsNewNameProperty); }
            set
            {
                SetValue(SaveAsNewNameProperty, value, true);
                NotifyPropertyChanged("SaveAsNewNameIsValid");
                SaveAsNewPresetApplyCommand.Update();
            }
        }

        public bool SaveAsNewNameIsValid
        {
            get { return PresetNameErrorHandling.CheckNameIsValid(SaveAsNewName, Presets); }
        }
        
        /// <summary>
        /// Validates both arguments, subscribes to load-manager changes and takes the first
        /// snapshot of the loaded ids. It then builds the empty preset list and its sorted view;
        /// presets themselves are loaded later by InitializeAsync.
        /// </summary>
        public PresetsViewModel(
            string baseDataFolder,
            [NotNull] ILoadedExtensionsManager loadManager)
        {
            if (baseDataFolder == null) throw new ArgumentNullException("baseDataFolder");
            if (string.IsNullOrWhiteSpace(baseDataFolder))
                throw new ArgumentException("Folder path can't be empty or consist only of whitespace characters.",
                    "baseDataFolder");
            if (loadManager == null) throw new ArgumentNullException("loadManager");

            _baseDataFolder = baseDataFolder;
            _loadManager = loadManager;
            _loadManager.LoadedExtensionsListChanged += LoadedExtensionsOnCollectionChanged;
            _publishedIdsState = ListIdsForSelectedAddons();

            Presets = new ObservableCollection<PresetViewModel>();
            // HasAnyPresets is recomputed on every add or remove, so it stays true for as long as
            // at least one named preset remains.
            Presets.CollectionChanged += (sender, args) => HasAnyPresets = Presets.Any(); 
            PresetsSorted = CollectionViewSource.GetDefaultView(Presets);
            PresetsSorted.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Creating the sharer is what makes IsSharingEnabled return true. The requery lets the
        /// Share and Import buttons re-evaluate immediately.
        /// </summary>
        public void EnablePresetSharing(IExtensionManager extensionManager, Launcher.Steam.ILauncherSteamFacade launcherSteamFacade)
        {
            _extensionManager = extensionManager;
            _extensionListSharer = new ExtensionListSharer(_extensionManager, launcherSteamFacade, _loadManager);
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Retakes the snapshot so later change events compare against the addons loaded now, then
        /// reports the state as unmodified.
        /// </summary>
        public void ClearIsModified()
        {
            _publishedIdsState = ListIdsForSelectedAddons();
            IsModified = false;
        }

        /// <summary>
        /// Commands are built first because InitializePresetsAsync calls
        /// SaveActivePresetCommand.Update(), and the IsModified setter does the same; both would
        /// hit a null command otherwise. The Exit hook makes SaveSettings run on shutdown.
        /// </summary>
        public async Task InitializeAsync()
        {
            InitializeCommands();

            Application.Current.Exit += CurrentOnExit;

            await InitializePresetsAsync();
        }

        private void CurrentOnExit(object sender, ExitEventArgs exitEventArgs)
        {
            SaveSettings();
        }

        /// <summary>
        /// Errors are logged rather than rethrown so a failure here cannot interrupt application
        /// exit. Example: an active preset named "Survival" stores "Survival", while the default
        /// preset stores the placeholder.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                PresetSettings.Default.LastActivePreset = ActivePreset == null || ActivePreset is DefaultPresetViewModel
                    ? DefaultPresetPlaceholderName
                    : ActivePreset.Name;
                PresetSettings.Default.Save();

                // Uses _presetManager; if initialization never created it, the resulting exception
                // lands in the catch below.
                SaveDefaultPreset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// SequenceEqual is order-sensitive, so loaded ids [A,B] against a snapshot of [B,A] count
        /// as modified. The early return skips the UI-thread dispatch when the flag would not
        /// change.
        /// </summary>
        private void LoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var shouldBeModified = !_publishedIdsState.SequenceEqual(ListIdsForSelectedAddons());
            if (IsModified == shouldBeModified) return;

            Execute.OnUIThread(() => IsModified = shouldBeModified);
        }

        /// <summary>
        /// Same comparison as the loaded-extensions handler: it sets IsModified through
        /// Execute.OnUIThread only when the value actually flips.
        /// </summary>
        private void AddonsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var shouldBeModified = !_publishedIdsState.SequenceEqual(ListIdsForSelectedAddons());
            if (IsModified == shouldBeModified) return;

            Execute.OnUIThread(() => IsModified = shouldBeModified);
        }

        // Asynchronously initialize presets
        private async Task InitializePresetsAsync()
        {
            // Holds the saved default preset when one exists; it stays null if none was saved or
            // loading fails before it is built.
            DefaultPresetViewModel defaultPresetViewModel = null;

            var wasError = false;
            try
            {
                var presetsFolder = Path.Combine(_baseDataFolder, PresetFolderName);
                _presetManager = new FileBasedPresetManager(presetsFolder);

                // Every preset the manager returns becomes a view model appended to Presets.
                _presetManager.LoadPresets().Apply(a => AddPresetViewModelFromInfo(a));

                var defaultPresetInfo = _presetManager.LoadDefaultPreset();
                if (defaultPresetInfo != null)
                    defaultPresetViewModel = CreateDpvmFromPresetInfo(defaultPresetInfo);

                // The stored name is used only when it is not the placeholder, is non-blank and
                // matches an existing preset. Otherwise a fresh, empty DefaultPresetViewModel is
                // used; for example, a stored "Old" whose preset was deleted falls back to the
                // default.
                var ps = PresetSettings.Default;
                var lastActivePresetViewModel = ps.LastActivePreset != DefaultPresetPlaceholderName &&
                                                !string.IsNullOrWhiteSpace(ps.LastActivePreset) && Presets.Any(p => p.Name == ps.LastActivePreset)
                    ? Presets.First(preset => preset.Name == ps.LastActivePreset)
                    : new DefaultPresetViewModel(this);

                // With no saved default, the chosen preset is fully activated and its addons are
                // loaded. With one, the addons from the default preset (the state at last exit)
                // are loaded, while ActivePreset only shows the chosen preset.
                if (defaultPresetViewModel == null)
                    await ActivatePresetAsync(lastActivePresetViewModel);
                else
                {
                    ActivePreset = lastActivePresetViewModel;
                    //activate addons listed in dpvm
                    await ActivateAddonsByPresetAsync(defaultPresetViewModel);
                    IsPresetPopupOpen = false;

                    if (lastActivePresetViewModel != null && lastActivePresetViewModel.LoadedAddonPublishedIds != null &&
                        defaultPresetInfo.PresetName != null)
                    {
                        // This is a set comparison, so order is ignored, unlike the change
                        // handlers. Example: preset {A,B} against default {B,A} is unmodified, so
                        // the snapshot is retaken to match what is loaded.
                        var s1 = lastActivePresetViewModel.LoadedAddonPublishedIds.ToHashSet();
                        var s2 = defaultPresetInfo.Addons.ToHashSet();
                        IsModified = !s1.SetEquals(s2);
                        if (!IsModified)
                            ClearIsModified();
                    }
                    SaveActivePresetCommand.Update();
                }
                SaveActivePresetCommand.Update();
            }
            catch (Exception ex)
            {
                // On any failure, the saved default preset is activated if it was built, otherwise
                // an empty default. Activation happens after the try block through wasError.
                Logger.Error(ex);

                defaultPresetViewModel = defaultPresetViewModel ?? new DefaultPresetViewModel(this);
                wasError = true;
            }
            if (wasError)
            {
                await ActivatePresetAsync(defaultPresetViewModel);
            }
        }

        /// <summary>
        ///     Asynchronously activates preset and changes ActivePreset property
        /// </summary>
        private async Task ActivatePresetAsync(PresetViewModel preset)
        {
            // Addons are loaded first, and only then does the preset become active. The flag is
            // cleared and the snapshot retaken so the freshly loaded state counts as unmodified.
            await ActivateAddonsByPresetAsync(preset);
            ActivePreset = preset;
            IsPresetPopupOpen = false;
            IsModified = false;
            ClearIsModified();
            SaveActivePresetCommand.Update();
        }

        /// <summary>
        ///     Asynchronously activates addons from preset
        /// </summary>
        private async Task ActivateAddonsByPresetAsync(PresetViewModel preset)
        {
            if (preset == null) throw new ArgumentNullException("preset");

            await _loadManager.SetExactly(preset.LoadedAddonPublishedIds);
        }

        /// <summary>
        /// Builds a default-preset view model from stored info; unlike named presets, it is not
        /// added to Presets.
        /// </summary>
        private DefaultPresetViewModel CreateDpvmFromPresetInfo(PresetInfo presetInfo)
        {
            var presetViewModel = new DefaultPresetViewModel(this);
            UpdateViewModelFromInfo(presetViewModel, presetInfo);
            presetViewModel.IsModified = false;
            return presetViewModel;
        }

        /// <summary>
        /// Creates a named preset view model, fills its ids and adds it to Presets so it appears in
        /// the sorted list. Its own IsModified is cleared last, so a just-loaded preset starts
        /// clean.
        /// </summary>
        private PresetViewModel AddPresetViewModelFromInfo(PresetInfo presetInfo)
        {
            var presetViewModel = new PresetViewModel(this) {Name = presetInfo.PresetName};
            UpdateViewModelFromInfo(presetViewModel, presetInfo);

            Presets.Add(presetViewModel);
            presetViewModel.IsModified = false;

            return presetViewModel;
        }

        /// <summary>
        /// SetRange replaces the preset's id list with the stored addons.
        /// </summary>
        private void UpdateViewModelFromInfo(PresetViewModel presetViewModel, PresetInfo presetInfo)
        {
            presetViewModel.LoadedAddonPublishedIds.SetRange(presetInfo.Addons);
        }


        /// <summary>
        /// Rename first hides other controls, which sets every preset to read-only, and then puts
        /// only the target into edit mode, so one preset is edited at a time. The can-execute of
        /// Share and Import follows IsSharingEnabled.
        /// </summary>
        private void InitializeCommands()
        {
            RenamePresetCommand = new RelayCommand<PresetViewModel>(p =>
            {
                HideActiveControls();
                p.EditMode = EditMode.Edit;
            });
            DeletePresetCommand = new RelayCommand<PresetViewModel>(DeletePreset);
            ActivatePresetCommand = new RelayCommand<PresetViewModel>(async p => await ActivatePresetAsync(p));
            SaveActivePresetCommand = new RelayCommand<object>(p => SaveActivePreset(), p => CanSaveActivePreset());
            SaveAsNewPresetCommand = new RelayCommand<object>(p => SaveActivePresetAsNew(), p => CanSaveActivePresetAsNew());
            SaveAsNewPresetApplyCommand = new RelayCommand<object>(p => ApplySave(), p => CanApplySave());
            SaveAsNewPresetCancelCommand = new RelayCommand<object>(p => CancelSave(), p => true);

            SharePresetCommand = new RelayCommand<PresetViewModel>(SharePresetExecute, p => IsSharingEnabled());
            ImportPresetCommand = new RelayCommand(ImportPresetExecute, IsSharingEnabled);
        }
        
        /// <summary>
        /// Reading, parsing and importing share one catch; any failure is logged and shown as a
        /// generic error message.
        /// </summary>
        private async void ImportPresetExecute()
        {
            if (!IsSharingEnabled()) return;

            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Preset file (*.html)|*.html;*.htm"
            };
            var showDialog = openFileDialog.ShowDialog();
            if (showDialog != true) return;

            try
            {
                var importedPreset = _extensionListSharer.LoadPresetFromFile(File.ReadAllText(openFileDialog.FileName));
                await ImportPresetAsync(importedPreset);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                SharedResources.ModernMessageBox.Show("Unable to import preset.", "Error");
            }
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Returns silently while sharing is disabled. A blank name in the file becomes "Imported
        /// preset", and the name is then passed through PresetNameErrorHandling.Clear.
        /// </summary>
        public async Task ImportPresetAsync(PresetTransferInfo presetFileData)
        {
            if (!IsSharingEnabled())
            {
                return;
            }

            var baseName = string.IsNullOrWhiteSpace(presetFileData.PresetName) ? "Imported preset" : presetFileData.PresetName;
            baseName = PresetNameErrorHandling.Clear(baseName);

            // Duplicate names are detected case-insensitively, so "survival" collides with
            // "Survival".
            var existingPreset = Presets.FirstOrDefault(t => string.Equals(t.Name, baseName, StringComparison.InvariantCultureIgnoreCase));

            var overwritePreset = false;
            // Yes overwrites, Cancel aborts with nothing saved, and No picks a numbered name.
            // Example: with "Survival" and "Survival (1)" present, "Survival (1)" is tried, taken,
            // and "Survival (2)" is used.
            if (existingPreset != null)
            {
                MessageBoxResult messageBoxResult = SharedResources.ModernMessageBox.Show(MessageBoxTemplates.PresetImport_PresetExists, new object[]{baseName});
                switch (messageBoxResult)
                {
                    case MessageBoxResult.Yes:
                        overwritePreset = true;
                        break;
                    case MessageBoxResult.Cancel:
                        return;
                    case MessageBoxResult.No:
                        var clearedName = baseName;
                        int i = 0;
                        do
                        {
                            i++;
                            baseName = string.Format("{0} ({1})", clearedName, i);
                        } while (this.Presets.Any(t => string.Equals(t.Name, baseName, StringComparison.InvariantCultureIgnoreCase)));
                        break;
                }
            }

            // Collects the workshop ids named in the file; local mod descriptors are resolved
            // later by LocateMod.
            var repSids = presetFileData.ModDescriptors.OfType<SteamModDescriptor>().Select(t => t.SteamId).ToHashSet();
            var missingSteamMods = await _extensionListSharer.GetMissingModDetailsAsync(repSids);

            // Item1 false is reported as Steam being offline, and the import stops before anything
            // is subscribed or saved.
            if (!missingSteamMods.Item1)
            {
                ModernMessageBox.Show(MessageBoxTemplates.PresetImport_SteamOffline);
                return;
            }

            // Lists the titles of missing workshop items; any answer other than Yes abandons the
            // import.
            if (missingSteamMods.Item2.Any())
            {
                var bldr = new StringBuilder();
                foreach (var skInfo in missingSteamMods.Item2)
                {
                    bldr.AppendFormat("- {0}", skInfo.Title).AppendLine();
                }
                var messageBoxResult = ModernMessageBox.Show(MessageBoxTemplates.ModListImport_SubscribeMissingMods, bldr.ToString());
                if (messageBoxResult != MessageBoxResult.Yes) return;
            }

            await _extensionListSharer.SubscribeAsync(missingSteamMods.Item2.Select(t => t.PublishedId).ToHashSet());

            var pi = new PresetInfo(baseName);
            var unrecognizedMods = new HashSet<IModDescriptor>();
            // Each descriptor is resolved to an installed addon. Those that cannot be resolved are
            // gathered for a report shown after activation.
            foreach (var id in presetFileData.ModDescriptors)
            {
                var addonIdentifier = LocateMod(id);
                if (addonIdentifier != null)
                {
                    pi.Addons.Add(addonIdentifier);
                }
                else
                {
                    unrecognizedMods.Add(id);
                }
            }

            // The file is written before the old entry is dropped. The existing view model is
            // removed only when overwriting, so the list never holds two presets with that name.
            _presetManager.SavePreset(pi);
            if (existingPreset != null && overwritePreset)
            {
                Presets.Remove(existingPreset);
            }
            await ActivatePresetAsync(AddPresetViewModelFromInfo(pi));

            // Only unresolved local mods are reported, since LocateMod always produces an
            // identifier for workshop descriptors; entries are sorted by display name and include
            // the URL when one is present.
            if (unrecognizedMods.OfType<LocalModDescriptor>().Any())
            {
                var bldr = new StringBuilder();
                foreach (var lmd in unrecognizedMods.OfType<LocalModDescriptor>().OrderBy(t => t.DisplayName))
                {
                    if (string.IsNullOrWhiteSpace(lmd.Url))
                    {
                        bldr.AppendFormat("- {0} ({1})", lmd.DisplayName, lmd.ModFolderName).AppendLine();
                    }
                    else
                    {
                        bldr.AppendFormat("- {0} ({1}) - {2}", lmd.DisplayName, lmd.ModFolderName, lmd.Url).AppendLine();
                    }
                }
                SharedResources.ModernMessageBox.Show(MessageBoxTemplates.PresetImport_ModsNotFound, new object[]{bldr});
            }
        }

        /// <summary>
        /// Workshop descriptors map straight to their Steam id. For local descriptors, mods are
        /// first narrowed by metadata or display name (case-insensitive). Among those, or among all
        /// known mods if none matched, it takes the first whose normalized local name matches the
        /// normalized folder name, else the first name match. It returns null when nothing matches,
        /// when the match has no file system object, or on an exception.
        /// </summary>
        private IAddonIdentifier LocateMod(IModDescriptor id)
        {
            try
            {
                var steamMod = id as SteamModDescriptor;
                if (steamMod != null)
                {
                    return new SteamAddonIdentifier(steamMod.SteamId);
                }

                var knownMods = _extensionManager.ObservableExtensions.ToList();
                var modNameNormalizer = new ModNameNormalizer();

                var nonStrictMod = id as LocalModDescriptor;
                if (nonStrictMod != null)
                {
                    var output = knownMods.Where(t => string.Equals(t.ModMetadataName, nonStrictMod.DisplayName, StringComparison.InvariantCultureIgnoreCase) || string.Equals(t.DisplayName, nonStrictMod.DisplayName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                    var mod = (output.Count == 0 ? knownMods : output).Where(t => modNameNormalizer.Normalize(t.LocalName).Matches(modNameNormalizer.Normalize(nonStrictMod.ModFolderName))).ToList().FirstOrDefault() ?? output.FirstOrDefault();
                    if (mod?.FileSystemObject == null) return null;
                    return new LocalAddonIdentifier(mod.FileSystemObject.FullName);
                }

                return null;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return null;
            }
        }

        /// <summary>
        /// Warns when the preset contains installed non-workshop mods; only Cancel aborts. After
        /// export, the written file is opened with the shell.
        /// </summary>
        private void SharePresetExecute(PresetViewModel presetViewModel)
        {
            if (!IsSharingEnabled()) return;
            if (presetViewModel == null) return;

            var ids = presetViewModel.LoadedAddonPublishedIds.ToList();
            var mods = _extensionManager.ObservableExtensions.ToList();

            var knownMods = mods.Where(t => !(t.Identifier is SteamAddonIdentifier) && ids.Contains(t.Identifier)).ToList();
            if (knownMods.Any())
            {
                var messageBoxResult = ModernMessageBox.Show(MessageBoxTemplates.PresetExport_NonWorkshopModPresent, new object[]{string.Join(Environment.NewLine, knownMods.Select(t => "- " + t.DisplayName))});
                if (messageBoxResult == MessageBoxResult.Cancel) return;
            }

            var dlg = new Microsoft.Win32.SaveFileDialog
            {
                FileName = $"DayZ Mod Preset {presetViewModel.Name}.html",
                Filter = "Preset file (*.html)|*.html"
            };
            
            // Ids are mapped to known extensions and those without one are dropped, so only
            // installed mods appear in the export.
            var presetInfos = ids.Select(id => mods.FirstOrDefault(t => Equals(t.Identifier, id))).Where(mod => mod != null).ToList();
            var showDialog = dlg.ShowDialog();
            if (showDialog != true) return;

            _extensionListSharer.ExportPreset(dlg.FileName, presetViewModel.Name, presetInfos);

            if (File.Exists(dlg.FileName))
            {
                Process.Start(dlg.FileName);
            }
        }

        private bool IsSharingEnabled()
        {
            return _extensionListSharer != null;
        }
        
        private bool CanSaveActivePresetAsNew()
        {
            return true;
        }

        /// <summary>
        /// The default preset cannot be deleted, and a named one is removed only after the user
        /// answers Yes.
        /// </summary>
        private void DeletePreset(PresetViewModel p)
        {
            if (p == null || p is DefaultPresetViewModel)
                return;

            var message = ModernMessageBox.Show(MessageBoxTemplates.PresetDelete_DoYouWantTo, new object[]{p.Name});
            if (message != MessageBoxResult.Yes) return;

            DeletePresetCoreAsync(p);
        }

        /// <summary>
        /// When the active preset is deleted, a default preset holding the currently loaded ids is
        /// activated first, so the same addons stay loaded. If removal fails, the error is logged
        /// and the entry stays in the list.
        /// </summary>
        internal async void DeletePresetCoreAsync(PresetViewModel p)
        {
            if (ActivePreset == p)
            {
                var presetViewModel = new DefaultPresetViewModel(this);
                presetViewModel.LoadedAddonPublishedIds.AddRange(ListIdsForSelectedAddons());
                await ActivatePresetAsync(presetViewModel);
            }
            try
            {
                _presetManager.RemovePreset(new PresetInfo(p.Name));
                Presets.Remove(p);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Writes a named preset's ids and clears that preset's own flag. The view model's
        /// IsModified and snapshot are left unchanged.
        /// </summary>
        internal void SavePreset(PresetViewModel presetViewModel)
        {
            if (presetViewModel is DefaultPresetViewModel) return;

            var presetInfo = new PresetInfo(presetViewModel.Name, presetViewModel.LoadedAddonPublishedIds);
            _presetManager.SavePreset(presetInfo);

            presetViewModel.IsModified = false;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Copies the currently loaded ids into the active preset before writing it. Afterwards
        /// both flags are cleared and the snapshot is retaken.
        /// </summary>
        private void SaveActivePreset()
        {
            if (ActivePreset is DefaultPresetViewModel) return;

            UpdatePresetFromActive(ActivePreset);

            var pi = new PresetInfo(ActivePreset.Name, ActivePreset.LoadedAddonPublishedIds);
            _presetManager.SavePreset(pi);

            ActivePreset.IsModified = false;
            IsModified = false;
            ClearIsModified();
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Captures the currently loaded ids in a temporary default preset and stores them as the
        /// default preset that InitializePresetsAsync reads on the next start.
        /// </summary>
        private void SaveDefaultPreset()
        {
            var dpvm = new DefaultPresetViewModel(this);
            UpdatePresetFromActive(dpvm);

            var presetInfo = new PresetInfo("dummy", dpvm.LoadedAddonPublishedIds);
            _presetManager.SaveDefaultPreset(presetInfo);
        }

        private void UpdatePresetFromActive(PresetViewModel presetViewModel)
        {
            var addons = ListIdsForSelectedAddons();
            presetViewModel.LoadedAddonPublishedIds.SetRange(addons);
        }

        private IEnumerable<IAddonIdentifier> ListIdsForSelectedAddons()
        {
            return _loadManager.GetLoadedExtensions();
        }

        /// <summary>
        /// Saving is enabled only when the loaded addons differ from the snapshot and a named
        /// preset is active.
        /// </summary>
        private bool CanSaveActivePreset()
        {
            return IsModified && !(ActivePreset is DefaultPresetViewModel);
        }

        /// <summary>
        /// Hides other controls, opens the save-as box and refreshes validity. Setting the focus
        /// flag to false and then true makes it change each time the box opens, even if it was
        /// already true.
        /// </summary>
        private void SaveActivePresetAsNew()
        {
            HideActiveControls();
            SaveAsVisible = true;
            NotifyPropertyChanged("SaveAsNewNameIsValid");
            SaveAsNewPresetApplyCommand.Update();
            IsTextBoxFocused = false;
            IsTextBoxFocused = true;
        }

        /// <summary>
        /// Clearing the name goes through its setter, which re-runs validation and the Apply
        /// command update.
        /// </summary>
        internal void HideActiveControls()
        {
            SaveAsVisible = false;
            SaveAsNewName = "";
            foreach (var p in Presets) p.EditMode = EditMode.ReadOnly;
        }

        /// <summary>
        /// An existing preset is found by exact, case-sensitive name, and replacing it needs the
        /// user's confirmation. When replacing, its ids become the loaded ones before it is saved
        /// and activated. Otherwise a new preset is saved, added and activated.
        /// </summary>
        private void ApplySave()
        {
            var other = Presets.FirstOrDefault(t => t.Name == SaveAsNewName);
            if (other != null && ModernMessageBox.Show(null, Strings.PresetsViewModel_Question_AllowOverride_Body, Strings.PresetsViewModel_Question_AllowOverride_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            if (other != null)
            {
                other.LoadedAddonPublishedIds.Clear();
                other.LoadedAddonPublishedIds.AddRange(ListIdsForSelectedAddons());

                SavePreset(other);
                ActivatePresetAsync(other);
            }
            else
            {
                var pi = new PresetInfo(SaveAsNewName, ListIdsForSelectedAddons()); 
                _presetManager.SavePreset(pi);
                ActivatePresetAsync(AddPresetViewModelFromInfo(pi));
            }
            IsModified = false;
            ClearIsModified();
            CommandManager.InvalidateRequerySuggested();

            SaveAsVisible = false;
        }

        /// <summary>
        /// Apply is enabled only while PresetNameErrorHandling accepts the typed name against the
        /// existing presets.
        /// </summary>
        private bool CanApplySave()
        {
            return PresetNameErrorHandling.CheckNameIsValid(SaveAsNewName, Presets);
        }

        /// <summary>
        /// The typed name is kept here; it is cleared when the box is next opened, because
        /// SaveActivePresetAsNew calls HideActiveControls.
        /// </summary>
        private void CancelSave()
        {
            SaveAsVisible = false;
        }
    }
}
