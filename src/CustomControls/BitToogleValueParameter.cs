/*
 * Registers an int dependency property named ParameterValue, with default 0, on a ValueParameter
 * subclass.
 */
using System.Windows;

namespace Launcher.Controls
{
    public class BitToogleValueParameter : CustomControls.ValueParameter
    {
        public static readonly DependencyProperty ParameterValueProperty = DependencyProperty.Register(
              "ParameterValue", typeof(int), typeof(BitToogleValueParameter), new PropertyMetadata(0));
    }
}
