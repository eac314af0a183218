// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;

namespace SteamLayerWrap
{
    /// <summary>A mod that a server runs, as its rules name it.</summary>
    public class ServerModInfo : IEquatable<ServerModInfo>
    {
        public string Name { get; set; }
        public ulong Hash { get; set; }
        public ulong PublishedId { get; set; }
        public bool IsOptionalOnServer { get; set; }
        public bool IsRequiredByMission { get; set; }

        public bool Equals(ServerModInfo other)
        {
            return other != null
                   && Name == other.Name
                   && Hash == other.Hash
                   && PublishedId == other.PublishedId
                   && IsOptionalOnServer == other.IsOptionalOnServer
                   && IsRequiredByMission == other.IsRequiredByMission;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ServerModInfo);
        }

        public override int GetHashCode()
        {
            return ((Name ?? string.Empty).GetHashCode() * 397) ^ Hash.GetHashCode() ^ PublishedId.GetHashCode();
        }
    }
}
