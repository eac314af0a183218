/*
 * Code-behind for a control defined wholly in markup; the constructor only loads that markup.
 */
namespace Launcher.Controls
{
    public partial class AddonManagementOverlays
    {
        public AddonManagementOverlays()
        {
            InitializeComponent();
        }
    }
}
