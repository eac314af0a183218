/*
 * Turns filter text into a nullable boolean and back. The text is trimmed and lower-cased first,
 * so " YES " reads as true. Text in neither list, or a null or non-string value, gives null.
 * Writing back turns null into an empty string and a boolean into "true" or "false", so each of
 * the three values survives a round trip.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Reads a filter value as a yes/no answer ("true", "yes", "1", "on" / "false", "no", "0", "off");
    /// anything else means "no matter".
    /// </summary>
    public class SpecialNullableBooleanConverter : TypeConverter
    {
        /// <summary>
        /// The single letters y and t also count as true, and n and f as false.
        /// </summary>
        private static readonly string[] TrueValues = { "true", "yes", "y", "1", "on", "t" };
        private static readonly string[] FalseValues = { "false", "no", "n", "0", "off", "f" };

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((value as string) ?? "").Trim().ToLowerInvariant();
            if (Array.IndexOf(TrueValues, text) > -1)
            {
                return true;
            }
            if (Array.IndexOf(FalseValues, text) > -1)
            {
                return false;
            }
            return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Any value that is not null must be a bool here, or the cast throws.
                return value == null ? "" : ((bool)value ? "true" : "false");
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
