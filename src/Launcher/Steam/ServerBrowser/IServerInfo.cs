using System.Collections.Generic;
using System.Net;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Most members have setters, so an instance can be refreshed in place; Key and both endpoints
    /// are read-only. PlayersRatio is CurrentPlayers over MaxPlayers, e.g. 30 of 60 gives 0.5.
    /// </summary>
    public interface IServerInfo
    {
        /// <summary>
        /// Returns object's key by which this instance is indexed.
        /// </summary>
        /// <returns>Server's key</returns>
        ServerKey Key { get; }

        /// <summary>
        /// Instances are looked up by Key, as in IServerBrowserListFuture.Servers; Index is a
        /// separate number.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Returns object's ip-port endpoint - used for pinging of the server.
        /// </summary>
        /// <returns>Server's ping endpoint</returns>
        IPEndPoint QueryEndPoint { get; }

        /// <summary>
        /// Returns object's ip-port endpoint - used for connecting to the server.
        /// </summary>
        /// <returns>Server's connection endpoint</returns>
        IPEndPoint ConnectionEndPoint { get; }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        /// <returns>Server name</returns>
        string Name { get; set; }

        /// <summary>
        /// Gets the map name.
        /// </summary>
        /// <returns>Map name</returns>
        string Map { get; set; }

        /// <summary>
        /// Gets the mission name.
        /// </summary>
        /// <returns>Mission name</returns>
        string Mission { get; set; }

        /// <summary>
        /// Gets object's player-to-max_player ratio.
        /// </summary>
        /// <returns>Player ratio</returns>
        float PlayersRatio { get; set; }

        /// <summary>
        /// Gets value representing count of players connected to the server.
        /// </summary>
        /// <returns>Current player count</returns>
        int CurrentPlayers { get; set; }

        /// <summary>
        /// Gets value representing maximal player count of the server.
        /// </summary>
        /// <returns>Max player count</returns>
        int MaxPlayers { get; set; }

        /// <summary>
        /// Gets value representing response time for server in milliseconds.
        /// </summary>
        /// <returns>RTT</returns>
        int Ping { get; set; }

        /// <summary>
        /// Gets the server version.
        /// </summary>
        /// <returns>Server version</returns>
        int ServerVersion { get; set; }

        /// <summary>
        /// Gets the required version.
        /// </summary>
        /// <returns>Required version</returns>
        int RequiredVersion { get; set; }

        /// <summary>
        /// Gets the required build.
        /// </summary>
        /// <returns>Required build</returns>
        int RequiredBuild { get; set; }

        /// <summary>
        /// Gets the allowed build.
        /// </summary>
        /// <returns>Allowed build</returns>
        int AllowedBuild { get; set; }

        /// <summary>
        /// Gets value whether this server requires password.
        /// </summary>
        /// <returns><c>true</c> when the server requires password</returns>
        bool RequirePassword { get; set; }

        /// <summary>
        /// Whether the server has Valve Anti-Cheat enabled.
        /// </summary>
        bool IsVacEnabled { get; set; }

        /// <summary>
        /// Gets various server flags.
        /// </summary>
        /// <returns>Server's flags</returns>
        string Tags { get; set; }
        /// <summary>
        /// Held beside the raw Tags string; nothing here keeps the two in step.
        /// </summary>
        GameTags GameTags { get; set; }

        /// <summary>
        /// Gets downloadable content (expansions) the server has installed.
        /// </summary>
        /// <returns>Flag for specific content.</returns>
        Dlcs DownloadableContent { get; set; }

        /// <summary>
        /// Gets list of mods the server has loaded.
        /// </summary>
        /// <returns>List of mods</returns>
        List<ServerModInfo> ModList { get; set; }

        /// <summary>
        /// Gets value whether user is able to use 'Third person view' feature for specific server.
        /// </summary>
        /// <returns><c>true</c> if 'Third person view' may be used</returns>
        bool IsThirdPersonViewEnabled { get; set; }

        /// <summary>
        /// Gets value whether server's mod list is overflowed.
        /// </summary>
        /// <returns><c>true</c> if mod list is overflowed</returns>
        bool IsModListOverflowed { get; set; }

        /// <summary>
        /// Gets value whether server's signature list is overflowed.
        /// </summary>
        /// <returns><c>true</c> if signature list is overflowed</returns>
        bool IsSignatureListOverflowed { get; set; }

        /// <summary>
        /// Gets server's set of signatures.
        /// </summary>
        /// <returns>Set of signatures</returns>
        HashSet<string> SignatureList { get; set; }

        /// <summary>
        /// Kept apart from the DownloadableContent flags; ServerJoinButtonMode has an
        /// ExpansionTerrainMissing value for this case.
        /// </summary>
        bool RequiresExpansionTerrain { get; set; }
    }
}
