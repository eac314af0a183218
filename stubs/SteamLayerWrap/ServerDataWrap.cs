// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Collections.Generic;

namespace SteamLayerWrap
{
    /// <summary>What a server's rules tell: its mods, its accepted signatures and its DLC.</summary>
    public class ServerDataWrap
    {
        public ServerDataWrap()
        {
            ModList = new List<ServerModInfo>();
            SignatureList = new List<string>();
        }

        public List<ServerModInfo> ModList { get; set; }
        public List<string> SignatureList { get; set; }
        public bool IsModListOverflowed { get; set; }
        public bool IsSignatureListOverflowed { get; set; }

        /// <summary>Bit flags of the DLC the server runs.</summary>
        public uint DlcFlags { get; set; }
    }
}
