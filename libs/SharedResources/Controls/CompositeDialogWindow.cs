using System.Windows;

namespace SharedResources.Controls
{
    /// <summary>Base of the launcher's dialog windows: a tool window centred on its owner, not shown in the taskbar.</summary>
    public class CompositeDialogWindow : Window
    {
        public CompositeDialogWindow()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.Height;
        }
    }
}
