/*
 * Observable download status: downloading flag, counts, sizes and current item name, with a
 * read-only DownloadProgress marked as used implicitly, and Reset.
 */
using System.ComponentModel;
using Utils;

namespace Launcher.Steam
{
    internal interface ISteamDownloadManagerStatus : INotifyPropertyChanged
    {
        bool IsDownloading { get; set; }
        int TotalDownloads { get; set; }
        int CurrentDownloadNumber { get; set; }

        [UsedImplicitly]
        double DownloadProgress { get; }

        ulong TotalSize { get; set; }
        ulong DownloadedSize { get; set; }
        string CurrentItemName { get; set; }
        void Reset();
    }
}
