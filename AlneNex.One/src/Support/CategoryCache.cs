/*
 * Holds category definitions keyed by numeric category id: the category collector fills it through
 * GetCategoryDefinition, parameter definitions read their category names from it, and the tool's
 * window empties it when it closes.
 */
using System.Collections.Generic;
using AlneNex.One.OneParameter.Model;
using Autodesk.Revit.DB;

namespace Support;

internal static partial class CategoryCache
{
    private static Dictionary<long, CategoryDefinition> Cache { get; set; } = [];

    /// <summary>
    /// The category's definition, made on the first call for its id and kept.
    /// </summary>
    internal static CategoryDefinition GetCategoryDefinition(this Category category)
    {
        var id = category.Id.Value;
        if (!Cache.TryGetValue(id, out var definition))
        {
            definition = new CategoryDefinition(category.Name, id);
            Cache[id] = definition;
        }

        return definition;
    }

    /// <summary>
    /// The name of a category held here, or an empty string for an id not held.
    /// </summary>
    internal static string GetName(long categoryId) =>
        Cache.TryGetValue(categoryId, out var definition) ? definition.Name : string.Empty;

    internal static void ClearCache() => Cache.Clear();
}
