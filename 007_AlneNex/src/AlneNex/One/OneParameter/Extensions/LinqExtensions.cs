/*
 * Runs an action on each item of a sequence.
 */
using System.Collections.Generic;

namespace AlneNex.One.OneParameter.Extensions;

public static class LinqExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, System.Action<T> action)
    {
        // A null source is a silent no-op rather than an exception.
        if (source is null) return;
        foreach (var item in source)
        {
            action(item);
        }
    }
}
