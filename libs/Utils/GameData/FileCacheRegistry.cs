/*
 * Keeps one entry per file path, made from that file's contents, and hands it back only while the
 * file is unchanged. Subclasses say which path, write time and length an entry holds. GetCore
 * compares the last two with a fresh look at the disk. Add, Save and Load all lock the same
 * dictionary, so callers on several threads share it. Save writes all entries as a JSON array, and
 * Load merges such an array into the entries already held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Utils.GameData
{
    /// <summary>
    /// A cache of data computed from files, keyed by full path (case-insensitive). An entry is returned only while the
    /// file keeps the write time and length it had when the entry was made. Saved to and loaded from a stream as JSON.
    /// </summary>
    public abstract class FileCacheRegistry<T> where T : class
    {
        /// <summary>
        /// Paths are compared ignoring case, so two spellings of one path share an entry.
        /// </summary>
        private readonly Dictionary<string, T> _entries = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        protected abstract string GetFileName(T entry);

        protected abstract DateTime GetLastWriteTimeUtc(T entry);

        protected abstract long GetLength(T entry);

        /// <summary>
        /// Only the lookup is locked; the disk check runs outside it. A stale entry gives null but
        /// stays stored until Add or Load replaces it.
        /// </summary>
        protected T GetCore(FileInfo file)
        {
            T entry;
            lock (_entries)
            {
                if (!_entries.TryGetValue(file.FullName, out entry)) return null;
            }
            // FileInfo caches its state, so Refresh is needed to compare against the file as it is
            // now.
            file.Refresh();
            if (!file.Exists || file.Length != GetLength(entry) || file.LastWriteTimeUtc != GetLastWriteTimeUtc(entry))
            {
                return null;
            }
            return entry;
        }

        public void Add(T entry)
        {
            lock (_entries)
            {
                // An entry for a path already present replaces the old one.
                _entries[GetFileName(entry)] = entry;
            }
        }

        public void Save(Stream stream)
        {
            List<T> entries;
            lock (_entries)
            {
                entries = _entries.Values.ToList();
            }
            // The writer is flushed but not disposed, so the caller's stream stays open.
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.Write(JsonConvert.SerializeObject(entries));
            writer.Flush();
            // Cuts off what is left when the stream held a longer earlier save, which would
            // otherwise leave invalid JSON after the new array.
            if (stream.CanSeek) stream.SetLength(stream.Position);
        }

        public void Load(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.UTF8);
            // JSON null or empty text gives an empty list instead of failing.
            var entries = JsonConvert.DeserializeObject<List<T>>(reader.ReadToEnd()) ?? new List<T>();
            lock (_entries)
            {
                // Entries without a path cannot be keyed and are skipped. Loaded entries overwrite
                // same-path ones, and others stay.
                foreach (var entry in entries.Where(e => e != null && GetFileName(e) != null))
                {
                    _entries[GetFileName(entry)] = entry;
                }
            }
        }
    }

    /// <summary>Cache of PBO hashes and signatures.</summary>
    public class PboRegistry : FileCacheRegistry<PboMetaData>
    {
        public PboMetaData Get(FileInfo file)
        {
            return GetCore(file);
        }

        protected override string GetFileName(PboMetaData entry) { return entry.FileName; }

        protected override DateTime GetLastWriteTimeUtc(PboMetaData entry) { return entry.LastWriteTimeUtc; }

        protected override long GetLength(PboMetaData entry) { return entry.Length; }
    }

    /// <summary>Cache of parsed .bisign files.</summary>
    public class BisignRegistry : FileCacheRegistry<BisignMetadata>
    {
        public BisignMetadata Get(string path)
        {
            return GetCore(new FileInfo(path));
        }

        protected override string GetFileName(BisignMetadata entry) { return entry.FileName; }

        protected override DateTime GetLastWriteTimeUtc(BisignMetadata entry) { return entry.LastWriteTimeUtc; }

        protected override long GetLength(BisignMetadata entry) { return entry.Length; }
    }
}
