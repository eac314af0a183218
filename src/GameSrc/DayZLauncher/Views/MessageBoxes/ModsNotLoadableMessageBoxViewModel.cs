/*
 * Backs the mods-not-loadable dialog. Setup sorts the given extensions into NotReadyItemViewModel
 * rows, one for each mod that cannot load. Each of the three commands records a
 * NotReadyForLoadActionResult and then asks the window to close. The result stays on the model
 * after the close request, so whoever created the dialog can read it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.Views
{
    public class ModsNotLoadableMessageBoxViewModel : ViewModel, IRequestCloseViewModel
    {
        private readonly NotifyingProperty<bool> HasCorruptedProperty = N.Create("HasCorrupted", false);
        private readonly NotifyingProperty<bool> HasNotInstalledProperty = N.Create("HasNotInstalled", false);
        private readonly NotifyingProperty<bool> HasWorkingProperty = N.Create("HasWorking", false);
        /// <summary>
        /// Starts as None, so a dialog closed without any of the commands leaves None as the
        /// result.
        /// </summary>
        private readonly NotifyingProperty<NotReadyForLoadActionResult> NotReadyItemActionResultProperty = N.Create("NotReadyItemActionResult", NotReadyForLoadActionResult.None);

        public ModsNotLoadableMessageBoxViewModel()
        {
            Items = new ObservableCollection<NotReadyItemViewModel>();
            // Each command sets the result before raising RequestClose, so the value is already in
            // place when the window's close handler runs.
            LoadAllAvailable = new RelayCommand(() =>
            {
                NotReadyItemActionResult = NotReadyForLoadActionResult.LoadAvailable;
                DoRequestClose();
            });

            UnloadAll = new RelayCommand(() =>
            {
                NotReadyItemActionResult = NotReadyForLoadActionResult.UnloadAll;
                DoRequestClose();
            });

            Cancel = new RelayCommand(() =>
            {
                NotReadyItemActionResult = NotReadyForLoadActionResult.Cancel;
                DoRequestClose();
            });
        }

        public ObservableCollection<NotReadyItemViewModel> Items { get; private set; }
        public ICommand LoadAllAvailable { get; private set; }
        public ICommand UnloadAll { get; private set; }
        public ICommand Cancel { get; private set; }

        public NotReadyForLoadActionResult NotReadyItemActionResult
        {
            get { return GetValue(NotReadyItemActionResultProperty); }
            set { SetValue(NotReadyItemActionResultProperty, value); }
        }

        public event EventHandler RequestClose;

        private void DoRequestClose()
        {
            RequestClose.Raise(this, EventArgs.Empty);
        }

        public void Setup(IEnumerable<ExtensionInfo> mods)
        {
            // Clearing first makes repeated Setup calls replace the list instead of appending to
            // it.
            Items.Clear();
            foreach (var item in mods)
            {
                // Checks run in this order, and each mod gets at most one row. A busy mod is
                // listed as BeingProcessed even if it is also not installed, and installed, idle,
                // intact mods are not listed at all.
                if (item.IsBusy)
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.BeingProcessed));
                    continue;
                }
                if (!item.IsInstalled)
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.NotInstalled));
                    continue;
                }

                // Only installed mods reach this point, so IsCorrupted alone decides whether they
                // are listed.
                if (item.IsInstalled &&
                    item.IsCorrupted())
                {
                    Items.Add(new NotReadyItemViewModel(item, NotReadyReason.Corrupted));
                }
            }
        }
    }
}
