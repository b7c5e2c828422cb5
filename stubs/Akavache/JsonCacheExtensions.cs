// Stands in for Akavache's object extensions: values go in and out of an IBlobCache as Newtonsoft JSON.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public static class JsonCacheExtensions
    {
        /// <summary>Writes at the call, not on subscribe; the result only signals that the write is done.</summary>
        public static IObservable<Unit> InsertObject<T>(this IBlobCache cache, string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            cache.Insert(key, JsonConvert.SerializeObject(value), absoluteExpiration);
            return Observable.Return(Unit.Default);
        }

        /// <summary>Emits the stored value as T, or fails with KeyNotFoundException when the key is missing.</summary>
        public static IObservable<T> GetObject<T>(this IBlobCache cache, string key)
        {
            return Observable.Defer(() =>
            {
                if (!cache.TryGet(key, out string json, out DateTimeOffset createdAt))
                {
                    return Observable.Throw<T>(new KeyNotFoundException("The key '" + key + "' is not in the cache."));
                }
                return Observable.Return(JsonConvert.DeserializeObject<T>(json));
            });
        }

        /// <summary>
        /// Emits the cached value if there is one, then, when nothing is cached or fetchPredicate (given the time the
        /// cached value was stored) says so, fetches a fresh value, stores it and emits it.
        /// </summary>
        public static IObservable<T> GetAndFetchLatest<T>(this IBlobCache cache, string key, Func<Task<T>> fetchFunc, Func<DateTimeOffset, bool> fetchPredicate = null, DateTimeOffset? absoluteExpiration = null)
        {
            return Observable.Create<T>(async (observer, cancellation) =>
            {
                bool cached = cache.TryGet(key, out string json, out DateTimeOffset createdAt);
                if (cached)
                {
                    observer.OnNext(JsonConvert.DeserializeObject<T>(json));
                }
                if (!cached || fetchPredicate == null || fetchPredicate(createdAt))
                {
                    T fresh = await fetchFunc();
                    cache.Insert(key, JsonConvert.SerializeObject(fresh), absoluteExpiration);
                    observer.OnNext(fresh);
                }
                observer.OnCompleted();
            });
        }

        /// <summary>Removes the keys at the call, whatever type their values have.</summary>
        public static IObservable<Unit> InvalidateObjects<T>(this IBlobCache cache, IEnumerable<string> keys)
        {
            cache.Invalidate(keys);
            return Observable.Return(Unit.Default);
        }
    }
}
