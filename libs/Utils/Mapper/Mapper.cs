using System.Linq;
using System.Reflection;

namespace Utils.Mapper
{
    /// <summary>Copies values between objects of different types by property name.</summary>
    public static class Mapper
    {
        /// <summary>
        /// Sets every public writable property of <paramref name="target"/> that has a public readable property of the
        /// same name and an assignable type on <paramref name="source"/> to the source's value.
        /// </summary>
        public static void SetProperties(object source, object target)
        {
            if (source == null || target == null) return;
            var sourceProperties = source.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null)
                .GroupBy(p => p.Name)
                .ToDictionary(g => g.Key, g => g.First());

            foreach (var targetProperty in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!targetProperty.CanWrite || targetProperty.GetSetMethod() == null
                    || targetProperty.GetIndexParameters().Length != 0)
                {
                    continue;
                }
                PropertyInfo sourceProperty;
                if (!sourceProperties.TryGetValue(targetProperty.Name, out sourceProperty)) continue;
                if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType)) continue;
                targetProperty.SetValue(target, sourceProperty.GetValue(source, null), null);
            }
        }
    }
}
