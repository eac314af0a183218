/*
 * Plain WPF window for ModsNotLoadableMessageBoxViewModel. It closes when the model raises
 * RequestClose, and the model's NotReadyItemActionResult records which button ended it.
 */
using System.Windows;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for ModsNotLoadableMessageBox.xaml
    /// </summary>
    public partial class ModsNotLoadableMessageBox : Window
    {
        private readonly ModsNotLoadableMessageBoxViewModel _viewModel;
        /// <summary>
        /// Without a view model no close handler is attached and DataContext stays unset.
        /// </summary>
        public ModsNotLoadableMessageBox()
        {
            InitializeComponent();
        }

        public ModsNotLoadableMessageBox(ModsNotLoadableMessageBoxViewModel viewModel)
        {
            _viewModel = viewModel;
            _viewModel.RequestClose += ViewModelOnRequestClose;
            InitializeComponent();
            // Assigned after InitializeComponent, unlike the dependency windows; bindings resolve
            // once the context is set.
            DataContext = _viewModel;
        }

        private void ViewModelOnRequestClose(object sender, System.EventArgs eventArgs)
        {
            Close();
        }
    }
}
