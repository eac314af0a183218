using System.Linq;
using System.Reflection;

namespace Utils.Mapper
{
    /// <summary>Copies values between objects of different types by property name.</summary>
    public static class Mapper
    {
        /// <summary>
        /// Sets every public writable property of <paramref name="target"/> that has a public readable property of the
        /// same name on <paramref name="source"/> to the source's value, where the source's declared type or the value
        /// itself fits the target property.
        /// </summary>
        public static void SetProperties(object source, object target)
        {
            if (source == null || target == null) return;
            var sourceProperties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var targetProperty in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!targetProperty.CanWrite || targetProperty.GetSetMethod() == null
                    || targetProperty.GetIndexParameters().Length != 0)
                {
                    continue;
                }
                // The name first, so that only the types of same-named properties are read.
                var sourceProperty = sourceProperties.FirstOrDefault(p => p.Name == targetProperty.Name && p.CanRead
                    && p.GetGetMethod() != null && p.GetIndexParameters().Length == 0);
                if (sourceProperty == null) continue;
                var value = sourceProperty.GetValue(source, null);
                if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType)
                    && !targetProperty.PropertyType.IsInstanceOfType(value)) continue;
                targetProperty.SetValue(target, value, null);
            }
        }
    }
}
