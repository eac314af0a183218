// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Threading;

namespace SteamLayerWrap
{
    /// <summary>
    /// Ticks the Steam API on its own thread: raises <see cref="BeforeTick"/>, delivers the pending call results
    /// (SteamAPI_RunCallbacks) and raises <see cref="AfterTick"/>.
    /// </summary>
    public class SteamAPIRunner
    {
        private static readonly TimeSpan NormalInterval = TimeSpan.FromMilliseconds(50);
        private static readonly TimeSpan SlowInterval = TimeSpan.FromMilliseconds(500);

        private readonly ManualResetEvent _stopped = new ManualResetEvent(false);
        private TimeSpan _interval = NormalInterval;
        private Thread _thread;

        public event EventHandler BeforeTick;
        public event EventHandler AfterTick;

        /// <param name="steamApi">
        /// The launcher's (locked) Steam API. Like SteamAPI_RunCallbacks, the runner delivers the call results of the
        /// whole client, so it needs nothing of it.
        /// </param>
        public SteamAPIRunner(object steamApi)
        {
            if (steamApi == null)
            {
                throw new ArgumentNullException(nameof(steamApi));
            }
        }

        public void Run()
        {
            if (_thread != null)
            {
                return;
            }

            _stopped.Reset();
            _thread = new Thread(Loop) { IsBackground = true, Name = "Steam API runner" };
            _thread.Start();
        }

        public void Stop()
        {
            _stopped.Set();
            _thread = null;
        }

        public void SetNormalSpeed()
        {
            _interval = NormalInterval;
        }

        public void SetSlowSpeed()
        {
            _interval = SlowInterval;
        }

        private void Loop()
        {
            while (!_stopped.WaitOne(_interval))
            {
                BeforeTick?.Invoke(this, EventArgs.Empty);
                SteamCallbacks.Run();

                AfterTick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
