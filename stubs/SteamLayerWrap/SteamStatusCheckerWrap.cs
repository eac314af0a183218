// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;

namespace SteamLayerWrap
{
    /// <summary>Watches whether the Steam client runs and is online. The stand-in's client always runs online.</summary>
    public class SteamStatusCheckerWrap
    {
        public event EventHandler<SteamStatusChangedEventArgs> StatusChanged;

        public SteamStatusCheckerWrap()
        {
            CurrentState = new SteamStatusWrap { IsRunning = true, IsOnline = true };
        }

        public SteamStatusWrap CurrentState { get; private set; }
    }

    public class SteamStatusWrap
    {
        public bool IsRunning { get; set; }
        public bool IsOnline { get; set; }
    }

    public class SteamStatusChangedEventArgs : EventArgs
    {
        public SteamStatusChangedEventArgs(SteamStatusWrap currentState)
        {
            CurrentState = currentState;
        }

        public SteamStatusWrap CurrentState { get; private set; }
    }
}
