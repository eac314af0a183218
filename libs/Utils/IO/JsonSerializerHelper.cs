using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Utils.IO
{
    /// <summary>
    /// JSON storage of the launcher's data. Objects carry their type name where the declared type is not the concrete
    /// one, so that polymorphic members come back as they were saved; only <see cref="KnownTypes"/> are read back.
    /// </summary>
    public static class JsonSerializerHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(JsonSerializerHelper));

        public static readonly List<Type> KnownTypes = new List<Type>();

        private static JsonSerializerSettings CreateSettings()
        {
            return new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = new KnownTypesBinder()
            };
        }

        public static string SerializeToString(object value)
        {
            return JsonConvert.SerializeObject(value, CreateSettings());
        }

        public static T DeserializeFromString<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, CreateSettings());
        }

        public static void SerializeToFile(string path, object value)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(path, SerializeToString(value));
        }

        /// <summary>Reads the file; a missing file gives default(T), an unreadable one throws.</summary>
        public static T DeserializeFromFile<T>(string path)
        {
            if (!File.Exists(path))
            {
                return default(T);
            }
            return DeserializeFromString<T>(File.ReadAllText(path));
        }

        /// <summary>Reads the file; a missing, empty or unreadable file gives <paramref name="defaultValue"/>.</summary>
        public static T DeserializeFromFile<T>(string path, T defaultValue)
        {
            try
            {
                var result = DeserializeFromFile<T>(path);
                return result == null ? defaultValue : result;
            }
            catch (Exception ex)
            {
                Logger.Warn(string.Format("Unable to read {0}", path), ex);
                return defaultValue;
            }
        }

        /// <summary>Resolves type names written into the JSON to <see cref="KnownTypes"/> only; any other type is refused.</summary>
        private sealed class KnownTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var known = KnownTypes.ToList().FirstOrDefault(t => t.FullName == typeName);
                if (known == null)
                {
                    throw new JsonSerializationException(string.Format("Type {0} is not a known type.", typeName));
                }
                return known;
            }
        }
    }
}
