/*
 * Copies a FileDownloadWrap's handle, published id, file name and size into properties that only
 * the constructor sets. The copy-failed and download-failed messages both carry this same type.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    /// <summary>A Workshop file download (by file handle) that failed.</summary>
    public class FileDownloadArg
    {
        public FileDownloadArg(FileDownloadWrap wrap)
        {
            FileHandle = wrap.FileHandle;
            PublishedId = wrap.PublishedId;
            Filename = wrap.Filename;
            FileSize = wrap.FileSize;
        }

        public ulong FileHandle { get; private set; }
        public ulong PublishedId { get; private set; }
        public string Filename { get; private set; }
        public ulong FileSize { get; private set; }
    }
}
