/*
 * Event data pairing a server's key with its info, both settable after construction.
 */
using System;

namespace Launcher.Steam.Servers
{
    public class ServerAvailableEventArgs : EventArgs
    {
        public ServerAvailableEventArgs(ServerKey serverKey, IServerInfo serverInfo)
        {
            ServerKey = serverKey;
            ServerInfo = serverInfo;
        }

        public ServerKey ServerKey { get; set; }

        public IServerInfo ServerInfo { get; set; }
    }
}
