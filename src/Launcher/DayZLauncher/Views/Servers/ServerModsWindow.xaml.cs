using Launcher.ViewModels.Servers;
using SharedResources.Controls;

namespace Launcher.Views.Servers
{
    /// <summary>
    /// Interaction logic for ServerModsWindow.xaml
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    internal partial class ServerModsWindow : CompositeDialogWindow
    {
        private readonly ServerModsListViewModel _vm;

        public ServerModsWindow(ServerModsListViewModel vm)
        {
            InitializeComponent();

            DataContext = _vm = vm;

            // Any RequestClose closes the window. The event args are ignored, so no DialogResult
            // is set.
            _vm.RequestClose += (sender, args) => { Close(); };
        }
    }
}
