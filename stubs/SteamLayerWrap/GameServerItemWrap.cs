// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
namespace SteamLayerWrap
{
    /// <summary>A server of a server list query (gameserveritem_t).</summary>
    public class GameServerItemWrap
    {
        /// <summary>IPv4 address in host byte order.</summary>
        public uint IP { get; set; }
        public ushort QueryPort { get; set; }
        public ushort ConnectionPort { get; set; }
        public string Name { get; set; }
        public string Map { get; set; }
        public string GameDescription { get; set; }
        public int Players { get; set; }
        public int MaxPlayers { get; set; }
        public int Ping { get; set; }
        public int ServerVersion { get; set; }
        public bool Password { get; set; }
        public bool Secure { get; set; }
        public string Tags { get; set; }
    }
}
