// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Collections.Generic;

namespace SteamLayerWrap.DataStructures
{
    /// <summary>The Workshop tags of the game's content: mods and scenarios.</summary>
    public static class TagFactory
    {
        public const string Mod = "Mod";
        public const string Scenario = "Scenario";

        public static List<string> GetAllTags()
        {
            return new List<string> { Mod, Scenario };
        }
    }
}
