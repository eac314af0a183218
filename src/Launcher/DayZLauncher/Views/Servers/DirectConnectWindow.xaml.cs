/*
 * A dialog bound to DirectConnectViewModel that closes itself, with the view model's chosen dialog
 * result, when the view model raises RequestClose.
 */
using System.Windows;
using Launcher.ViewModels.Servers;
using SharedResources.Controls;
using SharedResources.Mvvm;

namespace Launcher.Views.Servers
{
    /// <summary>
    /// Interaction logic for DirectConnectWindow.xaml
    /// </summary>
    public partial class DirectConnectWindow : CompositeDialogWindow
    {
        private readonly DirectConnectViewModel _vm;

        public DirectConnectWindow(DirectConnectViewModel vm)
        {
            DataContext = _vm = vm;

            InitializeComponent();

            // Subscribing on Loaded and unsubscribing on Unloaded ties the handler to the window
            // being in the visual tree, so the view model keeps no reference to an unloaded
            // window.
            Loaded += (sender, args) =>
            {
                _vm.RequestClose += OnRequestClose;
            };

            Unloaded += (sender, args) =>
            {
                _vm.RequestClose -= OnRequestClose;
            };
        }

        private void OnRequestClose(object sender, RequestCloseDialogEventArgs args)
        {
            DialogResult = args.DialogResult;
            Close();
        }
    }
}
