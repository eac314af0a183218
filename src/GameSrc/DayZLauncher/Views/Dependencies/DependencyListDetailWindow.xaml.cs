/*
 * Hosts a DependencyListDetailViewModel as a dialog. The view model becomes the binding source,
 * and its RequestClose event closes the window, so the model decides when the dialog ends.
 */
using SharedResources.Controls;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for DependencyListDetailWindow.xaml
    /// </summary>
    public partial class DependencyListDetailWindow : CompositeDialogWindow
    {
        private readonly ViewModels.DependencyListDetailViewModel _vm;

        public DependencyListDetailWindow(ViewModels.DependencyListDetailViewModel vm)
        {
            DataContext = _vm = vm;
            vm.RequestClose += (sender, args) => Close();

            InitializeComponent();
        }
    }
}
