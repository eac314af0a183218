/*
 * Holds display metadata for an addon, keyed by its identifier, and a synchronized keyed
 * collection that indexes those items by that identifier.
 */
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class ExtensionMetadataCacheItem
    {

        public IAddonIdentifier Identifier { get; set; }

        public string Title { get; set; }

        public ulong? FileSize { get; set; }

        public string Author { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Only the identifier is required; the title, size, author and description stay unset.
        /// </summary>
        public ExtensionMetadataCacheItem(IAddonIdentifier id)
        {
            Identifier = id;
        }

        /// <summary>
        /// Chains to the identifier constructor; the size is nullable, and the description defaults
        /// to null when omitted.
        /// </summary>
        public ExtensionMetadataCacheItem(IAddonIdentifier id, string displayName, ulong? sizeInByte, string author, string description = null) : this(id)
        {
            Title = displayName;
            FileSize = sizeInByte;
            Author = author;
            Description = description;
        }
    }

    public class ExtensionMetadataCacheItemCollection : SynchronizedKeyedCollection<IAddonIdentifier, ExtensionMetadataCacheItem>
    {
        /// <summary>
        /// Keys come from each item's Identifier, so lookups depend on how IAddonIdentifier
        /// compares for equality.
        /// </summary>
        protected override IAddonIdentifier GetKeyForItem(ExtensionMetadataCacheItem item)
        {
            return item.Identifier;
        }
    }
}
