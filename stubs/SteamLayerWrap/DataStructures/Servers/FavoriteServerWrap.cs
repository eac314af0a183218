// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
namespace SteamLayerWrap.DataStructures.Servers
{
    /// <summary>An entry of the user's favorite servers.</summary>
    public class FavoriteServerWrap
    {
        /// <summary>IPv4 address in host byte order.</summary>
        public uint IP { get; set; }
        public ushort QueryPort { get; set; }
    }
}
