using System.Windows;

namespace CustomControls
{
    /// <summary>
    /// A game parameter with a value, written to the command line as -Name=Value.
    /// </summary>
    public class ValueParameter : Parameter
    {
        public static readonly DependencyProperty ParamValueProperty = DependencyProperty.Register("ParamValue", typeof(string), typeof(ValueParameter), new PropertyMetadata(default(string)));

        public string ParamValue
        {
            get { return (string)GetValue(ParamValueProperty); }
            set { SetValue(ParamValueProperty, value); }
        }

        /// <summary>
        /// The value as it goes on the command line.
        /// </summary>
        protected virtual string GetCoerceValue()
        {
            return ParamValue;
        }

        public override string ToString()
        {
            return base.ToString() + "=" + GetCoerceValue();
        }
    }
}
