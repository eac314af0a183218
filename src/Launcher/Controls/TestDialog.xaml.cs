using System.Windows.Controls;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for TestDialog.xaml
    /// </summary>
    public partial class TestDialog : ModalDialogUserControl
    {
        /// <summary>
        /// Uses the base parameterless constructor, so the dialog starts without a heading.
        /// </summary>
        public TestDialog()
        {
            InitializeComponent();
        }
    }
}
