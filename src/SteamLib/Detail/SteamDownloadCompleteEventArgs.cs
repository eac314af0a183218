using System;

namespace Launcher.Steam
{
    /// <summary>Уведомление о завершении скачки предмета из Steam.</summary>
    internal class SteamDownloadCompleteEventArgs : EventArgs
    {
        /// <summary>Получает скачанный файл.</summary>
        /// <value>Объект.<see cref="!:SteamDownloadQueueItem"/></value>
        public DownloadQueueItem DownloadQueueItem { get; private set; }

        /// <summary>Инициализирует новый экземпляр события.</summary>
        /// <param name="downloadQueueItem">Скачанный файл.</param>
        public SteamDownloadCompleteEventArgs(DownloadQueueItem downloadQueueItem)
        {
            // Stored without a null check, so handlers should not assume DownloadQueueItem is set.
            this.DownloadQueueItem = downloadQueueItem;
        }
    }
}
