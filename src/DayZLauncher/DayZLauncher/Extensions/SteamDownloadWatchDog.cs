/*
 * Raises NoActivitity when Steam downloads seem stalled. Progress and completion events from the
 * download manager record the last activity time. A 5-second timer, running between Start and
 * Stop, checks whether more than the threshold (30 seconds by default) has passed since then. If
 * so, and items are queued but none is being downloaded, the event fires; it repeats on every tick
 * while this holds. Elapsed runs on a thread-pool thread.
 */
using System;
using System.Linq;
using System.Timers;
using Launcher.Steam;
using Utils;
using Timer = System.Timers.Timer;

namespace Launcher.Extensions
{
    internal class SteamDownloadWatchDog : IDisposable
    {
        public EventHandler NoActivitity;

        private readonly ISteamUgcDownloadManager _steamUgcDownload;
        private readonly TimeSpan _treshold;

        /// <summary>
        /// Starts as DateTime.MinValue, so before any download event the threshold counts as
        /// exceeded on the first tick.
        /// </summary>
        private DateTime _lastUpdateTime;
        private readonly Timer _timer;

        public SteamDownloadWatchDog([NotNull] ISteamUgcDownloadManager steamUgcDownload)
            :this(steamUgcDownload, TimeSpan.FromSeconds(30))
            {}

        public SteamDownloadWatchDog([NotNull] ISteamUgcDownloadManager steamUgcDownload, TimeSpan treshold)
        {
            if (steamUgcDownload == null)
            {
                throw new ArgumentNullException("steamUgcDownload");
            }

            _steamUgcDownload = steamUgcDownload;
            _treshold = treshold;

            _steamUgcDownload.UgcDownloadProgressChanged += (sender, args) => UpdateLastTime();
            _steamUgcDownload.UgcDownloadComplete += (sender, args) => UpdateLastTime();

            _timer = new Timer(TimeSpan.FromSeconds(5).TotalMilliseconds);
            _timer.Elapsed += TimerOnElapsed;
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // With a 30 s threshold, activity 20 s ago returns here; activity 40 s ago goes on to
            // check the item list.
            if (DateTime.UtcNow - _lastUpdateTime <= _treshold)
            {
                return;
            }

            if (_steamUgcDownload.UgcItemsList.Any(t => t.IsQueued) && !_steamUgcDownload.UgcItemsList.Any(t => t.IsBeingDownloaded))
            {
                NoActivitity.Raise(this, EventArgs.Empty);
            }
        }

        private void UpdateLastTime()
        {
            _lastUpdateTime = DateTime.UtcNow;
        }

        public  void Dispose()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }
    }
}
