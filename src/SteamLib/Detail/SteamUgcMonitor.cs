/*
 * Forwards Steam UGC item queries and download requests to the UGC download monitor, reached
 * through a Steam API wrapper. Init must run first: it stores the wrapper and marks the monitor
 * initialized once the API exposes a download monitor. Each query runs inside the wrapper's Do
 * call and throws InvalidOperationException while the monitor is uninitialized.
 */
using System;
using SteamLayerWrap;
using Utils;
using Utils.Messaging;
using Utils.Threading;

namespace Launcher.Steam
{
    using Context = IContext;

    public class SteamUgcMonitor : ISteamUgcMonitor
    {
        private LockedWrapper<SteamLayerWrap.ISteamAPIWrap> _steamApiWrap;

        private readonly Utils.Threading.IContext _uiContext;

        private readonly IMediator _mediator;

        /// <summary>
        /// Set only by Init; the query methods check it before touching the wrapper.
        /// </summary>
        public bool IsInitialized { get; private set; }

        public SteamUgcMonitor(Context uiContext, [NotNull]IMediator mediator)
        {
            if (mediator == null)
            {
                throw new ArgumentNullException(nameof(mediator));
            }

            _uiContext = uiContext;
            _mediator = mediator;
        }
        

        /// <summary>
        /// Overload that uses only the identity's published id.
        /// </summary>
        public SteamLayerWrap.UGCItemStateWrap GetItemState([NotNull] SteamFileIdentity identity)
        {
            if (identity == null)
            {
                throw new ArgumentNullException(nameof(identity));
            }

            return this.GetItemState(identity.PublishedId);
        }

        public SteamLayerWrap.UGCItemStateWrap GetItemState(ulong publishedId)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");
            }

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetItemState(publishedId));
        }

        public SteamLayerWrap.UGCItemStateWrap GetItemStateDirect(ulong publishedId)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");
            }

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetItemStateDirect(publishedId));
        }

        public SteamLayerWrap.UGCInstallInfoWrap GetInstallInfo(ulong publishedId)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");
            }

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetItemInstallInfo(publishedId));
        }

        public SteamLayerWrap.DownloadProgressWrap GetDownloadProgress(ulong publishedId)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("SteamUgcMonitor is not initialized.");
            }

            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.GetDownloadInfo(publishedId));
        }

        /// <summary>
        /// Priority is reduced to a flag: High passes true, any other value passes false.
        /// </summary>
        public bool RequestItemDownload(ulong publishedId, DownloadPriority priority = DownloadPriority.Normal)
        {
            return _steamApiWrap.Do(api => api.UGCDownloadMonitor.RequestItemDownload(publishedId, priority == DownloadPriority.High));
        }

        /// <summary>
        /// The check runs through the wrapper's Do. Once IsInitialized is true, a later Init still
        /// replaces the stored wrapper but leaves the flag set. If the API has no download monitor,
        /// the flag stays false and every query method throws.
        /// </summary>
        public void Init(LockedWrapper<SteamLayerWrap.ISteamAPIWrap> steamApiWrap)
        {
            _steamApiWrap = steamApiWrap;
            _steamApiWrap.Do(api =>
            {
                if (IsInitialized) return;
                if (api.UGCDownloadMonitor != null) IsInitialized = true;
            });
        }
    }
}
