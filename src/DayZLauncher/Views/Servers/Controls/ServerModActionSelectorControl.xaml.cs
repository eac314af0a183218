/*
 * Lets the user pick or run one of a set of mod actions from a context menu opened below the
 * ActionCombo element. Actions and SelectedAction are dependency properties. Whenever Actions
 * changes, and again each time the menu opens, SelectedAction is reset to the first action if it
 * is not in the collection, or to null if the collection is empty. Clicking a menu item runs the
 * action at once when it implements IExecutable, and otherwise makes it the selected action.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Launcher.ViewModels.Servers.Actions;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    /// Interaction logic for ServerModActionSelectorControl.xaml
    /// </summary>
    public partial class ServerModActionSelectorControl : UserControl
    {
        /// <summary>
        /// Binds two-way by default, and its callback revalidates SelectedAction whenever a new
        /// collection is assigned.
        /// </summary>
        public static readonly DependencyProperty ActionsProperty = DependencyProperty.Register("Actions", typeof(ObservableCollection<IServerModAction>), typeof(ServerModActionSelectorControl), new FrameworkPropertyMetadata(new ObservableCollection<IServerModAction>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PropertyChangedCallback));

        public static readonly DependencyProperty SelectedActionProperty = DependencyProperty.Register("SelectedAction", typeof(IServerModAction), typeof(ServerModActionSelectorControl), new PropertyMetadata(null));

        public ObservableCollection<IServerModAction> Actions
        {
            get { return (ObservableCollection<IServerModAction>) GetValue(ActionsProperty); }
            set { SetValue(ActionsProperty, value); }
        }

        public IServerModAction SelectedAction
        {
            get { return (IServerModAction) GetValue(SelectedActionProperty); }
            set { SetValue(SelectedActionProperty, value); }
        }

        /// <summary>
        /// Keeps SelectedAction a member of Actions. If the current selection is absent, it becomes
        /// the first action, or null when the new collection is empty.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            ServerModActionSelectorControl thisControl = (ServerModActionSelectorControl) dependencyObject;
            if (!thisControl.Actions.Contains(thisControl.SelectedAction))
            {
                thisControl.SelectedAction = thisControl.Actions.FirstOrDefault();
            }
        }

        public ServerModActionSelectorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the menu from the control's resources under the key "ContextMenu" and returns if
        /// it is missing. It then fills the menu with the current Actions and opens it directly
        /// below ActionCombo, at least as wide as the button.
        /// </summary>
        private void ActionCombo_OnClick(object sender, RoutedEventArgs e)
        {
            ContextMenu theMenu = Resources["ContextMenu"] as ContextMenu;
            if (theMenu == null)
            {
                return;
            }

            theMenu.ItemsSource = Actions;
            theMenu.PlacementTarget = ActionCombo;
            theMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            theMenu.MinWidth = ActionCombo.ActualWidth;
            theMenu.IsOpen = true;

            // Revalidated here as well as in the callback, because items can be removed from the
            // same collection without replacing it, and that does not run the property callback.
            if (!Actions.Contains(SelectedAction))
            {
                SelectedAction = Actions.FirstOrDefault();
            }
        }

        /// <summary>
        /// Each menu item's DataContext is the action it shows. Executable actions run without
        /// changing the selection, so the selected action stays whatever was last picked from the
        /// non-executable ones.
        /// </summary>
        private void EventSetter_OnHandler(object sender, RoutedEventArgs e)
        {
            IServerModAction modAction = (IServerModAction) ((MenuItem) e.OriginalSource).DataContext;
            IExecutable executableModAction = modAction as IExecutable;
            if (executableModAction != null)
            {
                executableModAction.Execute();
            }
            else
            {
                SelectedAction = modAction;
            }
        }
    }
}
