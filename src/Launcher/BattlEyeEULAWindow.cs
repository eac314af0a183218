/*
 * Binds the window to a new view model and, when it raises RequestClose, closes with the dialog
 * result it passes.
 */
using Launcher.ViewModels;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher
{
	public partial class BattlEyeEULAWindow
	{
		public BattlEyeEULAWindow()
		{
            var vm = new BattlEyeEULAViewModel();
            vm.RequestClose += (o, args) =>
            {
                DialogResult = args.DialogResult;
                Close();
            };
            DataContext = vm;
			InitializeComponent();
		}
	}
}
