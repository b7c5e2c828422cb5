/*
 * Copies any sequence into a new observable collection for binding; both methods do exactly the
 * same thing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mobility.Extensions
{
    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            // Enumerates source once; a null source throws ArgumentNullException from the
            // collection constructor.
            return new ObservableCollection<T>(source);
        }

        public static ObservableCollection<T> ToObservableCollectionFrom<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
