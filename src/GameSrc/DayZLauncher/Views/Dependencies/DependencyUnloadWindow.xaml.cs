/*
 * Dialog window for DependencyUnloadViewModel, built the same way as the load dialog: the model is
 * the binding source, and the window closes when the model raises RequestClose.
 */
using System.Diagnostics.CodeAnalysis;
using SharedResources.Controls;

namespace Launcher.Views
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1633:FileMustHaveHeader", Justification = "Reviewed. Suppression is OK here.")]
    public partial class DependencyUnloadWindow : CompositeDialogWindow
    {
        private readonly ViewModels.DependencyUnloadViewModel _vm;

        public DependencyUnloadWindow(ViewModels.DependencyUnloadViewModel vm)
        {
            DataContext = _vm = vm;
            // The view model's event now holds a delegate to this window, so the window stays
            // reachable for as long as that subscription exists.
            vm.RequestClose += (sender, args) => Close();

            InitializeComponent();
        }
    }
}
