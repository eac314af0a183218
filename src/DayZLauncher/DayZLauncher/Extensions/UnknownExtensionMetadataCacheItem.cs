/*
 * A metadata cache entry built from an addon identifier alone; it adds nothing to its base class.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class UnknownExtensionMetadataCacheItem : ExtensionMetadataCacheItem
    {
        public UnknownExtensionMetadataCacheItem(IAddonIdentifier id)
            : base(id)
        {
        }
    }
}
