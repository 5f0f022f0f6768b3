/*
 * Indexes parameter definitions by category and caches the elements each definition applies to.
 * The constructor fills the category index once from the parameters collector and, in a family
 * document, from editable family parameters. Later queries read that index unless they ask for
 * active-view results, which always go back to the collectors. Element lookups are cached per
 * definition and category only for whole-model queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.OneParameter.Collectors;
using AlneNex.One.OneParameter.Extensions;
using Support;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace AlneNex.One.OneParameter.Stores;

public class ParameterStore
{
    private readonly ElementsCollector _elemCollector;
    private readonly ParametersCollector _paramCollector;
    /// <summary>
    /// Maps a category id to the definitions registered under it; it is filled only in the
    /// constructor.
    /// </summary>
    private readonly Dictionary<long, List<ParameterDefinition>> _paramsByCategory = [];
    /// <summary>
    /// Maps a definition to its per-category element results; holds whole-model lookups only, never
    /// active-view ones.
    /// </summary>
    private readonly Dictionary<ParameterDefinition, Dictionary<long, IEnumerable<Element>>> _paramElements = [];

    public ParameterStore(ElementsCollector elemCollector, 
        ParametersCollector paramCollector,
        IEnumerable<long> catIds)
    {
        _elemCollector = elemCollector;
        _paramCollector = paramCollector;
        
        foreach (var catId in catIds)
        {
            paramCollector.GetParameterDefinitionsOfCategory(catId, true, false).ForEach(def => RegisterParam(catId, def));
        }

        if (PluginContext2.IsFamilyDocument)
        {
            // Only non-shared family parameters with a definition, no formula, and double or
            // string storage are taken.
            var familyParams = PluginContext2.ActiveDocument.FamilyManager.Parameters.OfType<FamilyParameter>()
                .Where(p => !p.IsShared && p.Definition != null && p.Formula == null &&
                            (p.StorageType is StorageType.Double or StorageType.String)).ToList();
            // All such family parameters are filed under the owner family's category.
            var anyCatId = PluginContext2.ActiveDocument.OwnerFamily.FamilyCategoryId.Value;
            foreach (var p in familyParams)
            {
                var def = new ParameterDefinition(p);
                def.TryAddParentCategoryId(anyCatId);

                RegisterParam(anyCatId, def);
            }
        }
    }

    /// <summary>
    /// Appends without a duplicate check; the multi-category GetParameters applies Distinct to its
    /// combined result.
    /// </summary>
    private void RegisterParam(long cathId, ParameterDefinition param)
    {
        if (_paramsByCategory.ContainsKey(cathId))
        {
            _paramsByCategory[cathId].Add(param);
        }
        else
        {
            _paramsByCategory[cathId] = [param];
        }
    }

    public IEnumerable<ParameterDefinition> GetParameters(long catId)
    {
        // An unknown category yields an empty sequence rather than null.
        if (!_paramsByCategory.ContainsKey(catId))
        {
            return [];
        }
        
        return _paramsByCategory[catId];
    }
    
    public IEnumerable<ParameterDefinition> GetParameters(IEnumerable<long> catIds, bool includeActiveViewOnly = false)
    {
        if (includeActiveViewOnly)
        {
            // Active-view results bypass the index and query the collector on every call.
            return catIds.SelectMany(catId => _paramCollector.GetParameterDefinitionsOfCategory(catId, true, true)).Distinct();
        }
        
        return catIds.SelectMany(GetParameters).Distinct();
    }
    
    public IEnumerable<Element> GetParameterCategoryElements(ParameterDefinition paramDef, IEnumerable<long> catIds, bool activeViewOnly = false)
    {
        // A definition seen for the first time gets an empty per-category map that later calls
        // fill.
        if (!_paramElements.Any() || !_paramElements.TryGetValue(paramDef, out var cachedCategories))
        {
            cachedCategories = [];
            _paramElements[paramDef] = cachedCategories;
        }

        var result = Array.Empty<Element>().AsEnumerable();
        foreach (var catId in catIds)
        {
            // Categories the definition is not registered for add nothing: a definition registered
            // for category 1, asked for ids 1 and 2, returns only category-1 elements.
            if (!paramDef.ParentCategoryIds.Contains(catId)) continue;
            
            IEnumerable<Element> catFilteredElements = [];
            
            if (activeViewOnly)
            {
                catFilteredElements = _elemCollector.GetParameterCategoryElements(paramDef, catId, true);
            }
            else
            {
                if (!cachedCategories.Any() || !cachedCategories.TryGetValue(catId, out catFilteredElements))
                {
                    catFilteredElements = _elemCollector.GetParameterCategoryElements(paramDef, catId, false);
                    cachedCategories[catId] = catFilteredElements;
                }
            }

            result = result.Concat(catFilteredElements);
        }

        return result;
    }
}
