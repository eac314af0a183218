/*
 * Event data for a client status change: whether the client process is running and whether it is
 * online.
 */
using System;

namespace Launcher.Steam
{
    public class ClientStatusChangedEventArgs : EventArgs
    {
        public bool IsClientOnline { get; set; }

        public bool IsClientRunning { get; set; }

        public ClientStatusChangedEventArgs(bool isClientRunning, bool isClientOnline)
        {
            IsClientOnline = isClientOnline;
            IsClientRunning = isClientRunning;
        }
    }
}
