// Stands in for Akavache.Sqlite3's SQLitePersistentBlobCache: keeps every entry in one JSON file instead of SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache.Sqlite3
{
    public class SQLitePersistentBlobCache : IBlobCache
    {
        private readonly string databaseFile;
        private readonly object gate = new object();
        private readonly Dictionary<string, Entry> entries;

        /// <summary>Loads the entries kept in databaseFile, or starts empty when the file does not exist yet.</summary>
        public SQLitePersistentBlobCache(string databaseFile)
        {
            this.databaseFile = Path.GetFullPath(databaseFile);
            entries = new Dictionary<string, Entry>();
            if (File.Exists(this.databaseFile))
            {
                var loaded = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(this.databaseFile));
                if (loaded != null)
                {
                    entries = loaded;
                }
            }
        }

        public IObservable<IEnumerable<string>> GetAllKeys()
        {
            return Observable.Defer(() =>
            {
                lock (gate)
                {
                    DateTimeOffset now = DateTimeOffset.UtcNow;
                    List<string> keys = entries.Where(e => IsLive(e.Value, now)).Select(e => e.Key).ToList();
                    return Observable.Return<IEnumerable<string>>(keys);
                }
            });
        }

        public void Insert(string key, string json, DateTimeOffset? absoluteExpiration)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (gate)
            {
                entries[key] = new Entry { Json = json, CreatedAt = DateTimeOffset.UtcNow, ExpiresAt = absoluteExpiration };
                // Each Insert rewrites the whole file before it returns, whereas Akavache's SQLite
                // cache writes a single row on a background queue.
                Save();
            }
        }

        public bool TryGet(string key, out string json, out DateTimeOffset createdAt)
        {
            lock (gate)
            {
                if (key != null && entries.TryGetValue(key, out Entry entry) && IsLive(entry, DateTimeOffset.UtcNow))
                {
                    json = entry.Json;
                    createdAt = entry.CreatedAt;
                    return true;
                }
            }
            json = null;
            createdAt = default(DateTimeOffset);
            return false;
        }

        public void Invalidate(IEnumerable<string> keys)
        {
            lock (gate)
            {
                bool changed = false;
                foreach (string key in keys.ToList())
                {
                    changed |= key != null && entries.Remove(key);
                }
                if (changed)
                {
                    Save();
                }
            }
        }

        private static bool IsLive(Entry entry, DateTimeOffset now)
        {
            return entry.ExpiresAt == null || entry.ExpiresAt.Value > now;
        }

        // Called under the lock: writes a temporary file and moves it over the old one.
        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(databaseFile));
            string temporary = databaseFile + ".tmp";
            File.WriteAllText(temporary, JsonConvert.SerializeObject(entries, Formatting.Indented));
            File.Move(temporary, databaseFile, true);
        }

        private sealed class Entry
        {
            public string Json { get; set; }

            public DateTimeOffset CreatedAt { get; set; }

            public DateTimeOffset? ExpiresAt { get; set; }
        }
    }
}
