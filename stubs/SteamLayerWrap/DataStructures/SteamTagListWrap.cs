// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Collections.Generic;

namespace SteamLayerWrap.DataStructures
{
    /// <summary>A list of Workshop tags (SteamParamStringArray_t).</summary>
    public class SteamTagListWrap : List<string>
    {
        public SteamTagListWrap()
        {
        }

        public SteamTagListWrap(IEnumerable<string> tags)
            : base(tags)
        {
        }
    }
}
