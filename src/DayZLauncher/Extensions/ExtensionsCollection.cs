/*
 * Holds a list of ExtensionInfo that can be serialized as a data-contract collection. Its suppress
 * and resume calls only flip a private flag. TemporarySuppressNotifications wraps that pair in a
 * disposable: it suppresses when constructed and resumes on Dispose, so it fits a using block.
 */
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
using System.Runtime.Serialization;
using System;

namespace Launcher.Extensions
{
    [CollectionDataContract]
    public class ExtensionsCollection : List<ExtensionInfo>, IExtensionsCollection
    {
        public bool IsItemPropertyChangeNotificationSuppressed { get; set; }

        bool _enabled = true;

        public ExtensionsCollection() { }
        public ExtensionsCollection(IEnumerable<ExtensionInfo> extensions) : base(extensions) { }

        /// <summary>
        /// Copies the items into a new list and then into an array, so the caller gets a snapshot
        /// whose length and order stay fixed while the collection is changed.
        /// </summary>
        public ExtensionInfo[] ToSyncArray()
        {
            return new List<ExtensionInfo>(this).ToArray();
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
        }

        /// <summary>
        /// Dispose resumes unconditionally, so with nested scopes the first inner Dispose already
        /// turns the flag back on.
        /// </summary>
        public class TempSuppressNotifications : IDisposable
        {
            readonly ExtensionsCollection _c;

            public TempSuppressNotifications(ExtensionsCollection c)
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
