/*
 * Holds one server's data as the browser reports it. FromWrap derives the key, both endpoints, the
 * player ratio, the parsed game tags and the third-person flag from a GameServerItemWrap. Mods,
 * signatures, DLC flags and overflow markers are filled in afterwards from the rules reply. The
 * constructor starts the tags and collections empty, so a server whose rules never arrive still
 * has non-null lists.
 */
using System.Collections.Generic;
using System.Net;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// A server as Steam's server browser reports it: the list answer (<see cref="GameServerItemWrap"/>)
    /// completed by the server's rules (<see cref="ServerDataWrap"/>, see ServerBrowserService.ApplyServerDataToServerInfo).
    /// </summary>
    public class ServerInfo : IServerInfo
    {
        public ServerInfo(int index, ServerKey key, IPEndPoint connectionEndPoint)
        {
            Index = index;
            Key = key;
            // The query endpoint is derived from the key, so it always has the key's address and
            // query port.
            QueryEndPoint = new IPEndPoint(key.Address, key.Port);
            // The connection endpoint is passed in; FromWrap gives it the key's address with the
            // separate game port.
            ConnectionEndPoint = connectionEndPoint;
            GameTags = new GameTags();
            ModList = new List<ServerModInfo>();
            SignatureList = new HashSet<string>();
        }

        public ServerKey Key { get; private set; }
        public int Index { get; private set; }
        public IPEndPoint QueryEndPoint { get; private set; }
        public IPEndPoint ConnectionEndPoint { get; private set; }
        public string Name { get; set; }
        public string Map { get; set; }
        public string Mission { get; set; }
        public float PlayersRatio { get; set; }
        public int CurrentPlayers { get; set; }
        public int MaxPlayers { get; set; }
        public int Ping { get; set; }
        public int ServerVersion { get; set; }
        public int RequiredVersion { get; set; }
        public int RequiredBuild { get; set; }
        public int AllowedBuild { get; set; }
        public bool RequirePassword { get; set; }
        public bool IsVacEnabled { get; set; }
        public string Tags { get; set; }
        public GameTags GameTags { get; set; }
        public Dlcs DownloadableContent { get; set; }
        public List<ServerModInfo> ModList { get; set; }
        public bool IsThirdPersonViewEnabled { get; set; }
        public bool IsModListOverflowed { get; set; }
        public bool IsSignatureListOverflowed { get; set; }
        public HashSet<string> SignatureList { get; set; }
        public bool RequiresExpansionTerrain { get; set; }

        public static ServerInfo FromWrap(int index, GameServerItemWrap item)
        {
            // The key uses the query port, not the connection port, so two entries differ only
            // when their address or query port differs.
            var key = new ServerKey(item.IP, item.QueryPort);
            // Max(1, MaxPlayers) avoids dividing by zero: 10 players with MaxPlayers 0 gives a
            // ratio of 10, and with 60 about 0.17. RequiredVersion copies ServerVersion, while
            // RequiredBuild and AllowedBuild stay 0. Null tags become an empty string.
            var info = new ServerInfo(index, key, new IPEndPoint(key.Address, item.ConnectionPort))
            {
                Name = item.Name,
                Map = item.Map,
                Mission = item.GameDescription,
                CurrentPlayers = item.Players,
                MaxPlayers = item.MaxPlayers,
                PlayersRatio = (float)item.Players / System.Math.Max(1, item.MaxPlayers),
                Ping = item.Ping,
                ServerVersion = item.ServerVersion,
                RequiredVersion = item.ServerVersion,
                RequirePassword = item.Password,
                IsVacEnabled = item.Secure,
                Tags = item.Tags ?? "",
            };
            // Parses the already non-null Tags, replacing the empty GameTags set by the
            // constructor.
            info.GameTags = GameTags.Parse(info.Tags);
            // Third person counts as enabled unless the tags set disable3rdPerson to true; a
            // missing value means enabled.
            info.IsThirdPersonViewEnabled = !(info.GameTags.disable3rdPerson ?? false);
            return info;
        }
    }
}
