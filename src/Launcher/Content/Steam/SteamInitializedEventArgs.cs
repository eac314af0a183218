/*
 * Event payload with three read-only flags about Steam startup: initialized, client running and
 * online.
 */
using System;

namespace Launcher.Steam {
    public class SteamInitializedEventArgs : EventArgs {
        public bool IsInitialized { get; private set; }

        public bool IsSteamClientRunning { get; private set; }

        public bool IsOnline { get; private set; }

        /// <summary>
        /// Arguments come in the order initialized, online, client running, not the property order.
        /// </summary>
        public SteamInitializedEventArgs(bool isInitialized, bool isOnline, bool isClientRunning) {
            IsInitialized = isInitialized;
            IsSteamClientRunning = isClientRunning;
            IsOnline = isOnline;
        }
    }
}
