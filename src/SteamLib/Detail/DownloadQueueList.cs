using Launcher.Steam;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher.Steam
{
    /// <summary>
    /// Thread-aware download queue. Every read goes through GetEnumerator, which copies the list
    /// under SyncRoot, so queries run over a snapshot rather than the live list.
    /// </summary>
    internal class DownloadQueueList : IList<DownloadQueueItem>, IDownloadQueueList, IReadOnlyDownloadQueue
    {
        private readonly SynchronizedCollection<DownloadQueueItem> _innerList = new SynchronizedCollection<DownloadQueueItem>();

        /// <summary>Получить очередной элемент.</summary>
        /// <returns>Элемент или пусто.</returns>
        public DownloadQueueItem GetNext()
        {
            // Monitor locks are reentrant, so taking SyncRoot here and again inside GetEnumerator
            // does not deadlock.
            lock (_innerList.SyncRoot)
            {
                // Items are scanned in list order, so the earliest-added Queued item wins unless
                // Insert or the indexer reordered the list.
                return this.FirstOrDefault(t => t.Status == DownloadItemStatus.Queued);
            }
        }


        /// <summary>
        /// Возвращает файл, который сейчас находится в скачивании (если имеется).
        /// </summary>
        /// <returns>Файл или null.</returns>
        public DownloadQueueItem GetCurrent()
        {
            lock (_innerList.SyncRoot)
            {
                // Only the first in-progress item is returned; GetCurrents exposes all of them if
                // several are marked DownloadInProgress.
                return this.FirstOrDefault(t => t.Status == DownloadItemStatus.DownloadInProgress);
            }
        }

        /// <summary>
        /// Возвращает список файлов, которые сейчас находятся в скачивании.
        /// </summary>
        /// <returns>Последовательность файлов.</returns>
        public IEnumerable<DownloadQueueItem> GetCurrents()
        {
            lock (_innerList.SyncRoot)
            {
                // This query is lazy. It runs when the caller enumerates it, over a fresh snapshot
                // taken then, not while this lock is held.
                return this.Where(t => t.Status == DownloadItemStatus.DownloadInProgress);
            }
        }

        public bool Contains(ulong fileHandle)
        {
            lock (_innerList.SyncRoot)
            {
                // Matches on FileHandle only. Add does not reject duplicates, so several items may
                // share a handle.
                return this.Any(i => i.SteamFileIdentity.FileHandle == fileHandle);
            }
        }
        /// <summary>
        /// Проверяет, есть ли сейчас хоть какие-то файлы в скачивании.
        /// </summary>
        public bool IsAnyDownloading
        {
            get
            {
                // The lock is taken inside GetCurrent, not around this property.
                return this.GetCurrent() != null;
            }
        }

        /// <summary>
        /// Проверяет, есть ли сейчас файлы, ожидающие своей очереди.
        /// </summary>
        public bool IsAnyItemWaiting
        {
            get
            {
                return this.GetNext() != null;
            }
        }

        public IEnumerable<DownloadQueueItem> GetActive()
        {
            lock (_innerList.SyncRoot)
            {
                // Lazy like GetCurrents: Cancelled items are filtered at enumeration time, not
                // when this method returns.
                return this.Where(t => t.Status != DownloadItemStatus.Cancelled);
            }
        }

        /// <summary>Возвращает перечислитель, выполняющий итерацию по коллекции.</summary>
        /// <returns>
        /// <see cref="T:System.Collections.Generic.IEnumerator`1"/>, который может использоваться для перебора коллекции."/>
        /// </returns>
        public IEnumerator<DownloadQueueItem> GetEnumerator()
        {
            lock (_innerList.SyncRoot)
            {
                // ToList copies the items under the lock, so adding or removing items later does
                // not invalidate an enumeration that is already running.
                return this._innerList.ToList().GetEnumerator();
            }
        }

        /// <summary>Возвращает перечислитель, выполняющий итерацию по коллекции.</summary>
        /// <returns>
        /// Объект <see cref="T:System.Collections.IEnumerator"/>, который может использоваться для перебора коллекции."/>
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>Добавляет объект в конец <see cref="T:System.Collections.Generic.ICollection`1"/>.</summary>
        /// <param name="item">Объект, добавляемый в <see cref="T:System.Collections.Generic.ICollection`1"/>. Для ссылочных типов значение может быть равным null.</param>
        public void Add(DownloadQueueItem item)
        {
            // No duplicate check; the same item or file handle can be queued twice.
            this._innerList.Add(item);
        }

        /// <summary>Удаляет все элементы из <see cref="T:System.Collections.Generic.ICollection`1"/>.</summary>
        public void Clear()
        {
            this._innerList.Clear();
        }

        /// <summary>
        /// Возвращает значение, определяющие, содержит ли <see cref="T:System.Collections.Generic.ICollection`1"/> определенное значение.
        /// </summary>
        /// <returns>Значение true, если <paramref name="item"/> найден в <see cref="T:System.Collections.Generic.ICollection`1"/>; в противном случае — значение false.</returns>
        /// <param name="item">Объект, искомый в <see cref="T:System.Collections.Generic.ICollection`1"/>. Для ссылочных типов значение может быть равным null.</param>
        public bool Contains(DownloadQueueItem item)
        {
            // Reference match on the item, unlike Contains(ulong), which compares file handles.
            return this._innerList.Contains(item);
        }

        /// <summary>
        /// Копирует элементы <see cref="T:System.Collections.Generic.ICollection`1"/> в массив <see cref="T:System.Array"/>, начиная с указанного элемента массива <paramref name="array"/>.
        /// </summary>
        /// <param name="array"><see cref="T:System.Array"/> с одним измерением, который является целевым объектом для элементов, скопированных из-<see cref="T:System.Collections.Generic.ICollection`1"/>. В <see cref="T:System.Array"/> должна быть индексация с нуля.</param>
        /// <param name="arrayIndex">Отсчитываемый от нуля индекс в массиве <paramref name="array"/>, указывающий, откуда выполняется копирование.</param>
        public void CopyTo(DownloadQueueItem[] array, int arrayIndex)
        {
            this._innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>Удаляет заданный объект из <see cref="T:System.Collections.Generic.ICollection`1"/>.</summary>
        /// <returns>Значение true, если <paramref name="item"/> успешно удален из <see cref="T:System.Collections.Generic.ICollection`1"/>; в противном случае — значение false.</returns>
        /// <param name="item">Объект, который нужно удалить из <see cref="T:System.Collections.Generic.ICollection`1"/>. Для ссылочных типов значение может быть равным null.</param>
        public bool Remove(DownloadQueueItem item)
        {
            return this._innerList.Remove(item);
        }

        /// <summary>Возвращает количество элементов в <see cref="T:System.Collections.Generic.ICollection`1"/>.</summary>
        /// <returns>Количество элементов, содержащихся в определенном <see cref="T:System.Collections.Generic.ICollection`1"/>.</returns>
        public int Count
        {
            get { return this._innerList.Count; }
        }

        /// <summary>
        /// Возвращает значение, указывающее, является ли <see cref="T:System.Collections.Generic.ICollection`1"/> доступным только для чтения.
        /// </summary>
        /// <returns>Значение true, если <see cref="T:System.Collections.Generic.ICollection`1"/> доступен только для чтения; в противном случае — значение false.</returns>
        public bool IsReadOnly
        {
            // Always false, so Insert, RemoveAt and the indexer setter never fail for being
            // read-only.
            get { return false; }
        }

        /// <summary>Определяет индекс заданного <see cref="T:System.Collections.Generic.IList`1"/>.</summary>
        /// <returns>Индекс <paramref name="item"/>, если он найден в списке; в противном случае — значение -1.</returns>
        /// <param name="item">Объект, который требуется найти в объекте <see cref="T:System.Collections.Generic.IList`1"/>. Для ссылочных типов значение может быть равным null.</param>
        public int IndexOf(DownloadQueueItem item)
        {
            return this._innerList.IndexOf(item);
        }

        /// <summary>
        /// Вставляет элемент в <see cref="T:System.Collections.Generic.IList`1"/> в указанном индексе.
        /// </summary>
        /// <param name="index">Отсчитываемый от нуля индекс, указывающий позицию, в которую требуется вставить <paramref name="item"/>.</param>
        /// <param name="item">Объект, который требуется вставить в <see cref="T:System.Collections.Generic.IList`1"/>. Для ссылочных типов значение может быть равным null.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> не является допустимым индексом в <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">Свойство <see cref="T:System.Collections.Generic.IList`1"/> доступно только для чтения.</exception>
        public void Insert(int index, DownloadQueueItem item)
        {
            this._innerList.Insert(index, item);
        }

        /// <summary>
        /// Удаляет <see cref="T:System.Collections.Generic.IList`1"/> элемент <see cref="T:System.Collections.Generic.IList`1"/> в указанном индексе.
        /// </summary>
        /// <param name="index">Отсчитываемый от нуля индекс удаляемого элемента.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> не является допустимым индексом в <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">Свойство <see cref="T:System.Collections.Generic.IList`1"/> доступно только для чтения.</exception>
        public void RemoveAt(int index)
        {
            this._innerList.RemoveAt(index);
        }

        /// <summary>Возвращает или задает элемент в заданном индексе.</summary>
        /// <returns>Элемент в заданном индексе.</returns>
        /// <param name="index">Отсчитываемый от нуля индекс требуемого элемента.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> не является допустимым индексом в <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">Свойство задано, и <see cref="T:System.Collections.Generic.IList`1"/> доступно только для чтения.</exception>
        public DownloadQueueItem this[int index]
        {
            get { return this._innerList[index]; }
            set { this._innerList[index] = value; }
        }
    }
}
