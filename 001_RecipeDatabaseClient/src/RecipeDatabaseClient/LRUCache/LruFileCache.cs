/*
 * Stores byte arrays as files under a root directory and tracks them in least-recently-used order,
 * keeping their total size under a byte limit. Each key maps to an entry with its file path and
 * size, and OrderedKeys lists the keys from most to least recently used. Add writes the file, puts
 * the key first and evicts from the back; Get also puts its key first. Every change, and every
 * successful read, is written to three state files in the root, which the constructor loads again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.LRUCache
{
    public class LruFileCache
    {
        /// <summary>
        /// The file names are set in the static constructor, so they are ready before the instance
        /// constructor combines them with the root.
        /// </summary>
        private static readonly string EntriesJson;
        private static readonly string KeysJson;
        private static readonly string SizeJson;
        private long _currentSize;
        private Dictionary<string, LruFileCacheEntry> _entries;
        private readonly string _entriesPath;
        private readonly ILruFileCacheHandler _fileHandler;
        private readonly string _keysPath;
        private readonly long _maxSize;
        private readonly string _root;
        private readonly string _sizePath;
        private List<string> _orderedKeys;
        public List<string> OrderedKeys
        {
            get => _orderedKeys;
            private set => _orderedKeys = value;
        }

        /// <summary>
        /// 50 × 1024 × 1024 = 52,428,800 bytes.
        /// </summary>
        internal const long DefaultMaxSize = 50L * 1024 * 1024;

        public LruFileCache()
            : this(Path.Combine(Path.GetTempPath(), "RecipeDatabaseClient", "filecache"), DefaultMaxSize, new LruFileCacheHandler())
        {
        }

        public LruFileCache(string root, long maxSize, ILruFileCacheHandler handler)
        {
            _root = root;
            _maxSize = maxSize;
            _fileHandler = handler;
            _entries = new Dictionary<string, LruFileCacheEntry>();
            // The directory part of root combined with the entries file name is the root itself,
            // so this step creates the cache root.
            var directory = Path.GetDirectoryName(Path.Combine(_root, EntriesJson));

            // When the directory is null, the paths and OrderedKeys stay unset and nothing is
            // loaded; Dispose then writes nothing.
            if (directory != null)
            {
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                _entriesPath = Path.Combine(_root, EntriesJson);
                _keysPath = Path.Combine(_root, KeysJson);
                _sizePath = Path.Combine(_root, SizeJson);
                OrderedKeys = new List<string>();
                Load();
            }
        }

        /// <summary>
        /// Rewrites all three files in full: the entries and key order as JSON, and the size as
        /// plain text.
        /// </summary>
        private void Store()
        {
            var contents = JsonConvert.SerializeObject(_entries);
            File.WriteAllText(_entriesPath, contents);
            contents = JsonConvert.SerializeObject(_orderedKeys);
            File.WriteAllText(_keysPath, contents);
            File.WriteAllText(_sizePath, $"{_currentSize}");
        }

        private void Load()
        {
            // Only the entries and keys files are checked before reading; size.json is read as
            // well, so a missing or non-numeric size file makes long.Parse or File.ReadAllText
            // throw from the constructor.
            if (File.Exists(_entriesPath) && File.Exists(_keysPath))
            {
                var contents = File.ReadAllText(_entriesPath);
                _entries = JsonConvert.DeserializeObject<Dictionary<string, LruFileCacheEntry>>(contents);
                contents = File.ReadAllText(_keysPath);
                _orderedKeys = JsonConvert.DeserializeObject<List<string>>(contents);
                contents = File.ReadAllText(_sizePath);
                _currentSize = long.Parse(contents);
            }
        }

        /// <summary>
        /// The index must be valid. Example: keys [a, b, c] with index 2 become [c, a, b].
        /// </summary>
        private void MoveToFirst(int index)
        {
            var key = _orderedKeys[index];
            _orderedKeys.RemoveAt(index);
            _orderedKeys.Insert(0, key);
        }

        /// <summary>
        /// Stores the data of a key as the most recently used, then removes the least recently used files until
        /// the cache is within its size.
        /// </summary>
        public void Add(string key, byte[] data)
        {
            var directory = Path.Combine(_root, _fileHandler.GenerateDirPathFromIdentifier(key));
            Directory.CreateDirectory(directory);
            // The file name is the uppercase hex SHA-256 of the UTF-8 key, 64 characters long, so
            // different keys that share a handler directory get distinct files.
            var path = Path.Combine(directory, Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(key))));
            File.WriteAllBytes(path, data);

            // Re-adding a key first subtracts its old size and drops its old position, so the key
            // appears only once in the order and the size is counted once.
            if (_entries.TryGetValue(key, out var previous))
            {
                _currentSize -= previous.Size;
                _orderedKeys.Remove(key);
            }

            _entries[key] = new LruFileCacheEntry { Size = data.Length, Path = path, Modified = DateTime.UtcNow };
            _orderedKeys.Insert(0, key);
            _currentSize += data.Length;

            // Evicts from the back. Example: limit 100 with b of 50 and c of 30 stored; adding a
            // of 40 gives 120, evicting c brings it to 90, leaving [a, b]. Data larger than the
            // whole limit is itself evicted, and its file deleted, once the older keys are gone.
            while (_currentSize > _maxSize && _orderedKeys.Count > 0)
            {
                var oldest = _orderedKeys[_orderedKeys.Count - 1];
                var entry = _entries[oldest];
                if (File.Exists(entry.Path))
                    File.Delete(entry.Path);
                _entries.Remove(oldest);
                _orderedKeys.RemoveAt(_orderedKeys.Count - 1);
                _currentSize -= entry.Size;
            }

            // Saves the state after eviction, so the files on disk match the cache in memory.
            Store();
        }

        /// <summary>
        /// Returns the data of a key, which becomes the most recently used, or <c>null</c> if it is not cached.
        /// </summary>
        public byte[] Get(string key)
        {
            // Returns null if the key is unknown or its file is gone; in that case the entry and
            // its position are left unchanged.
            if (!_entries.TryGetValue(key, out var entry) || !File.Exists(entry.Path))
                return null;

            // Every successful read changes the order, so the state files are written on each hit.
            MoveToFirst(_orderedKeys.IndexOf(key));
            Store();
            return File.ReadAllBytes(entry.Path);
        }

        public void Remove(string key)
        {
            string foundKey = null;
            var keyDirectory = Path.Combine(_root, _fileHandler.GenerateDirPathFromIdentifier(key));
            if (!Directory.Exists(keyDirectory))
                return;
            // Finds the entry by comparing, with ordinal comparison, the files in the key's
            // directory against the stored entry paths, not by looking up the key directly.
            foreach (
                var filePath in Directory.GetFiles(keyDirectory))
            foreach (var entryKey in _entries.Keys)
                if (string.Compare(_entries[entryKey].Path, filePath, StringComparison.Ordinal) == 0)
                {
                    foundKey = entryKey;
                    break;
                }

            // A missing directory or a file with no matching entry leaves the cache unchanged.
            if (string.IsNullOrEmpty(foundKey))
                return;
            var removed = _entries[foundKey];
            if (File.Exists(removed.Path))
                File.Delete(removed.Path);
            _currentSize -= removed.Size;
            _entries.Remove(foundKey);
            _orderedKeys.Remove(foundKey);
            Store();
        }

        /// <summary>
        /// Writes the state again only when the constructor set the paths.
        /// </summary>
        public void Dispose()
        {
            if (_entriesPath != null)
                Store();
        }

        static LruFileCache()
        {
            LruFileCache.EntriesJson = "entries.json";
            LruFileCache.KeysJson = "keys.json";
            LruFileCache.SizeJson = "size.json";
        }
    }

    /// <summary>
    /// Metadata kept per key and saved to the entries file through its public properties: the size
    /// in bytes equals the data length, and Modified holds the UTC time of the last Add.
    /// </summary>
    public class LruFileCacheEntry
    {
        private long _size;
        private string _path;
        private DateTime _modified;
        public long Size
        {
            get => _size;
            set => _size = value;
        }

        public string Path
        {
            get => _path;
            set => _path = value;
        }

        public DateTime Modified
        {
            get => _modified;
            set => _modified = value;
        }
    }
}
