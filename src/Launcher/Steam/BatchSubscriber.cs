/*
 * Subscribes Workshop items in batches. Each call takes up to the given number of items from the
 * content list that carry one of the tags and are neither subscribed nor already requested,
 * remembers them, and asks the facade to subscribe each. The requested set makes repeated calls
 * move on to new items even before Steam reports the subscriptions; Reset clears it. An empty
 * batch raises NoMoreItems, and IsBusy brackets every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SteamLayerWrap;
using SteamLayerWrap.DataStructures;
using Utils;

namespace Launcher.Steam
{
    /// <summary>
    /// Developer tool: subscribes, batch by batch, the Workshop items of the content list that carry one of its tags
    /// and are not subscribed yet.
    /// </summary>
    public class BatchSubscriber
    {
        private readonly LockedWrapper<ISteamAPIWrap> _steamApi;
        private readonly SteamTagListWrap _tags;
        private readonly ILauncherSteamFacade _facade;
        /// <summary>
        /// Shared between SubscribeNext and Reset, so both lock on it.
        /// </summary>
        private readonly HashSet<ulong> _requested = new HashSet<ulong>();
        private bool _isBusy;

        public event EventHandler NoMoreItems;
        public event EventHandler<EventArgs<bool>> BusyChanged;

        public BatchSubscriber(LockedWrapper<ISteamAPIWrap> steamApi, SteamTagListWrap tags, ILauncherSteamFacade facade)
        {
            if (steamApi == null) throw new ArgumentNullException("steamApi");
            if (tags == null) throw new ArgumentNullException("tags");
            _steamApi = steamApi;
            _tags = tags;
            _facade = facade;
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                // The event fires only when the busy state actually changes.
                if (_isBusy == value) return;
                _isBusy = value;
                BusyChanged.Raise(this, new EventArgs<bool>(value));
            }
        }

        /// <summary>Forgets the items requested so far.</summary>
        public void Reset()
        {
            lock (_requested)
                _requested.Clear();
        }

        public void SubscribeNext(int count)
        {
            IsBusy = true;
            try
            {
                var subscribed = new HashSet<ulong>(_steamApi.Do(api => api.GetSubscribedItems()) ?? new List<ulong>());
                List<ulong> next;
                lock (_requested)
                {
                    // Tags match case-insensitively, and items without tags are skipped; with
                    // count 2 and unseen candidates 5, 7 and 9, this call takes 5 and 7 and the
                    // next call takes 9.
                    next = (_steamApi.Do(api => api.GetAddonContentList()) ?? new List<SteamFileInfoWrap>())
                        .Where(t => t.Tags != null && t.Tags.Any(tag => _tags.Contains(tag, StringComparer.InvariantCultureIgnoreCase)))
                        .Select(t => t.PublishedId)
                        .Where(id => !subscribed.Contains(id) && !_requested.Contains(id))
                        .Take(count)
                        .ToList();
                    _requested.UnionWith(next);
                }

                if (next.Count == 0)
                {
                    NoMoreItems.Raise(this, EventArgs.Empty);
                    return;
                }

                foreach (var publishedId in next)
                    _facade.Subscribe(publishedId);
            }
            finally
            {
                // Also runs on the early return and on exceptions, so the busy flag never stays
                // set.
                IsBusy = false;
            }
        }
    }
}
