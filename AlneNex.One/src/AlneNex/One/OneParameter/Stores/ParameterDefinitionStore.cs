/*
 * Deduplicates parameter definitions in a static cache keyed by each definition's cache key, so
 * parameters sharing a key resolve to one shared instance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.OneParameter.Comparers;

namespace AlneNex.One.OneParameter.Stores;

public static class ParameterDefinitionStore
{
    private static Dictionary<string, ParameterDefinition> Cache = [];

    public static ParameterDefinition GetParameterDefinition(Parameter parameter)
    {
        var def = new ParameterDefinition(parameter);
        
        var key = ParameterDefinitionComparer.GetStringKey(def);
        if (!Cache.TryGetValue(key, out ParameterDefinition cachedDef))
        {
            cachedDef = def;
            Cache[key] = def;
        }

        // Elements without a category record -1, so the shared definition still gains an id for
        // them.
        var categoryId = parameter.Element.Category?.Id.Value ?? -1;
        cachedDef.TryAddParentCategoryId(categoryId); 
            
        return cachedDef;
    }

    public static ParameterDefinition GetParameterDefinition(string key)
    {
        if (Cache.TryGetValue(key, out var def))
        {
            return def;
        }

        return null;
    }

    public static void ClearCache()
    {
        Cache.Clear();
    }
}
