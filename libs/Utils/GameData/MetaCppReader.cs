using System;
using System.Globalization;
using System.Linq;

namespace Utils.GameData
{
    /// <summary>The meta.cpp that Steam Workshop puts in a mod folder (protocol 1).</summary>
    public class MetaCppV1
    {
        public ulong PublishedId { get; set; }

        public string Name { get; set; }

        /// <summary>Publish time stamp; changes with every update of the item.</summary>
        public ulong Timestamp { get; set; }
    }

    public class MetaCppReader
    {
        public MetaCppV1 Load(string path)
        {
            var entries = new CppReader().Load(path);
            var result = new MetaCppV1();
            foreach (var entry in entries)
            {
                var value = entry.Value.Trim().Trim('"');
                switch (entry.Key.ToLowerInvariant())
                {
                    case "publishedid":
                        result.PublishedId = ParseUnsigned(value);
                        break;
                    case "name":
                        result.Name = value;
                        break;
                    case "timestamp":
                        result.Timestamp = ParseUnsigned(value);
                        break;
                }
            }
            return result;
        }

        private static ulong ParseUnsigned(string value)
        {
            ulong u;
            if (ulong.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out u)) return u;
            long l;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return unchecked((ulong)l);
            throw new FormatException("Invalid number in meta.cpp: " + value);
        }
    }
}
