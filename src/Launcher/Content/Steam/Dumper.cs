using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Utils;

namespace Launcher.Steam {
    public static class Dumper {

        /// <summary>
        /// The name comes from the static type T, so a derived object passed as its base type shows
        /// the base type's name.
        /// </summary>
        public static string DumpObject<T>(T obj) {
            return string.Format("{0}({1})", typeof (T).Name, DumpProperties(obj));
        }

        // a simple object dumper that can be a useful tool during development
        // many times I have wanted to quickly be able to see what properties an object had at runtime and this does that
        // best used with small simple objects... not tested or built for anything else
        public static string DumpProperties<T>(T obj) {
            // Reads TypeDescriptor properties, not fields; a property whose value is null prints
            // as "(null)".
            var fields = from descriptor in System.ComponentModel.TypeDescriptor.GetProperties(obj).Cast<System.ComponentModel.PropertyDescriptor>()
                         select new { descriptor, name = descriptor.Name } into a
                         select new { a, value = a.descriptor.GetValue(obj) } into a
                         select new KeyValuePair<string, string>(a.a.name, (a.value ?? "(null)").ToString());

            return string.Join(", ", fields.Select(t => t.Key + " = " + t.Value));
        }
    }
}
