/*
 * Turns a sequence into an observable collection for a view to bind to (written from the view
 * models that call it on query results).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Support
{
    internal static class ObservableCollectionExtensions
    {
        internal static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
            => new ObservableCollection<T>(source);
    }
}
