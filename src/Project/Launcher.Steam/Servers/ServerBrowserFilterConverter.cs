/*
 * Serializes a ServerBrowserFilter to text listing only the properties that differ from their
 * type's default. A static constructor gathers the public instance properties once through
 * reflection, and ToString reads each property from the given filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Launcher.Steam.Servers
{
    public class ServerBrowserFilterConverter
    {
        private static readonly HashSet<FieldData> Fields;

        static ServerBrowserFilterConverter()
        {
            Fields = new HashSet<FieldData>();
            foreach (var pi in typeof (ServerBrowserFilter).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var fieldData = new FieldData();
                fieldData.FieldName = pi.Name;
                fieldData.PropertyInfo = pi;
                // Value types get their default instance: false for bool and 0 for int.
                // Activator.CreateInstance on a Nullable type returns null, so unset nullable
                // criteria match null just like reference types.
                fieldData.DefaultValue = fieldData.PropertyInfo.PropertyType.IsValueType ? Activator.CreateInstance(fieldData.PropertyInfo.PropertyType) : null;
                Fields.Add(fieldData);
            }
        }

        public string ToString(ServerBrowserFilter filter)
        {
            var builder = new StringBuilder();
            // The set's enumeration order decides the order of the fields in the output.
            foreach (var fieldData in Fields)
            {
                var value = fieldData.PropertyInfo.GetValue(filter);
                // A non-null but empty Mods list is not equal to null, so it is still written, as
                // " Mods:".
                if (!Equals(value, fieldData.DefaultValue))
                {
                    builder.Append(" ");
                    builder.Append(fieldData.FieldName);
                    builder.Append(":");
                    // Strings and scalars are appended as they are, and other sequences are joined
                    // with commas. For example, HideFull set to true and Mods set to a and b give
                    // " HideFull:True" and " Mods:a,b"; the property name is used, not the
                    // FilterField name.
                    builder.Append(value is string || !(value is System.Collections.IEnumerable) ? value : string.Join(",", ((System.Collections.IEnumerable) value).Cast<object>()));
                }
            }
            return builder.ToString();
        }

        private class FieldData
        {
            public string FieldName { get; set; }
            public PropertyInfo PropertyInfo { get; set; }
            public object DefaultValue { get; set; }
        }
    }
}
