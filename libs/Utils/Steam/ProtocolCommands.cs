using System.Diagnostics;
using System.Globalization;
using System.Linq;
using log4net;

namespace Utils.Steam
{
    /// <summary>Hands commands to the Steam client through its steam:// protocol.</summary>
    public static class ProtocolCommands
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ProtocolCommands));

        public static void OpenGameworkshop(int appId)
        {
            Run(string.Format(CultureInfo.InvariantCulture, "steam://url/SteamWorkshopPage/{0}", appId));
        }

        public static void OpenGameworkshopWithRequiredTags(int appId, string[] requiredTags)
        {
            // Each tag is escaped and becomes its own parameter: null tags give none, and {"Map",
            // "Co op"} gives "&requiredtags[]=Map&requiredtags[]=Co%20op".
            var tags = string.Concat((requiredTags ?? new string[0])
                .Select(t => "&requiredtags[]=" + System.Uri.EscapeDataString(t)));
            Run(string.Format(CultureInfo.InvariantCulture,
                "steam://openurl/https://steamcommunity.com/workshop/browse/?appid={0}{1}", appId, tags));
        }

        public static void OpenWorkshopItemPage(ulong publishedFileId)
        {
            Run(string.Format(CultureInfo.InvariantCulture, "steam://url/CommunityFilePage/{0}", publishedFileId));
        }

        public static void ValidateGame(int appId)
        {
            Run(string.Format(CultureInfo.InvariantCulture, "steam://validate/{0}", appId));
        }

        public static void OpenUsersWorkshopItems(ulong steamId, int appId)
        {
            Run(string.Format(CultureInfo.InvariantCulture,
                "steam://openurl/https://steamcommunity.com/profiles/{0}/myworkshopfiles/?appid={1}", steamId, appId));
        }

        private static void Run(string command)
        {
            try
            {
                // Process.Start on a URL string opens it through the protocol's shell association.
                Process.Start(command);
            }
            catch (System.Exception ex)
            {
                // Failures are logged with the full command and not passed on, so callers get no
                // exception from starting the command.
                Logger.Warn(string.Format("Unable to run Steam command {0}", command), ex);
            }
        }
    }
}
