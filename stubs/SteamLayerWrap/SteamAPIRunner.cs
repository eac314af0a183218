// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Threading;

namespace SteamLayerWrap
{
    /// <summary>
    /// Ticks the Steam API on its own thread: raises <see cref="BeforeTick"/>, delivers the pending call results
    /// (under the API's lock) and raises <see cref="AfterTick"/>.
    /// </summary>
    public class SteamAPIRunner
    {
        private static readonly TimeSpan NormalInterval = TimeSpan.FromMilliseconds(50);
        private static readonly TimeSpan SlowInterval = TimeSpan.FromMilliseconds(500);

        private readonly object _syncRoot;
        private readonly ManualResetEvent _stopped = new ManualResetEvent(false);
        private TimeSpan _interval = NormalInterval;
        private Thread _thread;

        public event EventHandler BeforeTick;
        public event EventHandler AfterTick;

        /// <param name="steamApi">
        /// The owner of the Steam API (the launcher's locked wrapper); its SyncRoot, when it has one, is held while
        /// the call results are delivered.
        /// </param>
        public SteamAPIRunner(object steamApi)
        {
            if (steamApi == null)
            {
                throw new ArgumentNullException(nameof(steamApi));
            }

            var syncRootProperty = steamApi.GetType().GetProperty("SyncRoot");
            _syncRoot = syncRootProperty?.GetValue(steamApi) ?? steamApi;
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
                lock (_syncRoot)
                {
                    SteamCallbacks.Run();
                }

                AfterTick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
