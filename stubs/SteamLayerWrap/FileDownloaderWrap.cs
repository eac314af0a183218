// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;

namespace SteamLayerWrap
{
    /// <summary>Downloads Workshop files by handle (ISteamRemoteStorage::UGCDownloadToLocation) and copies them.</summary>
    public class FileDownloaderWrap
    {
        public event EventHandler<FileDownloadCopyWrap> CopyComplete;
        public event EventHandler<FileDownloadWrap> CopyFailed;
        public event EventHandler<FileDownloadProgressWrap> DownloadProgressChanged;
        public event EventHandler<FileDownloadWrap> DownloadFailed;

        /// <summary>No Workshop file is in reach: the download fails.</summary>
        public void StartDownload(ulong fileHandle, ulong publishedId, string path)
        {
            SteamCallbacks.Post(() => DownloadFailed?.Invoke(this, new FileDownloadWrap(fileHandle, publishedId, path, 0)));
        }

        /// <summary>Nothing is ever being downloaded, so there is nothing to cancel.</summary>
        public void CancelDownload(ulong fileHandle)
        {
        }
    }

    public class FileDownloadWrap : EventArgs
    {
        public FileDownloadWrap()
        {
        }

        public FileDownloadWrap(ulong fileHandle, ulong publishedId, string filename, ulong fileSize)
        {
            FileHandle = fileHandle;
            PublishedId = publishedId;
            Filename = filename;
            FileSize = fileSize;
        }

        public ulong FileHandle { get; set; }
        public ulong PublishedId { get; set; }
        public string Filename { get; set; }
        public ulong FileSize { get; set; }
    }

    public class FileDownloadProgressWrap : EventArgs
    {
        public ulong FileHandle { get; set; }
        public ulong PublishedId { get; set; }
        public ulong Done { get; set; }
        public ulong Total { get; set; }
    }

    public class FileDownloadCopyWrap : EventArgs
    {
        public ulong FileHandle { get; set; }
        public ulong PublishedId { get; set; }
        public string Destination { get; set; }
    }
}
