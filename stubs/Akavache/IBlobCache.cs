// Stands in for Akavache's IBlobCache: a key -> JSON text store with creation times and optional expiry.
using System;
using System.Collections.Generic;

namespace Akavache
{
    public interface IBlobCache
    {
        /// <summary>Emits the keys of all live (not expired) entries as one list, then completes.</summary>
        IObservable<IEnumerable<string>> GetAllKeys();

        /// <summary>Stores the JSON text under the key at once, replacing any earlier entry.</summary>
        void Insert(string key, string json, DateTimeOffset? absoluteExpiration);

        /// <summary>Finds a live entry: its JSON text and when it was stored.</summary>
        bool TryGet(string key, out string json, out DateTimeOffset createdAt);

        /// <summary>Removes the entries under these keys at once; missing keys are skipped.</summary>
        void Invalidate(IEnumerable<string> keys);
    }
}
