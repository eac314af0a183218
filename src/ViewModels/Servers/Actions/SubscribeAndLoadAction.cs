/*
 * Action to subscribe to a Workshop item by published id and load it. Equality and hash use
 * SteamId alone, so name, bitness and ServerModInfo are ignored when comparing.
 */
using System;
using Launcher.Steam;

namespace Launcher.ViewModels.Servers.Actions
{
    public class SubscribeAndLoadAction : ServerModAction, IEquatable<SubscribeAndLoadAction>
    {
        public string DisplayName { get; private set; }

        public ulong SteamId { get; private set; }

        public string Author { get; private set; }

        public ulong Size { get; private set; }

        public string Bitness { get; set; }

        /// <summary>
        /// Only DisplayName and SteamId are assigned here. Author, Size and Bitness keep their
        /// defaults: null, 0 and null.
        /// </summary>
        public SubscribeAndLoadAction(string name, ulong steamId, string author, ulong size)
        {
            this.DisplayName = name;
            this.SteamId = steamId;
        }

        public SubscribeAndLoadAction(SteamFileInfo steamFileInfo)
        {
            this.DisplayName = steamFileInfo.Title;
            this.SteamId = steamFileInfo.PublishedId;
            // The 32-bit check runs first, so an item with both 32- and 64-bit libraries is
            // labelled 32-bit-only. With neither, Bitness stays null.
            if (steamFileInfo.Contains32BitLibs)
            {
                Bitness = $"({Strings.ExtensionInfo_Flag32bitOnly})";
            }
            else if (steamFileInfo.Contains64BitLibs)
            {
                Bitness = $"({Strings.ExtensionInfo_Flag64bitOnly})";
            }
        }
        public bool Equals(SubscribeAndLoadAction other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return SteamId == other.SteamId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((SubscribeAndLoadAction)obj);
        }

        public override int GetHashCode()
        {
            // Consistent with Equals: two instances with id 42 get the same hash whatever their
            // other fields hold.
            return SteamId.GetHashCode();
        }
    }
}
