/*
 * Base for the server mod actions. Equality and hash follow ServerModInfo, and Equals(object) also
 * requires the same runtime type.
 */
using System;
using SteamLayerWrap;

namespace Launcher.ViewModels.Servers.Actions
{
    public abstract class ServerModAction : IServerModAction, IEquatable<ServerModAction>
    {
        public ServerModInfo ServerModInfo { get; set; }
        /// <summary>
        /// This typed overload skips the type check. A LoadModAction and an UnloadAction with the
        /// same ServerModInfo are therefore equal here, but not through Equals(object).
        /// </summary>
        public bool Equals(ServerModAction other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return object.Equals(this.ServerModInfo, other.ServerModInfo);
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
            return Equals((ServerModAction)obj);
        }

        public override int GetHashCode()
        {
            // A null ServerModInfo hashes to 0, which is consistent with Equals, where two null
            // infos compare equal.
            if (ServerModInfo == null)
            {
                return 0;
            }
            return ServerModInfo.GetHashCode();
        }
    }
}
