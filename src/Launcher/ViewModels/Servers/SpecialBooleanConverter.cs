using System.ComponentModel;
using System.Globalization;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// As <see cref="SpecialNullableBooleanConverter"/>, for a filter value that is either on or off.
    /// </summary>
    public class SpecialBooleanConverter : SpecialNullableBooleanConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value) as bool? ?? false;
        }
    }
}
