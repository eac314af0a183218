using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Utils.Presentation;

namespace Launcher.Controls
{
    public partial class ExtensionDetail
    {
        public ExtensionDetail()
        {
            //Defer initialization of UserControl, because it's relatively expensive
            LazyControlInitialization.ForceInitialize(this);
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The sender must be a Button with its own ContextMenu. A context menu does not
            // inherit the DataContext, so it is copied over here.
            var button = (Button) sender;
            var eMenu =  button.ContextMenu;
            eMenu.DataContext = DataContext;
            eMenu.PlacementTarget = button;
            eMenu.Placement = PlacementMode.Bottom;
            eMenu.IsOpen = true;
        }

        //Needed to force a reorder after an item is dropped by a drag operation. There is currently no other way to access the drop event.
        private void ContextMenu_OnClosed(object sender, RoutedEventArgs e)
        {
            // Does nothing when no AddonManagementListBody ancestor is found. Either list box may
            // be null, and each one is checked on its own.
            var body = this.FindParent<AddonManagementListBody>();
            if (body != null)
            {
                if (body.AvailableListBox != null)
                {
                    body.AvailableListBox.BreakReorder();
                }
                if (body.LoadedListBox != null)
                {
                    body.LoadedListBox.BreakReorder();
                }
            }
        }
    }
}
