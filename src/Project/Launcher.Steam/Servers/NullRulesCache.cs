/*
 * An IRulesCache that stores nothing: Set discards its input, Contains is always false and Get
 * always returns null.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class NullRulesCache : IRulesCache
    {
        public void Set(ServerKey key, ServerDataWrap data)
        {
        }

        public bool Contains(ServerKey key)
        {
            return false;
        }

        public ServerDataWrap Get(ServerKey key)
        {
            return null;
        }
    }
}
