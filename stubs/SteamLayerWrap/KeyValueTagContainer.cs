// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Collections.Generic;

namespace SteamLayerWrap
{
    /// <summary>
    /// Reads the key-value tags of a Workshop item: "signature" (one per key name of the item's bisign files),
    /// "libs32" / "libs64" ("1" when the item ships 32 / 64 bit libraries) and "version".
    /// </summary>
    public class KeyValueTagContainer
    {
        public const string SignatureKey = "signature";
        public const string Libs32Key = "libs32";
        public const string Libs64Key = "libs64";
        public const string VersionKey = "version";

        public List<string> Signatures { get; private set; }
        public bool Contains32BitLibs { get; private set; }
        public bool Contains64BitLibs { get; private set; }
        public string Version { get; private set; }

        public void Load(IEnumerable<KeyValuePair<string, string>> keyValueStore)
        {
            Signatures = new List<string>();
            Contains32BitLibs = false;
            Contains64BitLibs = false;
            Version = null;

            foreach (var pair in keyValueStore)
            {
                if (string.Equals(pair.Key, SignatureKey, StringComparison.OrdinalIgnoreCase))
                {
                    Signatures.Add(pair.Value);
                }
                else if (string.Equals(pair.Key, Libs32Key, StringComparison.OrdinalIgnoreCase))
                {
                    Contains32BitLibs = pair.Value == "1";
                }
                else if (string.Equals(pair.Key, Libs64Key, StringComparison.OrdinalIgnoreCase))
                {
                    Contains64BitLibs = pair.Value == "1";
                }
                else if (string.Equals(pair.Key, VersionKey, StringComparison.OrdinalIgnoreCase))
                {
                    Version = pair.Value;
                }
            }
        }
    }
}
