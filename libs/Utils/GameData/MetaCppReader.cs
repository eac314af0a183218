/*
 * Gets the publish timestamp out of a Workshop meta.cpp through CppReader.
 */
using System;
using System.Globalization;

namespace Utils.GameData
{
    /// <summary>The meta.cpp that Steam Workshop puts in a mod folder (protocol 1).</summary>
    public class MetaCppV1
    {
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
                // The key is matched ignoring case; with several timestamp lines the last wins,
                // and with none Timestamp stays 0.
                if (string.Equals(entry.Key, "timestamp", StringComparison.OrdinalIgnoreCase))
                {
                    result.Timestamp = ParseUnsigned(entry.Value.Trim().Trim('"'));
                }
            }
            return result;
        }

        private static ulong ParseUnsigned(string value)
        {
            ulong u;
            if (ulong.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out u)) return u;
            long l;
            // A negative number keeps its bit pattern, so "-1" becomes 18446744073709551615.
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return unchecked((ulong)l);
            throw new FormatException("Invalid number in meta.cpp: " + value);
        }
    }
}
