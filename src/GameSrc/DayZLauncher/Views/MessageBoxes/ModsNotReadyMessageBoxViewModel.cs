/*
 * Backs the mods-not-ready dialog and keeps it current while mods change. Setup(mods) stores the
 * list, builds one NotReadyItemViewModel per problem mod, and remembers which mods were listed on
 * that first pass. Whenever the extension manager reports a change to one of the stored mods, the
 * list is rebuilt on the UI dispatcher. Once every row has reason None, the model records
 * Autoresolved and raises RequestClose. The two commands let the user end the dialog instead, with
 * PlayWithoutMods or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.Views
{
    public class ModsNotReadyMessageBoxViewModel : ViewModel, IRequestCloseViewModel, IDisposable
    {
        private readonly IExtensionManager _extensionManager;
        private readonly ILauncherSteamFacade _steamFacade;
        private IList<ExtensionInfo> _mods;
        /// <summary>
        /// Null until Setup(mods) finishes its first pass, so that pass adds no rows with reason
        /// None.
        /// </summary>
        private IList<ExtensionInfo> _modsInitialyFuckedUp;
        /// <summary>
        /// Captured in the constructor, so it is the dispatcher of the thread that creates the
        /// model; rebuilds triggered by extension changes are queued onto it because they modify
        /// Items.
        /// </summary>
        private Dispatcher _uiDispatcher;

        private readonly NotifyingProperty<bool> HasCorruptedProperty = N.Create("HasCorruptedMods", false);
        private readonly NotifyingProperty<bool> HasNotInstalledProperty = N.Create("HasNotInstalledMods", false);
        private readonly NotifyingProperty<bool> HasNotReadyModsProperty = N.Create("HasNotReadyMods", false);
        private readonly NotifyingProperty<bool> HasWorkingProperty = N.Create("HasBusyMods", false);
        private readonly NotifyingProperty<NotReadyItemActionResult> NotReadyItemActionResultProperty = N.Create("NotReadyItemActionResult", NotReadyItemActionResult.None);

        public ModsNotReadyMessageBoxViewModel(ILauncherSteamFacade steamFacade, IExtensionManager extensionManager)
        {
            _uiDispatcher = Dispatcher.CurrentDispatcher;
            _steamFacade = steamFacade;
            _extensionManager = extensionManager;
            // Every extension change reaches this model; the handler filters them down to the mods
            // passed to Setup.
            _extensionManager.ExtensionPropertyHasChanged += ExtensionManagerOnExtensionPropertyHasChanged;
            Items = new ObservableCollection<NotReadyItemViewModel>();
            
            PlayWithoutMods = new RelayCommand(() =>
            {
                NotReadyItemActionResult = NotReadyItemActionResult.PlayWithoutMods;
                DoRequestClose();
            });

            ChangeLoadedMods = new RelayCommand(() =>
            {
                NotReadyItemActionResult = NotReadyItemActionResult.Cancel;
                DoRequestClose();
            });
        }

        public bool HasCorruptedMods
        {
            get { return GetValue(HasCorruptedProperty); }
            private set { SetValue(HasCorruptedProperty, value); }
        }

        public bool HasBusyMods
        {
            get { return GetValue(HasWorkingProperty); }
            private set { SetValue(HasWorkingProperty, value); }
        }

        public bool HasNotInstalledMods
        {
            get { return GetValue(HasNotInstalledProperty); }
            private set { SetValue(HasNotInstalledProperty, value); }
        }

        public bool HasNotReadyMods
        {
            get { return GetValue(HasNotReadyModsProperty); }
            private set { SetValue(HasNotReadyModsProperty, value); }
        }

        /// <summary>
        /// True only when none of the four flags is set; for example, a single busy mod makes it
        /// false.
        /// </summary>
        public bool CanLoadAndPlay
        {
            get
            {
                return !(HasCorruptedMods || HasBusyMods || HasNotInstalledMods || HasNotReadyMods);
            }
        }

        [UsedInXaml]
        public ObservableCollection<NotReadyItemViewModel> Items { get; private set; }
        
        [UsedInXaml]
        public ICommand PlayWithoutMods { get; private set; }
        
        [UsedInXaml]
        public ICommand ChangeLoadedMods { get; private set; }

        public NotReadyItemActionResult NotReadyItemActionResult
        {
            get { return GetValue(NotReadyItemActionResultProperty); }
            set { SetValue(NotReadyItemActionResultProperty, value); }
        }

        public void Dispose()
        {
        }

        public event EventHandler RequestClose;

        private void ExtensionManagerOnExtensionPropertyHasChanged(object sender, ExtensionPropertyChangedEventArgs e)
        {
            // Nothing happens before Setup(mods) has stored a list. Mods are matched by Identifier
            // using object.Equals, so a different ExtensionInfo instance with the same identifier
            // still triggers a rebuild.
            if (_mods != null && _mods.Any(t => Equals(t.Identifier, e.Extension.Identifier)))
            {
                // InvokeAsync queues the rebuild instead of running it inline, so it runs on the
                // thread that owns Items even when the event is raised on another thread.
                _uiDispatcher.InvokeAsync(Setup);
            }
        } 

        private void DoRequestClose()
        {
            RequestClose.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Requires _mods to have been set by Setup(mods); with a null list the foreach throws.
        /// </summary>
        public void Setup()
        {
            // The flags are only ever set to true here and never cleared, so a flag raised by an
            // earlier pass stays set.
            Items.Clear();
            foreach (var item in _mods)
            {
                // The first matching check decides the single row: a mod that is both not ready
                // and busy is listed as NotReady only. Mods that pass all four checks get no row
                // in this loop.
                if (!item.IsReady)
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.NotReady));
                    HasNotReadyMods = true;
                    continue;
                }

                if (item.IsBusy)
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.BeingProcessed));
                    HasBusyMods = true;
                    continue;
                }
                
                if (!item.IsInstalled)
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.NotInstalled));
                    HasNotInstalledMods = true;
                    continue;
                }

                if (item.IsInstalled && item.IsCorrupted())
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.Corrupted));
                    HasCorruptedMods = true;
                }
            }

            // Keep listing mods that were not ready at first, even once they have become ready.
            if (_modsInitialyFuckedUp != null)
            {
                foreach (var extensionInfo in _modsInitialyFuckedUp)
                {
                    // Rows are matched by reference to the ExtensionInfo object, so only mods that
                    // got no reason above are added again, with reason None.
                    if (Items.All(t => t.Extension != extensionInfo))
                    {
                        Items.Add(new NotReadyItemViewModel(extensionInfo, NotReadyReason.None));
                    }
                }
            }

            // All is also true for an empty list. Example: mods A (not installed) and B (fine);
            // the first pass lists A. Once A is installed and intact, the next pass adds A with
            // None, every row is None, and the dialog closes as Autoresolved. If the very first
            // pass finds no problems, Items is empty and the close request is raised inside
            // Setup(mods) itself.
            if (Items.All(t => t.NotReadyReason == NotReadyReason.None))
            {
                NotReadyItemActionResult = NotReadyItemActionResult.Autoresolved;
                DoRequestClose();
            }
        }

        public void Setup(IEnumerable<ExtensionInfo> mods)
        {
            // Copies the sequence, so later rebuilds work on the same set of mods even if the
            // caller's source changes.
            _mods = mods.ToList();
            Setup();
            // Captured after the first pass, so that pass runs with no remembered list; it stores
            // every mod listed then, whatever its reason.
            _modsInitialyFuckedUp = Items.Select(t => t.Extension).ToList();
        }
    }
}
