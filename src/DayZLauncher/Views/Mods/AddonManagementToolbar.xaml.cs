using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Launcher.Controls
{
    public partial class AddonManagementToolbar
    {
        public AddonManagementToolbar()
        {
            InitializeComponent();

            //Ctrl+F / Ctrl+E focus the filter box, also when pressed elsewhere in the main window
            if (Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.KeyDown += OnKeyDown;

            //Select the whole text inside the text box when it gets focused. Useful if there is already a string inside the box.
            FilterRightTextBox.GotKeyboardFocus += FilterBoxOnGotFocus;

            //Workaround that the above focus will only happen onMouseButtonDown and before there is an actual focus. MouseLeftButtonUp will overwrite the selection.
            //Note that such clicks are only not handled when not keyboard focused. Otherwise we would prevent regular text selection within textboxes.
            FilterRightTextBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;

            // The bottom box gets the same select-all behaviour. Only one of the two filter boxes
            // is made visible at a time.
            FilterBottomTextBox.GotKeyboardFocus += FilterBoxOnGotFocus;
            FilterBottomTextBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
        }

        private void FilterBoxOnGotFocus(object sender, RoutedEventArgs e)
        {
            var filterBox = sender as TextBox;
            if (filterBox != null)
                filterBox.SelectAll();
        }

        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var filterBox = sender as TextBox;
            if (filterBox != null && !filterBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                // Focusing raises GotKeyboardFocus, which selects all the text.
                filterBox.Focus();
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && (e.Key == Key.F || e.Key == Key.E))
            {
                // The handler sits on the main window and is never removed, so it also fires while
                // this toolbar is hidden. A hidden toolbar ignores the shortcut.
                if (!IsVisible)
                    return;

                // When both boxes are visible, the right box takes focus.
                if (FilterRightTextBox.IsVisible)
                {
                    FilterRightTextBox.Focus();
                    FilterRightTextBox.SelectAll();
                }
                else if (FilterBottomTextBox.IsVisible)
                {
                    FilterBottomTextBox.Focus();
                    FilterBottomTextBox.SelectAll();
                }
            }
        }

        private void FrameworkElement_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The right filter is shown only when more than 270 px remain beside the left buttons.
            // Its width leaves a 30 px gap and is capped at 300. For example, 500 px free gives
            // 300, and 290 px free gives 260.
            if (PrimaryToolbar.ActualWidth - LeftButtonsStack.ActualWidth > 270)
            {                
                FilterRight.Width = Math.Min(300, PrimaryToolbar.ActualWidth - LeftButtonsStack.ActualWidth - 30);
                FilterRight.Visibility = Visibility.Visible;
                FilterBottom.Visibility = Visibility.Collapsed;
            }
            else
            {
                FilterRight.Visibility = Visibility.Collapsed;
                FilterBottom.Visibility = Visibility.Visible;
            }
        }
    }
}
