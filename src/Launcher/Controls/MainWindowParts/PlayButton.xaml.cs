/*
 * Code-behind for the play button control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Launcher.Controls.MainWindowParts
{
	public partial class PlayButton : UserControl
	{
		public PlayButton()
		{
			InitializeComponent();
		}
	}
}
