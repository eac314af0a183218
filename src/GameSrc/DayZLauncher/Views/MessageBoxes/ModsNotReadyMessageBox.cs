/*
 * WPF dialog shell for ModsNotReadyMessageBoxViewModel. It closes whenever the model raises
 * RequestClose, including when the model closes itself after every listed mod has become ready.
 */
using System;
using SharedResources.Controls;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for ModsNotReadyMessageBox.xaml
    /// </summary>
    public partial class ModsNotReadyMessageBox : CompositeDialogWindow
    {
        private readonly ModsNotReadyMessageBoxViewModel _viewModel;

        /// <summary>
        /// Without a view model nothing subscribes to RequestClose, so the window closes only
        /// through its own frame.
        /// </summary>
        public ModsNotReadyMessageBox()
        {
            InitializeComponent();
        }

        public ModsNotReadyMessageBox(ModsNotReadyMessageBoxViewModel viewModel)
        {
            _viewModel = viewModel;
            _viewModel.RequestClose += ViewModelOnRequestClose;
            InitializeComponent();
            DataContext = _viewModel;
        }

        private void ViewModelOnRequestClose(object sender, EventArgs eventArgs)
        {
            Close();
        }
    }
}
