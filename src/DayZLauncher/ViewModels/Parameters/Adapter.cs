/*
 * XAML markup extension that returns an AppSettingsValueAdapter of the given Type, bound to the
 * default settings and the named property.
 */
using System;
using System.Windows.Markup;

namespace Launcher.ViewModels.Parameters
{
    public class Adapter : MarkupExtension
    {
        public Type Type { get; set; }
        public string PropertyName { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Type must be set before this runs, because MakeGenericType needs it to close the
            // generic adapter.
            return Activator.CreateInstance(typeof(AppSettingsValueAdapter<>).MakeGenericType(Type), Properties.Settings.Default, PropertyName);
        }
    }
}
