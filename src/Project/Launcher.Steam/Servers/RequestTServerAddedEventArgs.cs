/*
 * Event data for a server reported at a given index, raised by RequestT.AddServer through
 * ServerFound.
 */
using System;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class RequestTServerAddedEventArgs : EventArgs
    {
        public RequestTServerAddedEventArgs(int serverIndex, GameServerItemWrap serverData)
        {
            ServerIndex = serverIndex;
            ServerData = serverData;
        }

        public int ServerIndex { get; set; }
        public GameServerItemWrap ServerData { get; set; }
    }
}
