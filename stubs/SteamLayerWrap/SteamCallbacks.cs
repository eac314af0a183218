// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Collections.Generic;

namespace SteamLayerWrap
{
    /// <summary>
    /// Pending call results of the stand-in. Like SteamAPI_RunCallbacks, they are delivered only when
    /// <see cref="SteamAPIRunner"/> ticks, on the runner's thread.
    /// </summary>
    internal static class SteamCallbacks
    {
        private static readonly object Sync = new object();
        private static readonly Queue<Action> Pending = new Queue<Action>();

        public static void Post(Action callback)
        {
            lock (Sync)
            {
                Pending.Enqueue(callback);
            }
        }

        public static void Run()
        {
            while (true)
            {
                Action callback;
                lock (Sync)
                {
                    if (Pending.Count == 0)
                    {
                        return;
                    }

                    callback = Pending.Dequeue();
                }

                callback();
            }
        }
    }

    /// <summary>Result codes of the Steam client (EResult) that the stand-in reports.</summary>
    public static class SteamResult
    {
        public const int FileNotFound = 9;
    }
}
