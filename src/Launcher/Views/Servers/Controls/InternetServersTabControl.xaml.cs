/*
 * Code-behind for a server-list tab. It exposes two dependency properties, lets Ctrl+F or Ctrl+E
 * on the main window focus the filter box, drives a sort context menu whose item styles mirror the
 * view model's current sort, toggles a filters popup, and copies a selected row's details to the
 * clipboard. The constructor hooks the main window's KeyDown, but the shortcut only works once
 * OnApplyTemplate has cached the filter box. The sort handlers cast DataContext to
 * ServersTabViewModel, so DataContext must be that type.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Launcher.Controls;
using Launcher.ViewModels.Servers;
using Utils;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    /// Interaction logic for InternetServersTabControl.xaml
    /// </summary>
    internal partial class InternetServersTabControl
    {
        /// <summary>
        /// Stays null until OnApplyTemplate runs, and OnKeyDown checks for null, so shortcuts
        /// pressed earlier are ignored.
        /// </summary>
        private TextBox _filterBox = null;

        public ServersTabViewModel TabViewModel
        {
            get
            {
                return (ServersTabViewModel)GetValue(TabViewModelProperty);
            }
            set
            {
                SetValue(TabViewModelProperty, value);
            }
        }

        public DataTemplate EmptyTemplate
        {
            get
            {
                return (DataTemplate)GetValue(EmptyTemplateProperty);
            }
            set
            {
                SetValue(EmptyTemplateProperty, value);
            }
        }

        public static readonly DependencyProperty TabViewModelProperty = DependencyProperty.Register("TabViewModel", typeof(ServersTabViewModel), typeof(InternetServersTabControl), new PropertyMetadata(null));
        public static readonly DependencyProperty EmptyTemplateProperty = DependencyProperty.Register("EmptyTemplate", typeof(DataTemplate), typeof(InternetServersTabControl), new PropertyMetadata(null));

        public InternetServersTabControl()
        {
            InitializeComponent();
            // If either is null, no handler is attached and this instance never reacts to the
            // shortcuts. Listening on the main window lets the shortcut work wherever focus is in
            // that window, unless an element handles the key first.
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.KeyDown += OnKeyDown;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The null check means a missing element only disables the focus and select-all
            // behaviour.
            _filterBox = PART_FilterTextBox;
            if (_filterBox != null)
            {
                _filterBox.GotKeyboardFocus += FilterBoxOnGotFocus;
                _filterBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
            }
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            // This is a bit test, so other modifiers are ignored and Ctrl+Shift+F also matches.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key == Key.F || e.Key == Key.E)
                {
                    // Several instances may share the main window's KeyDown. These visibility
                    // checks keep a hidden tab from taking focus.
                    if (IsVisible && _filterBox != null && _filterBox.IsVisible)
                    {
                        _filterBox.Focus();
                        _filterBox.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on PreviewMouseLeftButtonDown. The first click into an unfocused box is swallowed
        /// and replaced by Focus(), so the caret placement from the click does not undo the
        /// SelectAll done in FilterBoxOnGotFocus. If the sender is not a FilterBox, nothing
        /// happens.
        /// </summary>
        void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var filterBox = sender as FilterBox;
            if (filterBox != null && !filterBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                filterBox.Focus();
            }
        }

        void FilterBoxOnGotFocus(object sender, RoutedEventArgs e)
        {
            var filterBox = sender as FilterBox;
            if (filterBox != null)
            {
                filterBox.SelectAll();
            }
        }

        private void SortButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The menu comes from resources and is reused on every click. VerticalOffset places it
            // just below the button, and HorizontalOffset lines up the right edges; for example, a
            // button 30 wide and a menu 120 wide give an offset of -90.
            var menu = (ContextMenu)Resources["SortContextMenu"];
            ButtonBase button = (ButtonBase)sender;
            menu.PlacementTarget = button;
            menu.Placement = PlacementMode.Relative;
            menu.VerticalOffset = button.ActualHeight;
            menu.HorizontalOffset = button.ActualWidth - menu.ActualWidth;
            menu.IsOpen = true;

            var viewModel = (ServersTabViewModel)DataContext;
            // Items tagged with a PingSorterMode choose the sort key, and items with a string tag
            // choose the direction. The string must be exactly "True" or "False", because
            // bool.ToString gives that casing and == is case-sensitive.
            foreach (var menuItem in menu.Items.OfType<MenuItem>())
            {
                if (menuItem.Tag is PingSorterMode)
                {
                    if ((PingSorterMode)menuItem.Tag == viewModel.Sort)
                    {
                        menuItem.Style = (Style)Resources["SelectedMenuItemStyle"];
                    }
                    else
                    {
                        menuItem.Style = (Style)Resources["UnselectedMenuItemStyle"];
                    }
                }
                else if (menuItem.Tag is string)
                {
                    if ((string)menuItem.Tag == viewModel.SortReversed.ToString())
                    {
                        menuItem.Style = (Style)Resources["SelectedMenuItemStyle"];
                    }
                    else
                    {
                        menuItem.Style = (Style)Resources["UnselectedMenuItemStyle"];
                    }
                }
            }
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The tag must be a boxed PingSorterMode, or the unboxing cast throws.
            var menuItem = (MenuItem)sender;
            ((ServersTabViewModel)DataContext).Sort = (PingSorterMode)menuItem.Tag;
        }

        private void MenuItem2_OnClick(object sender, RoutedEventArgs e)
        {
            // bool.Parse ignores case but throws FormatException on any text other than true or
            // false.
            var menuItem = (MenuItem)sender;
            ((ServersTabViewModel)DataContext).SortReversed = bool.Parse((string)menuItem.Tag);
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            var popup = FindName("FiltersPopup") as Popup;
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        private void FiltersPopup_OnClosed(object sender, EventArgs e)
        {
            // Hit testing is turned off while the popup is open, so clicks on the toggle cannot
            // re-enter FilterToggleButton_OnClick. This restores it once the popup closes.
            FilterToggleButton.IsHitTestVisible = true;
        }

        private void FilterToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            var popup = FindName("FiltersPopup") as Popup;
            if (popup != null)
            {
                popup.IsOpen = true;
            }

            FilterToggleButton.IsHitTestVisible = false;
        }

        private void CopyInfoMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Walks from the menu item to its ContextMenu, then to the DataGrid the menu was
                // opened on, and reads the row of the first selected cell. With no selection, or
                // any other element type, this throws and the catch below shows the error box.
                var dataContext = (ServerRowViewModel)((DataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget).SelectedCells[0].Item;
                var sb = new StringBuilder();
                sb.AppendFormat("Server name: {0}", dataContext.Name).AppendLine();
                sb.AppendFormat("Address: {0}:{1}", dataContext.IpAddress, dataContext.ConnectionPort).AppendLine();
                var serverVersionConverter = new ServerVersionToStringConverter();
                // The converter is called directly with null target type, parameter and culture,
                // so it must cope with those nulls.
                sb.AppendFormat("Server version: {0}", serverVersionConverter.Convert(dataContext.ServerVersion, null, null, null)).AppendLine();
                sb.AppendFormat("Required game version: {0}", dataContext.GameVersion).AppendLine();
                sb.AppendLine();
                sb.AppendFormat("Map: {0}", dataContext.Map).AppendLine();
                sb.AppendFormat("Mission: {0}", dataContext.Mission).AppendLine();
                sb.AppendFormat("Players: {0}/{1}", dataContext.CurrentPlayers, dataContext.MaxPlayers).AppendLine();
                ClipboardUtils.SetTextToClipboardSafe(sb.ToString());

                // The clipboard has already received the text without the header. Only the message
                // box shows the confirmation line followed by the same details.
                sb.Insert(0, Strings.SBS_Message_ServerInfoCopied + Environment.NewLine);
                SharedResources.ModernMessageBox.Show(sb.ToString(), Strings.SBS_Message_ServerInfoCopiedHeader);

            }
            catch (Exception)
            {
                SharedResources.ModernMessageBox.Show("Unable to copy information to the clipboard.", "Error");
            }
        }

        /// <summary>
        /// Depth-first search of the logical tree that returns the first element of type T whose
        /// Name equals childName, including depObj itself. It returns null when nothing matches.
        /// Elements created only by templates are not in the logical tree, so they are not found.
        /// </summary>
        public static T FindChild<T>(DependencyObject depObj, string childName)
          where T : DependencyObject
        {
            // Confirm obj is valid. 
            if (depObj == null) return null;

            // success case
            if (depObj is T)
            {
                var fe = depObj as FrameworkElement;
                if (fe != null && fe.Name == childName)
                {
                    return depObj as T;
                }
            }

            // Children that are not DependencyObjects, such as plain strings, are skipped. The
            // first match found in any subtree ends the search.
            foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
            {
                var child = rawChild as DependencyObject;
                if (child != null)
                {
                    T childItem = FindChild<T>(child, childName);
                    if (childItem != null) return childItem;
                }
            }

            return null;
        }

        private void FiltersPopup_Opened(object sender, EventArgs e)
        {
            var popup = sender as DependencyObject;
            if (popup != null)
            {
                // A Popup's logical child is its content, so this search reaches the text box
                // inside the popup. If no match is found, focus stays where it was.
                var servernameTextBox = FindChild<TextBox>(popup, "TextBoxServerName");
                if (servernameTextBox != null)
                {
                    servernameTextBox.Focus();
                }

            }
        }

        private void PART_FilterTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the main filter box closes the filters popup. FiltersPopup_OnClosed then
            // re-enables the toggle button.
            var popup = FindName("FiltersPopup") as Popup;
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }
    }
}
