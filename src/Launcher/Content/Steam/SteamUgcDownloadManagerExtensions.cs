/*
 * Finds the tracked UgcItemStatus whose id equals the extension's Steam id, or null; the
 * identifier cast runs per entry, so an empty list never casts.
 */
using System;
using System.Linq;
using Launcher.Extensions.Models;
using Utils;

namespace Launcher.Steam {
    internal static class SteamUgcDownloadManagerExtensions {
        [CanBeNull]
        public static UgcItemStatus GetStatusForExtension(this ISteamUgcDownloadManager m, [NotNull] ExtensionInfo extension) {
            if (extension == null) {
                throw new ArgumentNullException("extension");
            }
            return m.UgcItemsList.FirstOrDefault(t => t.PublishedId == ((SteamAddonIdentifier) extension.Identifier).PublishId);
        }
    }
}
