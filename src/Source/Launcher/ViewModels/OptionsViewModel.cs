/*
 * Backs the launcher's options screen, which covers two jobs: moving the Steam mods folder and
 * managing the folders that local extension storage watches. Moving a folder goes through
 * SwitchFolder. It validates the target with a DirectoryTransferHelper, asks for confirmation,
 * saves a transfer request and offers a restart. UpdateModStoragePathProperties then reloads the
 * pending folder from the helper's saved data and the current folder from the settings. Watched
 * folders are copied into WatchedPaths and refreshed whenever the storage's Watchers collection
 * changes, so the commands only call the storage and never edit the list themselves. Displayed
 * should be called each time the screen is shown so the path properties reflect saved state.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Launcher.Extensions;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    internal class OptionsViewModel : ViewModel
    {
        #region Static

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        #endregion Static

        /// <summary>
        /// Pending mods folder, read from the transfer helper's saved data; it differs from the
        /// current folder only while a move is awaiting a restart.
        /// </summary>
        private readonly NotifyingProperty<string> SteamModsParentFolderProperty =
            N.Create<string>("SteamModsParentFolder", null);

        public string SteamModsParentFolder
        {
            get { return GetValue(SteamModsParentFolderProperty); }
            set { SetValue(SteamModsParentFolderProperty, value, false); }
        }

        /// <summary>
        /// Mods folder in use now, taken from the storage settings' ModFolder.
        /// </summary>
        private readonly NotifyingProperty<string> CurrentSteamModsParentFolderProperty =
            N.Create<string>("CurrentSteamModsParentFolder", null);

        public string CurrentSteamModsParentFolder
        {
            get { return GetValue(CurrentSteamModsParentFolderProperty); }
            set { SetValue(CurrentSteamModsParentFolderProperty, value, false); }
        }

        /// <summary>
        /// True only when both folders are non-blank and differ after NormalizePath, for example
        /// pending "D:\Mods" against current "C:\Game".
        /// </summary>
        private readonly NotifyingProperty<bool> SteamModsFolderChangeRequestedProperty =
            N.Create<bool>("SteamModsFolderChangeRequested", false);

        public bool SteamModsFolderChangeRequested
        {
            get { return GetValue(SteamModsFolderChangeRequestedProperty); }
            set { SetValue(SteamModsFolderChangeRequestedProperty, value, false); }
        }

        private readonly NotifyingProperty<bool> IsStatisticsInitializedProperty =
            N.Create<bool>("IsStatisticsInitialized", false);

        public bool IsStatisticsInitialized
        {
            get { return GetValue(IsStatisticsInitializedProperty); }
            set { SetValue(IsStatisticsInitializedProperty, value, false); }
        }

        private readonly ILocalExtensionStorage _localExtensionStorage;
        private readonly ISteamExtensionStorage _steamExtensionStorage;
        private readonly IKnownPathsService _knownPathsService;
        private readonly IGameLocator _gameLocator;

        /// <summary>
        /// Source of the current mods folder read by UpdateModStoragePathProperties.
        /// </summary>
        private readonly SteamExtensionStorageSettings _sesSettings;

        /// <summary>
        /// Refreshes the folder properties from persisted state each time the options view is
        /// shown.
        /// </summary>
        public void Displayed()
        {
            UpdateModStoragePathProperties();
        }

        public System.Windows.Input.ICommand AddWatcher { get; private set; }
        public System.Windows.Input.ICommand RemoveWatcher { get; private set; }
        public System.Windows.Input.ICommand RemoveWatcherWithParam { get; private set; }
        /// <summary>
        /// Mirror of the storage's watcher paths as full-name strings; WatcherPathsView wraps it
        /// for binding and selection.
        /// </summary>
        private ObservableCollection<string> WatchedPaths { get; set; }
        public System.Windows.Data.ListCollectionView WatcherPathsView { get; private set; }
        public System.Windows.Input.ICommand MoveSteamModsFolder { get; private set; }
        public System.Windows.Input.ICommand RestoreDefaultSteamModsFolder { get; private set; }
        public System.Windows.Input.ICommand FindSteamModsFolder { get; private set; }
        public System.Windows.Input.ICommand FindFutureSteamModsFolder { get; private set; }
        public System.Windows.Input.ICommand AddWatcherForDayZFolder { get; private set; }

        public OptionsViewModel(ILocalExtensionStorage localExtensionStorage, ISteamExtensionStorage steamExtensionStorage,
                                IKnownPathsService knownPathsService, IGameLocator gameLocator, SteamExtensionStorageSettings sesSettings)
        {
            _localExtensionStorage = localExtensionStorage;
            _steamExtensionStorage = steamExtensionStorage;
            _knownPathsService = knownPathsService;
            _gameLocator = gameLocator;

            _sesSettings = sesSettings;
            WatchedPaths = new ObservableCollection<string>();
            // Without local storage the watched list stays empty and the watcher commands that
            // check the storage report themselves as unavailable.
            if (_localExtensionStorage != null)
            {
                // Subscribes before the first fill so later changes to the watchers keep the
                // mirror in sync.
                localExtensionStorage.Watchers.CollectionChanged += WatchersOnCollectionChanged;

                WatchedPaths.SetRange(_localExtensionStorage.ListWatcherPaths().Select(t => t.FullName));
            }
            WatcherPathsView = new System.Windows.Data.ListCollectionView(WatchedPaths);
            WatcherPathsView.Refresh();

            // Lets the user pick a target folder and start a move of the Steam mods into it.
            MoveSteamModsFolder = new SharedResources.RelayCommand(() =>
            {
                var dlg = new SharedResources.Win32.FileDialogs.OpenFolderDialog()
                {
                    ForceOldDialog = Properties.Settings.Default.UseOldFolderSelectionDialog
                };
                var dialogResult = dlg.ShowDialog(System.Windows.Application.Current.MainWindow);
                if (dialogResult)
                {
                    var selectedFolder = dlg.SelectedFolder;
                    SwitchFolder(knownPathsService, selectedFolder);
                    // SwitchFolder returns early on failed checks or a declined prompt without
                    // refreshing, and it may already have set SteamModsParentFolder; this call
                    // reloads the saved values so the view shows the real pending folder.
                    UpdateModStoragePathProperties();
                }
            });

            // Proposes moving the mods back to the game folder reported by the game locator, going
            // through the same checks as a manual move.
            RestoreDefaultSteamModsFolder = new SharedResources.RelayCommand(() =>
           {
               var defaultFolderPath = _gameLocator.GetGameExecutablePath().GameFolder;
               SwitchFolder(knownPathsService, defaultFolderPath);
           });

            // Opens the folder currently in use, while the next command opens the pending target.
            FindSteamModsFolder = new SharedResources.RelayCommand(() =>
            {
                Utils.WindowsExplorerHelper.OpenFolder(CurrentSteamModsParentFolder);
            });
            FindFutureSteamModsFolder = new SharedResources.RelayCommand(() =>
            {
                Utils.WindowsExplorerHelper.OpenFolder(SteamModsParentFolder);
            });

            // Adds each folder chosen in a multi-select dialog as a watcher; only available when
            // local storage exists.
            AddWatcher = new SharedResources.RelayCommand(() =>
             {
                 var folderDialog = new SharedResources.Win32.FileDialogs.OpenFolderDialog(Guid.Parse("A530453D-6A72-471B-0002-106FC9DF1100"))
                 {
                     ForceOldDialog = Properties.Settings.Default.UseOldFolderSelectionDialog,
                     MultiSelect = true,
                     RestoreDirectory = true
                 };
                 var result = folderDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
                 if (result)
                 {
                     foreach (var selectedFolder in folderDialog.SelectedFolders)
                     {
                         // Each folder has its own try/catch, so one failing folder is logged and
                         // the remaining selections are still added.
                         try
                         {
                             // Blank or nonexistent selections are skipped without a message.
                             if (!string.IsNullOrWhiteSpace(selectedFolder) &&
                                 Directory.Exists(selectedFolder))
                             {
                                 _localExtensionStorage.AddWatcher(selectedFolder);
                             }
                         }
                         catch (Exception e)
                         {
                             Logger.Error(e);
                         }
                     }
                 }
             }, () => _localExtensionStorage != null);

            AddWatcherForDayZFolder = new SharedResources.RelayCommand(() =>
            {
                try
                {
                    var path = _gameLocator.GetGameExecutablePath().GameFolder;
                    // A missing or nonexistent game folder is reported to the user instead of
                    // being passed to AddWatcher.
                    if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                    {
                        SharedResources.ModernMessageBox.Show(
                            MessageBoxTemplates.DayZFolderIsNotKnown);
                    }
                    else
                    {
                        _localExtensionStorage.AddWatcher(path);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            });

            // Removes the item currently selected in WatcherPathsView; nothing happens when there
            // is no selection.
            RemoveWatcher = new SharedResources.RelayCommand(() =>
            {
                var path = WatcherPathsView.CurrentItem as string;
                if (path != null)
                {
                    _localExtensionStorage.RemoveWatcher(path);
                }
            }, () =>
            {
                return _localExtensionStorage != null;
            });

            // Removes the path passed by the view, but only after the user answers Yes to the
            // confirmation box.
            RemoveWatcherWithParam = new SharedResources.RelayCommand<string>((path) =>
            {
                if (!(path == null) && SharedResources.ModernMessageBox.Show(MessageBoxTemplates.RemoveWatchedFolder,
                                                                             path) == System.Windows.MessageBoxResult.Yes)
                {
                    _localExtensionStorage.RemoveWatcher(path);
                }
            }, (path) =>
            {
                return _localExtensionStorage != null && !string.IsNullOrWhiteSpace(path);
            });
        }

        /// <summary>
        /// Compares the target with the pending and current folders after normalizing all three. If
        /// it matches both, it only refreshes. If it matches only the pending folder, the request
        /// is already saved and it also only refreshes. Otherwise it records the target, runs the
        /// space, access and subfolder checks, confirms, saves the transfer request and offers a
        /// restart.
        /// </summary>
        private void SwitchFolder(IKnownPathsService knownPathsService, string newFolderPath)
        {
            var newFolderIsCurrentNewFolder = (SteamModsParentFolder != null &&
                                               newFolderPath.NormalizePath() == SteamModsParentFolder.NormalizePath());

            var newFolderIsCurrentFolder = (CurrentSteamModsParentFolder != null &&
                                            newFolderPath.NormalizePath() == CurrentSteamModsParentFolder.NormalizePath());

            if (newFolderIsCurrentFolder && newFolderIsCurrentNewFolder)
            {
                UpdateModStoragePathProperties();
                return;
            }

            // The target is not the pending folder, so a new transfer request has to be checked
            // and saved.
            if (!newFolderIsCurrentNewFolder)
            {
                SteamModsParentFolder = newFolderPath;
                // A fresh helper is loaded from the app-data folder so the check and the save work
                // on the latest persisted state.
                var directoryTransferHelper = new DirectoryTransferHelper(knownPathsService.AppDataFolderPath);
                directoryTransferHelper.LoadData();
                // The result's type picks the outcome. Any of the three failure types shows its
                // message and aborts before anything is saved.
                var requestResult = directoryTransferHelper.CheckSpace(_steamExtensionStorage.Extensions,
                                                                       newFolderPath);
                if (requestResult is DirectoryTransferHelper.NotEnoughSpaceCheckResult)
                {
                    DirectoryTransferHelper.NotEnoughSpaceCheckResult result =
                        (DirectoryTransferHelper.NotEnoughSpaceCheckResult) requestResult;
                    SharedResources.ModernMessageBox.Show(
                        MessageBoxTemplates.DirectoryTransferHelperNotEnoughSpaceCheckResult,
                        newFolderPath,
                        result.Drive.RootDirectory,
                        result.Drive.VolumeLabel,
                        result.CopyTransfer / 1024f / 1024f,
                        result.Drive.AvailableFreeSpace / 1024f / 1024f);
                    return;
                }

                if (requestResult is DirectoryTransferHelper.UnaccessibleCheckResult)
                {
                    SharedResources.ModernMessageBox.Show(
                        MessageBoxTemplates.DirectoryTransferHelperUnaccessibleCheckResult,
                        newFolderPath);
                    return;
                }

                if (requestResult is DirectoryTransferHelper.CannotMoveToSubfolder)
                {
                    SharedResources.ModernMessageBox.Show(
                        MessageBoxTemplates.DirectoryTransferHelperCannotMoveToSubfolder,
                        newFolderPath);
                    return;
                }

                var scanResult = SharedResources.ModernMessageBox.Show(
                    MessageBoxTemplates.DirectoryTransferHelperMoveQuestion,
                    newFolderPath);

                if (scanResult == System.Windows.MessageBoxResult.No)
                    return;

                // The request is only persisted by SaveData below; a failed save shows an error
                // and no restart is offered.
                directoryTransferHelper.RequestTransfer(_steamExtensionStorage.Extensions, newFolderPath);

                if (directoryTransferHelper.SaveData())
                {
                    // When the target is the folder already in use, the saved request just cancels
                    // a pending move, so no restart is needed and none is offered.
                    if (!newFolderIsCurrentFolder)
                    {
                        var scanResult2 = SharedResources.ModernMessageBox.Show(
                            MessageBoxTemplates.DirectoryTransferHelperRestartQuestion,
                            newFolderPath);

                        if (scanResult2 == System.Windows.MessageBoxResult.Yes)
                        {
                            System.Windows.Application.Current.RestartWithOriginalCommandLine();
                        }
                    }
                }
                else
                {
                    SharedResources.ModernMessageBox.Show(MessageBoxTemplates.DirectoryTransferSaveError);
                }
            }

            UpdateModStoragePathProperties();
        }

        /// <summary>
        /// The helper's NewFolder gives the pending folder and the settings give the current one;
        /// the change flag is derived from the two after normalizing.
        /// </summary>
        private void UpdateModStoragePathProperties()
        {
            var directoryTransferHelper = new DirectoryTransferHelper(_knownPathsService.AppDataFolderPath);
            directoryTransferHelper.LoadData();
            SteamModsParentFolder = directoryTransferHelper.NewFolder;
            CurrentSteamModsParentFolder = _sesSettings.ModFolder;
            SteamModsFolderChangeRequested = !string.IsNullOrWhiteSpace(SteamModsParentFolder) &&
                                             !string.IsNullOrWhiteSpace(CurrentSteamModsParentFolder) &&
                                             SteamModsParentFolder.NormalizePath() !=
                                             CurrentSteamModsParentFolder.NormalizePath();
        }

        /// <summary>
        /// Rebuilds the whole mirror from ListWatcherPaths instead of applying the event's delta,
        /// so additions, removals and resets are all handled the same way, then refreshes the view.
        /// </summary>
        private void WatchersOnCollectionChanged(object sender,
                                                 System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            WatchedPaths.SetRange(_localExtensionStorage.ListWatcherPaths().Select(t => t.FullName));
            WatcherPathsView.Refresh();
        }
    }
}
