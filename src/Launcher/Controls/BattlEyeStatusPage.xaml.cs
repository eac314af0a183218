using System.Windows.Controls;
using System.Windows.Markup;

namespace Launcher.Controls {
    /// <summary>
    /// Interaction logic for BattlEyeStatusPage.xaml
    /// </summary>
    public partial class BattlEyeStatusPage : UserControl {
        /// <summary>
        /// InitializeComponent loads the XAML and wires up named elements. It must run before any
        /// of them are used.
        /// </summary>
        public BattlEyeStatusPage() {
            InitializeComponent();
        }
    }
}
