/*
 * WPF control that describes a command-line switch: ParameterName and IsUsed are dependency
 * properties so that they can be bound, and ToString renders the switch text.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomControls
{
    /// <summary>
    /// A game parameter that is either used (written to the command line as -ParameterName) or not.
    /// </summary>
    public class Parameter : Control
    {
        public static readonly DependencyProperty ParameterNameProperty = DependencyProperty.Register("ParameterName", typeof(string), typeof(Parameter), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty IsUsedProperty = DependencyProperty.Register("IsUsed", typeof(bool), typeof(Parameter), new PropertyMetadata(false));

        public string ParameterName
        {
            get { return (string)GetValue(ParameterNameProperty); }
            set { SetValue(ParameterNameProperty, value); }
        }

        public bool IsUsed
        {
            get { return (bool)GetValue(IsUsedProperty); }
            set { SetValue(IsUsedProperty, value); }
        }

        public override string ToString()
        {
            // IsUsed is not consulted here, and a null ParameterName yields just "-".
            // ValueParameter appends "=" and its value to this text.
            return "-" + ParameterName;
        }
    }
}
