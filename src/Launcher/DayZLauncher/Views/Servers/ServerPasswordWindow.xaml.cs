/*
 * A password dialog bound to ServerPasswordViewModel: the view model's RequestClose sets the
 * dialog result and closes the window, and the password box takes keyboard focus once the window
 * loads.
 */
using System.Windows;
using Launcher.ViewModels.Servers;
using SharedResources.Controls;
using SharedResources.Mvvm;

namespace Launcher.Views.Servers
{
    /// <summary>
    /// Interaction logic for ServerPasswordWindow.xaml
    /// </summary>
    public partial class ServerPasswordWindow : CompositeDialogWindow
    {
        private ServerPasswordViewModel ServerPasswordViewModel { get; set; }

        public ServerPasswordWindow(ServerPasswordViewModel viewModel)
        {
            DataContext = ServerPasswordViewModel = viewModel;

            ServerPasswordViewModel.RequestClose += (sender, args) =>
            {
                DialogResult = args.DialogResult;
                Close();
            };

            InitializeComponent();

            Loaded += OnLoaded;
        }

        /// <summary>
        /// Focus is set in Loaded because PasswordBox, created from the XAML by
        /// InitializeComponent, can only take focus once the window is shown.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            PasswordBox.Focus();
        }
    }
}
