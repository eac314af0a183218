using System.Windows.Controls;

namespace Launcher.Views.Servers
{
    /// <summary>
    /// Логика взаимодействия для ServersPage.xaml
    /// </summary>
    public partial class ServersPage : UserControl
    {
        /// <summary>
        /// All content and bindings come from ServersPage.xaml. This only loads it.
        /// </summary>
        public ServersPage()
        {
            InitializeComponent();
        }
    }
}
