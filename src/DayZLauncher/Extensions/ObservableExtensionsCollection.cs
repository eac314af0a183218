/*
 * An observable, data-contract list of ExtensionInfo built on ThreadSafeObservableCollection whose
 * notifications can be switched off during bulk edits. While the flag is false,
 * OnCollectionChanged and OnPropertyChanged drop their events. ResumeNotifications sets the flag
 * again and raises Count, Item[] and a Reset, so listeners rebuild their view once instead of
 * reacting to every edit. TemporarySuppressNotifications ties suppress and resume to a using
 * block.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using Launcher.Extensions.Models;
using Utils.Collections;

namespace Launcher.Extensions
{
    [CollectionDataContract]
    public class ObservableExtensionsCollection : ThreadSafeObservableCollection<Models.ExtensionInfo>
    {
        bool _enabled = true;

        /// <summary>
        /// Pass-through accessors that attach and detach handlers on the base event unchanged.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }

        public bool IsItemPropertyChangeNotificationSuppressed { get; set; }

        /// <summary>
        /// Events raised while suppressed are discarded, not queued; the Reset sent on resume
        /// stands in for all of them.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_enabled)
            {
                base.OnCollectionChanged(e);
            }
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_enabled)
            {
                base.OnPropertyChanged(e);
            }
        }

        public IDisposable TemporarySuppressNotifications()
        {
            return new TempSuppressNotifications(this);
        }

        public void SuppressNotifications()
        {
            _enabled = false;
        }

        public void ResumeNotifications()
        {
            _enabled = true;
            // "Count" and "Item[]" are the property names that bindings watch on an observable
            // collection, so both are raised before the Reset.
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Resume fires on every Dispose, so nested scopes each send a full Reset, and the inner
        /// one re-enables notifications early.
        /// </summary>
        public class TempSuppressNotifications : IDisposable
        {
            readonly ObservableExtensionsCollection _c;

            public TempSuppressNotifications(ObservableExtensionsCollection c)
            {
                _c = c;
                _c.SuppressNotifications();
            }

            public void Dispose()
            {
                _c.ResumeNotifications();
            }
        }
    }
}
