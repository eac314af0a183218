/*
 * Code-behind for a filter panel whose only logic keeps a clicked radio button checked.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    /// Логика взаимодействия для FilterControl.xaml
    /// </summary>
    public partial class FilterControl : UserControl
    {
        public FilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets IsChecked again on the sender; the as-cast skips any sender that is not a
        /// RadioButton.
        /// </summary>
        private void RadioBtnEnabled_Clicked(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton != null)
                radioButton.IsChecked = true;
        }
    }
}
