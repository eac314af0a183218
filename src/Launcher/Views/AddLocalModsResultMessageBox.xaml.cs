using System.Windows;

namespace Launcher.Views
{
    /// <summary>Lists the local mod folders that could not be added and why.</summary>
    internal partial class AddLocalModsResultMessageBox : Window
    {
        public AddLocalModsResultMessageBox()
        {
            InitializeComponent();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
