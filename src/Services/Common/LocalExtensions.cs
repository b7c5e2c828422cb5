/*
 * Splits a sequence into runs of consecutive elements with equal keys, so a key that comes back
 * later starts a new group instead of joining the earlier one. GroupAdjacent reads the source
 * lazily. It fills a list for the current run and yields that list wrapped in a GroupOfAdjacent
 * when the key changes or the source ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobility.Services.Common
{
    public class GroupOfAdjacent<TSource, TKey> : IEnumerable<TSource>, IGrouping<TKey, TSource>
    {
        #region Properties
        public TKey Key { get; set; }
        private List<TSource> GroupList { get; set; }
        #endregion
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<TSource>)this).GetEnumerator();
        }

        IEnumerator<TSource> IEnumerable<TSource>.GetEnumerator()
        {
            foreach (TSource s in GroupList)
                yield return s;
        }
        /// <summary>
        /// Keeps the caller's list by reference, and enumeration walks that list as it stands.
        /// </summary>
        public GroupOfAdjacent(List<TSource> source, TKey key)
        {
            GroupList = source;
            Key = key;
        }
    }
    public static class LocalExtensions
    {
        public static IEnumerable<IGrouping<TKey, TSource>> GroupAdjacent<TSource, TKey>(this IEnumerable<TSource> source,
                Func<TSource, TKey> keySelector)
        {
            TKey last = default(TKey);
            bool haveLast = false;
            List<TSource> list = new List<TSource>();

            foreach (TSource s in source)
            {
                TKey k = keySelector(s);
                if (haveLast)
                {
                    // Keys are compared by calling Equals on the current key; for keys A, A, B, A
                    // the result is three groups: [A, A], [B], [A].
                    if (!k.Equals(last))
                    {
                        yield return new GroupOfAdjacent<TSource, TKey>(list, last);
                        // A new list is required because the group just yielded still refers to
                        // the old one.
                        list = new List<TSource>();
                        list.Add(s);
                        last = k;
                    }
                    else
                    {
                        list.Add(s);
                        last = k;
                    }
                }
                else
                {
                    list.Add(s);
                    last = k;
                    haveLast = true;
                }
            }
            // An empty source yields no groups.
            if (haveLast)
                yield return new GroupOfAdjacent<TSource, TKey>(list, last);
        }
    }
}
