/*
 * Stores a list value in an extensible storage entity through a typed helper.
 */
namespace Support;

using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

/// <summary>
/// Helpers for writing values to extensible storage entities.
/// </summary>
internal static class EntityExtensions
{
    /// <summary>
    /// Sets a list value on the given field of the entity.
    /// </summary>
    internal static void SetWrapper<T>(this Entity entity, Field field, IList<T> value)
    {
        // The explicit IList<T> type argument makes Set treat the value as a list field rather
        // than a single value.
        entity.Set<IList<T>>(field, value);
    }
}
