/*
 * Wires the add-on list body's reorder and special-move events to the launcher view model taken
 * from DataContext. Drag-and-drop gestures become load, unload and reorder calls on its extension
 * management model. Each handler first maps the dragged container back to its ExtensionViewModel
 * through the originating list box's ItemContainerGenerator, and stops when that yields nothing
 * usable. Items dropped from the available list are loaded with their dependencies before being
 * placed. Moves out of the loaded list either unload the item or send it to the front.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using log4net;
using Launcher.Controls;
using Utils.Presentation;

namespace CustomControls
{
    public partial class AddonManagement
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AddonManagement));

        public AddonManagement()
        {
            // AddonManagement_Loaded is handed over as the callback that attaches every list event
            // handler, so no drag gesture is acted on until it has run.
            LazyControlInitialization.ForceInitialize(this, null, AddonManagement_Loaded);
        }

        private void AddonManagement_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AddonManagementListBody.ReorderRequested += ReorderListBoxOnReorderRequested;
            AddonManagementListBody.AvailableListBox.SpecialMove += ReorderListBoxOnSpecialMove;
            AddonManagementListBody.LoadedListBox.SpecialMove += LoadedListBoxOnSpecialMove;

            // Ignore bring into view events
            AddonManagementListBody.AvailableListBox.RequestBringIntoView += (o, args) => { args.Handled = true; };
            // Both list boxes swallow RequestBringIntoView, so selecting or focusing an item does
            // not make an enclosing scroll viewer jump to it.
            AddonManagementListBody.LoadedListBox.RequestBringIntoView += (o, args) => { args.Handled = true; };
        }

        private void LoadedListBoxOnSpecialMove(object sender, SpecialMoveEventArgs e)
        {
            var reorderListBox = (ReorderListBox)e.OriginalSource;
            var movedItem = reorderListBox.ItemContainerGenerator.ItemFromContainer((System.Windows.DependencyObject)e.Item) as Launcher.Extensions.ViewModels.ExtensionViewModel;
            if (movedItem == null) return;

            var control = (Launcher.ViewModels.ILauncherViewModel)DataContext;

            if (control != null)
            {
                // MoveAfter removes the item from the loaded set. Any other move type puts it
                // ahead of the current first loaded item, and is skipped when the loaded list is
                // empty or the item is already first.
                if (e.Type == SpecialMoveType.MoveAfter)
                {
                    control.ExtensionManagementViewModel.Unload(movedItem.ExtensionInfo);
                }
                else
                {
                    var firstItem = control.ExtensionManagementViewModel.Loaded.FirstOrDefault();
                    if (firstItem != null && firstItem.ExtensionInfo != null && movedItem.ExtensionInfo != firstItem.ExtensionInfo)
                    {
                        control.ExtensionManagementViewModel.Change(movedItem.ExtensionInfo, firstItem.ExtensionInfo);
                    }
                }
            }
        }

        private async void ReorderListBoxOnSpecialMove(object sender, SpecialMoveEventArgs e)
        {
            var reorderListBox = (ReorderListBox)e.OriginalSource;
            var movedItem = reorderListBox.ItemContainerGenerator.ItemFromContainer((System.Windows.DependencyObject)e.Item) as Launcher.Extensions.ViewModels.ExtensionViewModel;
            if (movedItem == null) return;

            var control = (Launcher.ViewModels.ILauncherViewModel)DataContext;

            // Only items not yet loaded trigger a load, and the item and whatever it depends on
            // are loaded together in one call.
            if (!control.ExtensionManagementViewModel.IsLoaded(movedItem))
            {
                await control.ExtensionManagementViewModel.LoadWithDependencies(new[] {movedItem.Identifier});
            }
        }

        private async void ReorderListBoxOnReorderRequested(object sender, ReorderEventArgs e)
        {
            try
            {
                var movedReorderListBox = (ReorderListBox)e.OriginalSource;
                var vm = (Launcher.ViewModels.ILauncherViewModel)DataContext;
                var movedItem = (Launcher.Extensions.ViewModels.ExtensionViewModel)movedReorderListBox.ItemContainerGenerator.ItemFromContainer(e.ItemContainer);

                if (e.ToContainer != null)
                {
                    var newItem = (Launcher.Extensions.ViewModels.ExtensionViewModel)movedReorderListBox.ItemContainerGenerator.ItemFromContainer(e.ToContainer);
                    if (newItem == null) return;

                    // A drop onto an item that isn't loaded does nothing, so reordering always
                    // happens relative to a loaded neighbour.
                    if (!newItem.IsLoaded) return;

                    // An item dragged in from the unloaded side is checked for integrity first; a
                    // corrupted result stops the drop before anything is loaded or moved.
                    if (!movedItem.IsLoaded && newItem.IsLoaded)
                    {
                        vm.ExtensionManager.CheckExtensionIntegrity(movedItem.ExtensionInfo);

                        if (movedItem.IsCorrupted) return;

                        if (!vm.ExtensionManagementViewModel.IsLoaded(movedItem))
                        {
                            await vm.ExtensionManagementViewModel.LoadWithDependencies(new[] { movedItem.Identifier });
                        }
                    }

                    // Placement relative to the target runs only after the awaited load has
                    // finished, so a just-loaded item is moved next to the item it was dropped on.
                    vm.ExtensionManagementViewModel.Change(movedItem.ExtensionInfo, newItem.ExtensionInfo);
                }
                else
                {
                    // With no target container the item is passed to Change with a null target.
                    vm.ExtensionManagementViewModel.Change(movedItem.ExtensionInfo, null);
                }
            }
            catch (Exception ex)
            {
                // As an async void handler, an exception here would otherwise be raised on the
                // dispatcher. Any failure, including a failed cast or load, is logged as a warning
                // and the drop is abandoned.
                Logger.Warn(ex);
            }
        }
    }
}
