/*
 * Runs an action on each item of a sequence, and adds a range of pairs to a dictionary.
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

    /// <summary>
    /// Adds every pair to the dictionary; a key it already holds throws, as Add does.
    /// </summary>
    public static void AddKvpRange<TKey, TValue>(this IDictionary<TKey, TValue> target,
        IEnumerable<KeyValuePair<TKey, TValue>> pairs)
    {
        foreach (var pair in pairs)
        {
            target.Add(pair.Key, pair.Value);
        }
    }
}
