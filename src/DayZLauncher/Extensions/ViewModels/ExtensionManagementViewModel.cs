/*
 * Keeps the mod management screen's two lists, loaded mods and available mods, in step with the
 * extension manager and the load manager. When the extension list changes, a private collection of
 * ExtensionViewModel wrappers is updated. Load-order changes, dependency changes, start events and
 * filter edits call RefreshExtensionsView, which starts a 50 ms one-shot timer, so bursts of
 * changes lead to one RefreshExtensionsViewCore run on the UI context. That run splits the
 * wrappers into Loaded (in load-manager order) and Available (sorted by display name), applies the
 * text filter, and updates the status flags and the location hints for mods that share a name. The
 * commands load, unload or toggle all mods, add local folders, open the workshop and import or
 * export mod lists, and all loading goes through LoadWithDependencies2, which previews the
 * dependency chain and may ask the user which extra mods to load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.ViewModels;
using Launcher.Views;
using Microsoft.Win32;
using SharedResources;
using SharedResources.Mvvm;
using SharedResources.Win32.FileDialogs;
using Utils;
using Utils.Collections;
using Utils.Threading;

namespace Launcher.Extensions.ViewModels
{
    internal class ExtensionManagementViewModel : ViewModel, IExtensionManagementViewModel
    {
        private static readonly log4net.ILog Logger = LoggerUtils.CreateForCurrentClass();
        /// <summary>
        /// RefreshExtensionsViewCore uses this comparer to decide whether the displayed lists
        /// already match the newly computed ones, so an unchanged list is not rewritten.
        /// </summary>
        private static readonly DetailExtensionViewModelComparerer DetailExtensionViewModelComparerer = new DetailExtensionViewModelComparerer();
        private readonly ExtensionListSharer _extensionListSharer;
        /// <summary>
        /// Holds every wrapper the screen knows about, one for each ExtensionInfo the extension
        /// manager reports. Loaded and Available are filled only from a snapshot of this collection
        /// during a refresh.
        /// </summary>
        private readonly ObservableCollection<ExtensionViewModel> _extensionViewModels;
        private readonly LauncherViewModel _launcherViewModel;
        /// <summary>
        /// This is the one-shot debounce timer. It is null only when the parameterless constructor
        /// was used, and in that case RefreshExtensionsView refreshes synchronously.
        /// </summary>
        private readonly Timer _refreshTimer;
        private readonly Steam.ILauncherSteamFacade _steamFacade;
        private readonly IContext _uiContext;

        private readonly ILoadedExtensionsManager _loadManager;
        private readonly IDependencyManager _dependencyManager;
        private readonly IParametersViewModel _parametersViewModel;


        private ModListStatus _availableListStatus;
        private string _filterText;
        private bool _hasAvailableMods;
        private bool _hasLoadedMods;
        private bool _isAllLoaded;
        private bool _isAvailableMods;
        private bool _isNoneLoaded;
        private bool _isSomeLoaded;
        private ModListStatus _loadedListStatus;

        /// <summary>
        /// Set by RefreshExtensionsViewCore: Empty when no mod is loaded, FilteredOut when loaded
        /// mods exist but the filter hides all of them, and Full otherwise.
        /// </summary>
        public ModListStatus LoadedListStatus
        {
            get => _loadedListStatus;
            private set => SetValue(ref _loadedListStatus, value);
        }

        public ModListStatus AvailableListStatus
        {
            get => _availableListStatus;
            private set => SetValue(ref _availableListStatus, value);
        }

        public string FilterText
        {
            get => _filterText;
            set
            {
                // SetValue reports whether the value actually changed, and only a real change
                // schedules a re-filter. IsFilterActive has no setter of its own, so its change
                // notification is raised here by hand.
                if (SetValue(ref _filterText, value))
                {
                    RefreshExtensionsView();
                    NotifyPropertyChanged(nameof(IsFilterActive));
                }
            }
        }

        /// <summary>
        /// Whitespace-only text counts as no filter, which matches ExtensionFilterFnc letting every
        /// mod through in that case.
        /// </summary>
        public bool IsFilterActive => !string.IsNullOrWhiteSpace(_filterText);

        public IExtensionManager ExtensionManager { get; set; }

        /// <summary>
        /// The setter raises no notification, so RefreshExtensionsViewCore raises HasMods
        /// explicitly after assigning it.
        /// </summary>
        public bool HasMods { get; set; }

        public NonUIObservableCollection<ExtensionViewModel> Loaded { get; private set; }
        public NonUIObservableCollection<ExtensionViewModel> Available { get; private set; }

        public bool IsAvailableMods
        {
            get => _isAvailableMods;
            set => SetValue(ref _isAvailableMods, value);
        }

        internal Steam.ILauncherSteamFacade SteamFacade => _steamFacade;

        internal IDialogService DialogService { get; private set; }

        private IAppSettings AppSettings { get; set; }

        internal ILocalExtensionStorage LocalExtensionStorage { get; set; }

        public ExtensionListSharer ExtensionListSharer => _extensionListSharer;

        /// <summary>
        /// Leaves the injected services, the collections and the refresh timer unset. Only the lock
        /// field below is initialised.
        /// </summary>
        protected internal ExtensionManagementViewModel()
        {
        }

        /// <summary>
        /// Held by LoadWithDependencies2 while a dependency dialog is open, so concurrent load
        /// requests wait for the current dialog instead of opening a second one.
        /// </summary>
        private readonly AsyncLock _key = new AsyncLock();

        public ExtensionManagementViewModel(
            [NotNull] IExtensionManager extensionManager,
            [NotNull] Steam.ILauncherSteamFacade steamFacade,
            [NotNull] LauncherViewModel launcherViewModel,
            [NotNull] IContext uiContext,
            [NotNull] IAppSettings appSettings,
            [NotNull] ILocalExtensionStorage localExtensionStorage,
            [NotNull] IDialogService dialogService,
            [NotNull] ILoadedExtensionsManager loadManager,
            [NotNull] IDependencyManager dependencyManager,
            [NotNull] IParametersViewModel parametersViewModel)
        {
            if (extensionManager == null) throw new ArgumentNullException(nameof(extensionManager));
            if (steamFacade == null) throw new ArgumentNullException(nameof(steamFacade));
            if (launcherViewModel == null) throw new ArgumentNullException(nameof(launcherViewModel));
            if (uiContext == null) throw new ArgumentNullException(nameof(uiContext));
            if (appSettings == null) throw new ArgumentNullException(nameof(appSettings));
            if (localExtensionStorage == null) throw new ArgumentNullException(nameof(localExtensionStorage));
            if (dialogService == null) throw new ArgumentNullException(nameof(dialogService));
            if (loadManager == null) throw new ArgumentNullException(nameof(loadManager));
            if (dependencyManager == null) throw new ArgumentNullException(nameof(dependencyManager));
            if (parametersViewModel == null) throw new ArgumentNullException(nameof(parametersViewModel));

            Loaded = new NonUIObservableCollection<ExtensionViewModel>();
            Available = new NonUIObservableCollection<ExtensionViewModel>(NonUIObservableCollectionMode.Threadsafe);

            _extensionViewModels = new ObservableCollection<ExtensionViewModel>();
            _steamFacade = steamFacade;
            _launcherViewModel = launcherViewModel;
            _extensionListSharer = new ExtensionListSharer(extensionManager, steamFacade, loadManager);
            _uiContext = uiContext;

            // Download progress events are matched to a wrapper by Steam publish id in
            // SteamUgcManagerOnUgcDownloadProgressChanged.
            _launcherViewModel.SteamUgcManager.UgcDownloadProgressChanged += SteamUgcManagerOnUgcDownloadProgressChanged;
            _loadManager = loadManager;
            _loadManager.LoadedExtensionsListChanged += OnLoadedExtensionsOnCollectionChanged;

            _dependencyManager = dependencyManager;
            _parametersViewModel = parametersViewModel;
            // Dependency changes may be raised off the UI thread, so the refresh request is queued
            // onto the UI context without waiting for it.
            _dependencyManager.DependencyChanged += (sender, args) => { uiContext.InvokeAsync(RefreshExtensionsView); };

            ExtensionManager = extensionManager;

            ExtensionManager.Started += (sender, args) => { uiContext.InvokeAsync(RefreshExtensionsView); };

            // Mirrors each extension list change into _extensionViewModels on the thread that
            // raised it. Add wraps each new ExtensionInfo. Remove drops the wrappers whose
            // ExtensionInfo is among the removed items. Any other action, such as Reset, Replace
            // or Move, rebuilds the whole collection from ObservableExtensions.
            ExtensionManager.ExtensionsListChanged += (sender, args) =>
            {
                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (var extensionInfo in args.NewItems.OfType<ExtensionInfo>())
                        {
                            _extensionViewModels.Add(new ExtensionViewModel(extensionInfo, this, loadManager, _dependencyManager, _parametersViewModel));
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // This is a deferred query over OldItems, so it is enumerated again for
                        // each wrapper that RemoveWhere tests.
                        var removed = args.OldItems.OfType<ExtensionInfo>();
                        _extensionViewModels.RemoveWhere(t => removed.Contains(t.ExtensionInfo));
                        break;
                    default:
                        _extensionViewModels.Clear();
                        foreach (var extensionInfo in ExtensionManager.ObservableExtensions)
                        {
                            _extensionViewModels.Add(new ExtensionViewModel(extensionInfo, this, loadManager, _dependencyManager, _parametersViewModel));
                        }
                        break;
                }
                // Invoke blocks the raising thread only until the refresh has been scheduled. The
                // refresh itself still waits for the timer.
                _uiContext.Invoke(RefreshExtensionsView);
            };

            DialogService = dialogService;
            AppSettings = appSettings;
            LocalExtensionStorage = localExtensionStorage;

            // AutoReset is false, so each Start produces at most one Elapsed. Timer events arrive
            // on a pool thread, which is why the handler marshals RefreshExtensionsViewCore onto
            // the UI context.
            _refreshTimer = new Timer(50) {AutoReset = false};
            _refreshTimer.Elapsed += (sender, args) => { uiContext.Invoke(RefreshExtensionsViewCore); };

            InitializeCommands();
        }

        public ICommand ClearFilterCommand { get; private set; }
        public ICommand AddLocalMod { get; private set; }
        public ICommand LoadAllModsCommand { get; private set; }
        public ICommand UnloadAllModsCommand { get; private set; }
        public ICommand ExportListOfModsToFile { get; private set; }
        public ICommand ImportListOfModsFromFile { get; private set; }
        public ICommand ToggleAllCommand { get; private set; }
        public ICommand AddSteamWorkshopMod { get; private set; }

        public bool HasLoadedMods
        {
            get => _hasLoadedMods;
            set => SetValue(ref _hasLoadedMods, value);
        }

        public bool HasAvailableMods
        {
            get => _hasAvailableMods;
            set => SetValue(ref _hasAvailableMods, value);
        }

        public bool IsAllLoaded
        {
            get => _isAllLoaded;
            set => SetValue(ref _isAllLoaded, value);
        }

        public bool IsNoneLoaded
        {
            get => _isNoneLoaded;
            set => SetValue(ref _isNoneLoaded, value);
        }

        public bool IsSomeLoaded
        {
            get => _isSomeLoaded;
            set => SetValue(ref _isSomeLoaded, value);
        }

        /// <summary>
        /// Returns the load manager's position for the wrapper's identifier. No lookup happens in
        /// the local lists.
        /// </summary>
        public int LoadedExtensionsIndexOf(ExtensionViewModel evm) => _loadManager.GetLoadOrder(evm.Identifier);
        public bool IsLoaded(ExtensionViewModel evm) => _loadManager.IsLoaded(evm.Identifier);

        /// <summary>
        /// Joins the load manager's loaded identifiers with wrappers that have a local name, so the
        /// result keeps load order. Loaded identifiers with no such wrapper are skipped. With no
        /// extension manager the result is an empty list.
        /// </summary>
        public IList<LoadedModItem> GetLoadedMods()
        {
            if (ExtensionManager == null) return new List<LoadedModItem>();
            var extVMs = _extensionViewModels
                .Where(extVm => extVm != null && extVm.LocalName != null);
            return _loadManager.LoadedExtensions
                .Join(extVMs, id => id, t => t.Identifier, (l, r) => new LoadedModItem(r.DisplayName, r.LocalName)).ToList();
        }

        /// <summary>
        /// Finds the first Steam-backed wrapper whose publish id matches the event and pushes done
        /// and total to it on the UI context. Events for unknown ids are ignored.
        /// </summary>
        private void SteamUgcManagerOnUgcDownloadProgressChanged(object sender, UgcDownloadProgressArgs e)
        {
            var ext = _extensionViewModels
                .Where(t => t.Identifier is SteamAddonIdentifier).FirstOrDefault(t => ((SteamAddonIdentifier)t.Identifier).PublishId == e.PublishedId);

            if (ext != null)
            {
                _uiContext.Invoke(() => ext.UpdateProgress(e.Progress.Done, e.Progress.Total));
            }
        }

        private void OnLoadedExtensionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            _uiContext.InvokeAsync(RefreshExtensionsView);
        }

        private void InitializeCommands()
        {
            // When the timer exists, this call only schedules a refresh, so IsAllLoaded below
            // still holds the value from the last completed refresh.
            ToggleAllCommand = new RelayCommand(async () =>
            {
                RefreshExtensionsView();
                if (IsAllLoaded)
                {
                    _loadManager.UnloadAll();
                }
                else
                {
                    // Loading is interrupted when an integrity check reports mods that need
                    // reloading, or when any mod is neither installed nor corrupted. Otherwise
                    // everything is loaded with its dependencies.
                    var hasModsToReload = ExtensionManager.CheckExtensionIntegrityOfAll();
                    var allMods = ExtensionManager.ObservableExtensions.ToList();
                    var someModsAreMissing = allMods.Any(t => !t.IsInstalled && !t.IsCorrupted());

                    if (hasModsToReload|| someModsAreMissing)
                    {
                        // Each mod is checked again individually, so the dialog's Setup sees the
                        // current state. A dialog result other than LoadAvailable or UnloadAll
                        // leaves the load state unchanged.
                        foreach (var extensionInfo in allMods) ExtensionManager.CheckExtensionIntegrity(extensionInfo);
                        var viewModel = new ModsNotLoadableMessageBoxViewModel();
                        var modsWindow = new ModsNotLoadableMessageBox(viewModel);
                        viewModel.Setup(allMods);
                        modsWindow.ShowDialog();
                        switch (viewModel.NotReadyItemActionResult)
                        {
                            case NotReadyForLoadActionResult.LoadAvailable:
                                await LoadAllWithDependencies();
                                break;
                            case NotReadyForLoadActionResult.UnloadAll:
                                _loadManager.UnloadAll();
                                break;
                        }
                    }
                    else
                    {
                        await LoadAllWithDependencies();
                    }                    
                }
                // A second refresh request covers whatever the load or unload above changed.
                RefreshExtensionsView();
            });

            LoadAllModsCommand = new RelayCommand(async () =>
            {
                await LoadAllWithDependencies();
            });

            UnloadAllModsCommand = new RelayCommand(() => { _loadManager.UnloadAll(); });

            // Opens the workshop either through the Steam client protocol or in a browser,
            // depending on the user setting.
            AddSteamWorkshopMod = new RelayCommand(() =>
            {
                if (Properties.Settings.Default.UseSteamClientInsteadOfBrowser)
                {
                    Components.DayZSteamProtocolCommands.OpenGameworkshop();
                    return;
                }

                BrowserUtils.TryOpenUrl(Configuration.Config.WorkshopWithModsUrl);
            });

            // The parameter may supply the folders as a string array. When it is missing or empty,
            // a multi-select folder dialog asks for them, and cancelling it ends the command.
            AddLocalMod = new RelayCommand<object>(p =>
            {
                var folders = p as string[];
                if (folders == null || folders.Length == 0)
                {
                    var folderBrowser = new OpenFolderDialog(Guid.Parse("A530453D-6A72-471B-0001-106FC9DF1100")) { MultiSelect = true, ForceOldDialog = AppSettings.ApplicationSettings.UseOldFolderSelectionDialog };
                    // A failure while reading or checking the last-used directory is only logged,
                    // and the dialog then opens at its default location.
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(AppSettings.ApplicationSettings.AddLocalModLastUsedDirectory) &&
                            System.IO.Directory.Exists(AppSettings.ApplicationSettings.AddLocalModLastUsedDirectory))
                            folderBrowser.InitialFolder = AppSettings.ApplicationSettings.AddLocalModLastUsedDirectory;
                    }
                    catch (Exception exception)
                    {
                        Logger.Warn(exception);
                    }

                    var owner = Application.Current.MainWindow;
                    if (folderBrowser.ShowDialog(owner) != true) return;
                    folders = folderBrowser.SelectedFolders.ToArray();
                }

                try
                {
                    // The importer returns one result for each folder. Corrupted results go to the
                    // Corrupted list with display text, OK results go to Added, and any other
                    // result kind is not listed.
                    var results = new SmartLocalModImporter(AppSettings, LocalExtensionStorage).AddLocalModsFromPaths(folders);
                    var modAddResultViewModel = new LocalModAddResultViewModel();
                    modAddResultViewModel.Folders.AddRange(folders);
                    foreach (var result in results)
                    {
                        var corruptedResult = result.CheckResult as ModCorruptedResult;
                        if (corruptedResult != null)
                        {
                            // Item1 becomes the main corruption message and Item2 the secondary
                            // line under it.
                            var corrution = ModCorruptionViewHelper.ConvertModCorruptionToDisplayString(corruptedResult);
                            modAddResultViewModel.Corrupted.Add(new LocalModAddResultItemViewModel()
                            {
                                ModName = ExtensionFactory.GetModNameFromFolderName(result.DirectoryInfo.Name),
                                FullPath = result.DirectoryInfo.FullName,
                                CorruptionMessage = corrution.Item1,
                                CorruptionMessageSub = corrution.Item2
                            });
                        }
                        else if (result.CheckResult is ModOkResult)
                        {
                            modAddResultViewModel.Added.Add(new LocalModAddResultItemViewModel()
                            {
                                ModName = ExtensionFactory.GetModNameFromFolderName(result.DirectoryInfo.Name),
                                FullPath = result.DirectoryInfo.FullName
                            });
                        }                        
                    }

                    // The summary window appears only when at least one folder was corrupted.
                    // Successful additions alone show nothing.
                    if (modAddResultViewModel.Corrupted.Any())
                    {
                        var window = new AddLocalModsResultMessageBox()
                        {
                            DataContext = modAddResultViewModel
                        };

                        window.ShowDialog();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    ModernMessageBox.Show(MessageBoxTemplates.AddLocalMods_Exception);
                }
            });

            // Clearing goes through the FilterText setter, so the usual refresh and IsFilterActive
            // notification follow.
            ClearFilterCommand = new RelayCommand(() => FilterText = "");

            ExportListOfModsToFile = new RelayCommand(ExportListOfModsToFileExecute);

            ImportListOfModsFromFile = new RelayCommand(async () => { await ImportListOfModsFromFileAsync(); });
        }

        private void ExportListOfModsToFileExecute()
        {
            ExtensionListSharer.ExportListOfModsToFileExecute();
        }

        /// <summary>
        /// The chosen file is read in full. If it parses as a preset with a non-blank name, it is
        /// imported as a preset. Otherwise the same text is imported as a plain list of mods.
        /// </summary>
        private async Task ImportListOfModsFromFileAsync()
        {
            // Configure open file dialog box
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() != true) return;

            // Open document
            if (!System.IO.File.Exists(dialog.FileName)) return;
            var fileContent = System.IO.File.ReadAllText(dialog.FileName);
            var presetTransferInfo = _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer
                .TryLoadPresetFromFile(fileContent);

            if (presetTransferInfo != null && !string.IsNullOrWhiteSpace(presetTransferInfo.PresetName))
                await _launcherViewModel.PresetsViewModel.ImportPresetAsync(presetTransferInfo);
            else
                await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer
                    .ImportListOfModsFromTextAsync(fileContent);
        }

        /// <summary>
        /// Debounced entry point for all refresh requests. It runs the core refresh directly only
        /// when no timer exists.
        /// </summary>
        private void RefreshExtensionsView()
        {
            if (_refreshTimer != null)
            {
                _refreshTimer.Start();
                return;
            }
            RefreshExtensionsViewCore();
        }

        /// <summary>
        /// This is async void, so a caller such as the timer's Invoke regains control at the first
        /// await, while the rest continues later on the UI context. The wrappers are copied first
        /// because extension list events can change _extensionViewModels during those awaits.
        /// </summary>
        private async void RefreshExtensionsViewCore()
        {
            Logger.Info("RefreshExtensionsView");
            var extensionsTempCopy = _extensionViewModels.ToArray();

            HasMods = extensionsTempCopy.Any();
            NotifyPropertyChanged(nameof(HasMods));

            var loaded = _loadManager.GetLoadedExtensions().ToList();

            // Example: with wrappers A, B and C and loaded [A, B], IsAllLoaded is false,
            // IsNoneLoaded is false and IsSomeLoaded is true.
            IsAllLoaded = loaded.Count > 0 && extensionsTempCopy.All(a => loaded.Contains(a.Identifier));
            IsNoneLoaded = loaded.Count == 0 || extensionsTempCopy.All(a => !loaded.Contains(a.Identifier));
            IsSomeLoaded = loaded.Count > 0 && extensionsTempCopy.Any(a => loaded.Contains(a.Identifier));

            // The current contents are captured before notifications are suppressed, so they can
            // be diffed against the new lists.
            var currentAvailable = Available.ToList();
            var currentLoaded = Loaded.ToList();
            // Notifications stay suppressed for the whole rebuild and are resumed together at the
            // end, so bound views see the finished lists.
            Loaded.SuppressNotifications();
            Available.SuppressNotifications();
            // Refresh loaded/available collections

            var newLoaded = loaded.Select(identifier => extensionsTempCopy.FirstOrDefault(t => Equals(t.Identifier, identifier))).Where(t => t != null).ToList();
            // newLoaded follows the load manager's order and drops loaded identifiers that have no
            // wrapper. Filtering happens after the order is set.
            var newLoadedFiltered = newLoaded.Where(ExtensionFilterFnc).ToList();

            var changed = false;

            // Loaded is replaced wholesale when either the count or the element sequence differs.
            // The sequence comparison runs on a pool thread.
            if (currentLoaded.Count != newLoadedFiltered.Count || !await Task.Run(() => currentLoaded.SequenceEqual(newLoadedFiltered, DetailExtensionViewModelComparerer)))
            {
                Loaded.SetRange(newLoadedFiltered);
                changed = true;
            }



            // Available is built from every wrapper that is not loaded, ignoring the filter, and
            // is sorted by DisplayName. The unfiltered count is what decides the Empty status
            // below.
            var newAvailable = extensionsTempCopy.Except(newLoaded).OrderBy(t => t.DisplayName).ToList();
            var newAvailableFiltered = newAvailable.Where(ExtensionFilterFnc).ToList();

            // Available is patched rather than reset: stale wrappers are removed, then new ones
            // are inserted at their target index in ascending order, so each index is valid when
            // used. Example: from [A, C] to [A, B, C, D], B goes in at 1 and D at 3.
            if (currentAvailable.Count != newAvailableFiltered.Count || !await Task.Run(() => currentAvailable.SequenceEqual(newAvailableFiltered, DetailExtensionViewModelComparerer)))
            {
                var except1 = currentAvailable.Except(newAvailableFiltered);
                var except2 = newAvailableFiltered.Except(currentAvailable);

                foreach (var extensionViewModel in except1)
                {
                    Available.Remove(extensionViewModel);
                }

                foreach (var extensionViewModel in except2.OrderBy(t => newAvailableFiltered.IndexOf(t)))
                {
                    Available.Insert(newAvailableFiltered.IndexOf(extensionViewModel), extensionViewModel);
                }
                changed = true;
            }

            // Both flags reflect the filtered list, so they are false when the filter hides every
            // available mod.
            IsAvailableMods = Available.Any();
            HasAvailableMods = Available.Any();
            HasLoadedMods = Loaded.Any();

            // Empty takes precedence over FilteredOut: it reflects the unfiltered list, while
            // FilteredOut means the filter alone hid everything.
            if (newAvailable.Count == 0) AvailableListStatus = ModListStatus.Empty;
            else if (newAvailableFiltered.Count == 0) AvailableListStatus = ModListStatus.FilteredOut;
            else AvailableListStatus = ModListStatus.Full;

            if (newLoaded.Count == 0) LoadedListStatus = ModListStatus.Empty;
            else if (newLoadedFiltered.Count == 0) LoadedListStatus = ModListStatus.FilteredOut;
            else LoadedListStatus = ModListStatus.Full;

            // Location hints are recomputed only when a list actually changed, and only over the
            // wrappers currently shown. A failure here is logged and notifications are still
            // resumed.
            if (changed)
            {
                try
                {
                    UpdateLocationHints(Loaded.Concat(Available).ToList());
                }
                catch (Exception exception)
                {
                    Logger.Warn(exception);
                }
            }

            Loaded.ResumeNotifications();
            Available.ResumeNotifications();
        }

        /// <summary>
        /// Matches the filter as a case-insensitive substring of DisplayName under invariant
        /// culture. A blank filter passes every mod, and a blank name fails any non-blank filter.
        /// Example: "expan" matches "Expansion".
        /// </summary>
        private bool ExtensionFilterFnc(ExtensionViewModel extensionViewModel)
        {
            if (string.IsNullOrWhiteSpace(_filterText))
                return true;
            if (string.IsNullOrWhiteSpace(extensionViewModel.DisplayName))
                return false;
            return extensionViewModel.DisplayName.IndexOf(_filterText,
                StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        private void UpdateLocationHints(List<ExtensionViewModel> extensionViewModels)
        {
            var changed= new HashSet<ExtensionViewModel>();

            foreach (var extViewModel in extensionViewModels)
            {
                var sameNamed = extensionViewModels.Where(p => p.DisplayName == extViewModel.DisplayName).ToList();
                if (sameNamed.Count > 1)
                {
                    foreach (var sameNamedViewModel in sameNamed.Where(t => t.ExtensionInfo.FileSystemObject is System.IO.DirectoryInfo).ToList())
                    {
                        // Counts the distinct folder names across the whole same-name group. Any
                        // count other than one selects the folder-name hint.
                        var distinctNames = sameNamed.Select(t => (((System.IO.DirectoryInfo)t.ExtensionInfo.FileSystemObject).Name)).Distinct().Count();
                        var distinctNamesM = distinctNames != 1;
                        var directory = sameNamedViewModel.ExtensionInfo.FileSystemObject as System.IO.DirectoryInfo;
                        if (directory != null)
                        {
                            var asSteamStorage = sameNamedViewModel.ExtensionInfo?.StorageInfo as SteamStorageInfo;
                            if (asSteamStorage != null && asSteamStorage.InSitu)
                            {
                                sameNamedViewModel.LocationHint = $"({Strings.ModSource_Steam})";
                            } else if (distinctNamesM)
                            {
                                sameNamedViewModel.LocationHint = $"({directory.Name})";
                            }
                            else if (directory.Parent != null)
                            {
                                sameNamedViewModel.LocationHint = $"(from {directory.Parent.Name})";
                            }

                            // The outer wrapper is recorded, which exempts it from the reset below
                            // once its group has a directory-backed member.
                            changed.Add(extViewModel);
                        }
                    }
                }
            }

            // Every wrapper not recorded above gets its hint cleared, so a hint disappears when
            // its duplicate is gone.
            var beChanged = extensionViewModels.Except(changed).ToList();
            foreach (var extensionViewModel in beChanged)
            {
                extensionViewModel.LocationHint = "";
            }
        }

        /// <summary>
        /// Loads only when the result is SubscribeAll, putting the chosen dependencies ahead of the
        /// originators. NothingToSolve and any other result load nothing.
        /// </summary>
        public async Task LoadWithDependencies(IList<IAddonIdentifier> originators)
        {
            var task = await LoadWithDependencies2(originators);


            if (task.Item2 == DependencyLoadViewModelResult.SubscribeAll)
            {
                _loadManager.LoadExtensions((task.Item1 ?? Enumerable.Empty<IAddonIdentifier>()).Concat(originators).ToList());
            }
        }

        /// <summary>
        /// Returns the download fraction from 0 to 1. Non-Steam mods, unknown items and totals that
        /// are missing or not positive give 0. Example: 25 of 100 bytes gives 0.25.
        /// </summary>
        public double GetDownloadProgress(ExtensionInfo extensionInfo)
        {
            if (! (extensionInfo.Identifier is SteamAddonIdentifier)) return 0;
            var addonIdentifier = (SteamAddonIdentifier)extensionInfo.Identifier;
            var ugcItem = _launcherViewModel.SteamUgcManager.UgcItemsList.FirstOrDefault(t => t.PublishedId == addonIdentifier.PublishId);
            if (ugcItem == null || ugcItem.TotalSize.GetValueOrDefault() <= 0) return 0;
            return (double) ugcItem.DownloadedSize / ugcItem.TotalSize.GetValueOrDefault();
        }

        public async Task<Tuple<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>> LoadWithDependencies2(IList<IAddonIdentifier> originators)
        {
            DependencyLoadViewModel _currentDependencyLoadViewModel = null;

            // Returns a null list with NothingToSolve, which makes both callers load nothing.
            var noDo = Lazy.Create(() => Tuple.Create<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>(null, DependencyLoadViewModelResult.NothingToSolve));
            // Returns a null list with SubscribeAll. Callers treat the null list as empty, so only
            // the originators are loaded.
            var noDo2 = Lazy.Create(() => Tuple.Create<IEnumerable<IAddonIdentifier>, DependencyLoadViewModelResult>(null, DependencyLoadViewModelResult.SubscribeAll));

            // The chain is previewed on a pool thread against a copy of the currently loaded
            // identifiers, as if the originators were being added.
            var depedencies = await Task.Run(() => _dependencyManager.PreviewDependencyChain(originators, 
                ChangeType.Add, null, new List<IAddonIdentifier>(_loadManager.LoadedExtensions)));

            if (!depedencies.MissingNodes.Any() && !depedencies.AvailableForLoad.Any())
            {
                    return noDo2.Value;
            }

            // The view model is disposed when the method returns, including the early returns from
            // inside the lock.
            using (var dependencyLoadViewModel = new DependencyLoadViewModel(originators, depedencies.AllDependencies, _steamFacade, ExtensionManager, _loadManager))
            {
                var wnd = Application.Current.MainWindow;
                wnd.Cursor = Cursors.AppStarting;
                // The app-starting cursor shows while ForceLoad2 runs on a pool thread.
                // ConfigureAwait(true) brings the method back to the UI thread, where the cursor
                // can be restored and the window shown.
                await Task.Run(() => dependencyLoadViewModel.ForceLoad2()).ConfigureAwait(true);
                wnd.Cursor = Cursors.Arrow;
                if (dependencyLoadViewModel.ShouldBeDisplayed)
                {
                    if (_currentDependencyLoadViewModel != null)
                    {
                        var first = _currentDependencyLoadViewModel.RequiredExtensions.Select(t => t.Identifier)
                            .ToHashSet();
                        var second = dependencyLoadViewModel.RequiredExtensions.Select(t => t.Identifier)
                            .ToHashSet();

                        if (first.IsSupersetOf(second))
                        {
                            return noDo.Value;
                        }
                    }

                    // The lock is held across the awaited dialog, so a concurrent call queues here
                    // until the user closes the current dialog.
                    using (await _key.LockAsync())
                    {

                        _currentDependencyLoadViewModel = dependencyLoadViewModel;
                        if (!dependencyLoadViewModel.ShouldBeDisplayed)
                        {
                            return noDo.Value;
                        }

                        var dependencyLoadWindow = new DependencyLoadWindow(dependencyLoadViewModel);
                        await DialogService.ShowDialog(dependencyLoadWindow, () => { });

                        // This is a deferred query: the checked identifiers are read when the
                        // caller enumerates it, not at this point.
                        var changed = dependencyLoadViewModel.RequiredExtensions.Where(t => t.IsChecked).Select(t => t.Identifier);
                        var result = dependencyLoadViewModel.Result;

                        return Tuple.Create(changed, result);
                    }
                     
                }

                // When no dialog is needed, every required identifier is returned with
                // SubscribeAll, so callers load them all.
                return Tuple.Create(dependencyLoadViewModel.RequiredExtensions.Select(t => t.Identifier), DependencyLoadViewModelResult.SubscribeAll);
            }
        }

        /// <summary>
        /// Uses every known extension as an originator. Union puts the originators first and drops
        /// any dependency that already appears among them.
        /// </summary>
        public async Task LoadAllWithDependencies()
        {
            var originators = ExtensionManager.ObservableExtensions.Select(st => st.Identifier).ToList();
            var task = await LoadWithDependencies2(originators);

            if (task.Item2 == DependencyLoadViewModelResult.SubscribeAll)
            {
                _loadManager.LoadExtensions(originators.Union(task.Item1 ?? Enumerable.Empty<IAddonIdentifier>()).ToList());
            }
        }

        public void Unload(ExtensionInfo extension)
        {
            _loadManager.Unload(extension);
        }

        public void Change(ExtensionInfo movedExtension, ExtensionInfo targetExtension)
        {
            _loadManager.Change(movedExtension, targetExtension);
        }
    }
}
