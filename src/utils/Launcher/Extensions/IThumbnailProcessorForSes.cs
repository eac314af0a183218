/*
 * Handles a thumbnail downloaded for an extension, given the downloaded file path and file handle.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    internal interface IThumbnailProcessorForSes
    {
        void ProcessDownloadedThumbnail(ExtensionInfo extension, string downloadedFileSystemObjectPath, ulong fileHandle);
    }
}
