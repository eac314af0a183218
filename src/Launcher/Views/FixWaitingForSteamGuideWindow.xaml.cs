using System.Windows;
using SharedResources.Controls;

namespace Launcher.Views
{
    /// <summary>
    /// Steps that help when the launcher keeps waiting for the Steam client.
    /// </summary>
    public partial class FixWaitingForSteamGuideWindow : CompositeDialogWindow
    {
        public FixWaitingForSteamGuideWindow()
        {
            InitializeComponent();
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
