/*
 * Dialog window for DependencyLoadViewModel. The model is set as DataContext before the XAML
 * loads, and its RequestClose event closes the window.
 */
using SharedResources.Controls;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for DependencyLoadWindow.xaml
    /// </summary>
    public partial class DependencyLoadWindow : CompositeDialogWindow
    {
        private readonly ViewModels.DependencyLoadViewModel _vm;

        public DependencyLoadWindow(ViewModels.DependencyLoadViewModel vm)
        {
            DataContext = _vm = vm;
            vm.RequestClose += (sender, args) => Close();

            InitializeComponent();
        }
    }
}
