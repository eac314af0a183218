/*
 * Attaches a downloaded preview image file to a Steam-stored extension. It records the file and
 * its handle in the storage info and replaces the preview with a lazily built image source.
 */
using System;
using System.IO;
using System.Windows.Media;
using Launcher.Extensions.Models;
using Utils;
using Utils.IO;

namespace Launcher.Extensions
{
    /// <summary>
    /// Stores a downloaded Workshop preview image as the cached thumbnail of its extension.
    /// </summary>
    internal class ThumbnailProcessor : IThumbnailProcessorForSes
    {
        public void ProcessDownloadedThumbnail(ExtensionInfo extension, string downloadedFileSystemObjectPath, ulong fileHandle)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            var storageInfo = extension.StorageInfo as SteamStorageInfo;
            // Non-Steam extensions, an empty path or a file that does not exist leave the
            // extension untouched.
            if (storageInfo == null || string.IsNullOrEmpty(downloadedFileSystemObjectPath) || !File.Exists(downloadedFileSystemObjectPath))
                return;

            storageInfo.CachedPreviewImage = new FileInfo(downloadedFileSystemObjectPath);
            storageInfo.PreviewImageFileHandle = fileHandle;
            extension.PreviewImage = new Lazy<ImageSource>(() => BitmapImageHelper.CreateImageSource(downloadedFileSystemObjectPath));
        }
    }
}
