/*
 * Lets the Return key in the preset name box act like a click on the save button.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Launcher.Controls
{
    public partial class AddonManagementPresetPopupContent
    {
        public AddonManagementPresetPopupContent()
        {
            InitializeComponent();            
        }

        private void SaveTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Text bindings by default update their source only when focus is lost, so the
                // typed name is pushed to the source first; otherwise the save command would check
                // and use the old value.
                var bindingExpression = SaveTextBox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null) bindingExpression.UpdateSource();

                // The command runs only if it currently allows it, the same rule an enabled button
                // follows.
                if (SaveButton.Command.CanExecute(null))
                    SaveButton.Command.Execute(null);
            }
        }
    }
}
