/*
 * Collects the editable parameters of a Revit element and finds one parameter again from a stored
 * ParameterDefinition. GetParameters merges the element's parameters with its type's, drops
 * overlaps through ParameterIdComparer2, keeps only writable string or double parameters, then
 * removes the built-in pairs listed by DuplicateParam. When the wider set is asked for,
 * GetAllValidParams adds parameters that a project binding of the matching kind attaches to the
 * element's category. FindParameter and FindFamilyParameter look a definition up by GUID when it
 * parses, otherwise by name.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.OneParameter.Core.ExternalEvents;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Extensions;
using ParameterSource = AlneNex.One.OneParameter.Enums.ParameterSource;
using AlneNex.One.OneParameter.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Support;

namespace AlneNex.One.OneParameter.Helpers;
public static class ParameterHelper
{

    #region Element
    /// <summary>
    /// With isIncludeType false, both the element's and its type's raw Parameters collections are
    /// used. With it true, both go through GetAllValidParams, so only ordered parameters plus
    /// category-bound project parameters appear.
    /// </summary>
    internal static IEnumerable<Parameter> GetParameters(Element element, bool isIncludeType)
    {
        IEnumerable<Parameter> builtIn;
        if (!isIncludeType)
        {
            builtIn = element.Parameters.Cast<Parameter>();
        }
        else
        {
            builtIn = GetAllValidParams(element.Document, element);
        }

        var shared = GetTypeParameters(element, isIncludeType);

        // Union keeps the first occurrence, so an element parameter wins over a type parameter the
        // comparer treats as equal. The writable and storage filter runs before duplicate pruning,
        // so a pair only counts when both members survive that filter.
        return CheckDuplicates(builtIn
                .Union(shared, new ParameterIdComparer2())
                .Where(p => !p.IsReadOnly
                            && p.Definition != null
                            && (p.StorageType == StorageType.String || p.StorageType == StorageType.Double)));
    }
    /// <summary>
    /// Starts from GetOrderedParameters and returns just that when there is no category. Otherwise
    /// the remaining parameters are indexed by Id, keeping the first one when an Id repeats, so a
    /// bound definition can be matched to the element's own Parameter object.
    /// </summary>
    private static IEnumerable<Parameter> GetAllValidParams(Document document, Element element)
    {
        var returnList = element.GetOrderedParameters().OfType<Parameter>().ToList();
        var cat = GetCategory(element);
        if (cat == null) return returnList;
        var catDict = element.Parameters.OfType<Parameter>().Where(param => returnList.All(p => p.Id != param.Id))
            .GroupBy(para => para.Id)
            .ToDictionary(param => param.Key, param => param.First());

        // In a family document the bindings are not walked, so only the ordered parameters come
        // back.
        if (!PluginContext2.IsFamilyDocument)
        {
            var bindingType = element is ElementType ? typeof(TypeBinding) : typeof(InstanceBinding);

            var defintions = document.ParameterBindings;
            var it = defintions.ForwardIterator();
            while (it.MoveNext())
            {
                // The exact runtime type is compared, so an element type takes only TypeBinding
                // entries and an instance only InstanceBinding entries.
                if (it.Current.GetType() != bindingType)
                {
                    continue;
                }

                if ((it.Current as ElementBinding)?.Categories.Contains(cat) != true)
                {
                    continue;
                }

                // Only internal definitions carry the ElementId used as the dictionary key, so
                // other definition kinds are passed over.
                var internalDef = it.Key as InternalDefinition;
                if (internalDef == null)
                {
                    continue;
                }

                var definitionId = internalDef.Id;
                if (catDict.ContainsKey(definitionId))
                {
                    returnList.Add(catDict[definitionId]);
                }
            }
        }
        return returnList;
    }

    /// <summary>
    /// Returns nothing when the element has no type or the type is no longer valid. Otherwise the
    /// same isIncludeType switch as GetParameters picks between raw Parameters and the
    /// bound-parameter scan.
    /// </summary>
    private static IEnumerable<Parameter> GetTypeParameters(Element element, bool isIncludeType)
    {
        var typeEl = GetElementType(element);

        if (typeEl == null || !typeEl.IsValidObject)
        {
            return Enumerable.Empty<Parameter>();
        }

        if (!isIncludeType)
        {
            return typeEl.Parameters.Cast<Parameter>();
        }

        return GetAllValidParams(typeEl.Document, typeEl);
    }

    /// <summary>
    /// A family-based element is classified by its family's category rather than its own, so
    /// bindings are matched against that category.
    /// </summary>
    private static Category GetCategory(Element element)
    {
        var family = (element as FamilyInstance)?.Symbol?.Family;
        return family == null ? element?.Category : family.FamilyCategory;
    }

    #endregion

    #region Duplicate parameters
    /// <summary>
    /// Applies each rule in turn, comparing ids as long values. RemoveAllInType drops RemoveParams
    /// unconditionally; otherwise they are dropped only when more than one listed parameter has an
    /// id in CheckParams. Example, third rule: a list with -1002051 and -1012109 counts 2, so
    /// -1012109 and -1139999 go and -1002051 stays; with only -1012109 the count is 1 and it is
    /// kept.
    /// </summary>
    private static IEnumerable<Parameter> CheckDuplicates(IEnumerable<Parameter> list)
    {
        foreach (var dPara in DuplicateParam.GetParamList())
        {
            if (dPara.RemoveAllInType)
            {
                list = list.Where(p => !dPara.RemoveParams.Any(paraId => paraId == p.Id.Value)).ToList();
            }
            else if (list.Count(p => dPara.CheckParams.Any(pId => pId == p.Id.Value)) > 1)
            {
                list = list.Where(p => !dPara.RemoveParams.Any(pId => pId == p.Id.Value)).ToList();
            }
        }
        return list;

    }
    #endregion

    /// <summary>
    /// For a type-sourced definition the lookup moves to the element's type, and the result is null
    /// when there is none. A parsable GUID is looked up directly; otherwise the result is the first
    /// same-named parameter whose own definition is EqualTo the requested one.
    /// </summary>
    internal static Parameter FindParameter(Element element, ParameterDefinition def)
    {
        // check param type
        if (def.ParameterSource == ParameterSource.Type)
        {
            var type = element.GetElementType();
            if (type == null) return null;
            element = type;
        }

        return def.Guid != null && Guid.TryParse(def.Guid, out var guid)
                    ? element.get_Parameter(guid)
                    : element.GetParameters(def.Name)
                             .FirstOrDefault(p => IsValidParameter(p, def));
    }

    /// <summary>
    /// Always uses the active document's FamilyManager. The name path compares Definition.Name
    /// exactly, and Find returns null when nothing matches.
    /// </summary>
    internal static FamilyParameter FindFamilyParameter(ParameterDefinition def)
    {
        return def.Guid != null && Guid.TryParse(def.Guid, out var guid)
                               ? PluginContext2.ActiveDocument.FamilyManager.get_Parameter(guid)
                               : PluginContext2.ActiveDocument.FamilyManager.GetParameters().ToList().Find(p => p.Definition.Name == def.Name);
    }

    /// <summary>
    /// An ElementType is its own type. Other elements resolve through GetTypeId, giving null when
    /// the id is invalid or the found element is not an ElementType.
    /// </summary>
    private static ElementType GetElementType(this Element element)
    {
        if (element is ElementType type)
        {
            return type;
        }

        var typeId = element.GetTypeId();
        if (typeId == ElementId.InvalidElementId) return null;
        return element.Document.GetElement(typeId) as ElementType;
    }

    private static bool IsValidParameter(Parameter p, ParameterDefinition def)
    {
        var pDef = p.ExportDefinition();
        return pDef.Equals(def);
    }
}

/// <summary>
/// Rule for CheckDuplicates. CheckParams are the ids whose joint presence triggers it, RemoveParams
/// are the ids dropped, and RemoveAllInType makes the drop unconditional.
/// </summary>
public class DuplicateParam
{
    private bool _removeAllInType;
    private static List<DuplicateParam> _paramList;
    private List<long> _checkParams = new List<long>();
    private List<long> _removeParams = new List<long>();

    public List<long> CheckParams
    {
        get => _checkParams;
        set => _checkParams = value;
    }

    public List<long> RemoveParams
    {
        get => _removeParams;
        set => _removeParams = value;
    }

    public bool RemoveAllInType
    {
        get => _removeAllInType;
        set => _removeAllInType = value;
    }

    internal static List<DuplicateParam> GetParamList()
    {
        // Built on the first call and cached in a static field, so every caller gets the same list
        // instance and any change made to it persists.
        if (_paramList == null)
        {
            _paramList = new List<DuplicateParam>();

            var compnentInSet = new DuplicateParam();
            compnentInSet.CheckParams.Add(-1001352L);
            compnentInSet.CheckParams.Add(-1001952L);
            compnentInSet.CheckParams.Add(-1002062L);
            compnentInSet.RemoveParams.Add(-1002062L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.RemoveAllInType = true;
            compnentInSet.CheckParams.Add(-1140362L);
            compnentInSet.CheckParams.Add(-1140363L);
            compnentInSet.RemoveParams.Add(-1140363L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.CheckParams.Add(-1002051L);
            compnentInSet.CheckParams.Add(-1139999L);
            compnentInSet.CheckParams.Add(-1012109L);
            compnentInSet.RemoveParams.Add(-1012109L);
            compnentInSet.RemoveParams.Add(-1139999L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.CheckParams.Add(-1012106L);
            compnentInSet.CheckParams.Add(-1002052L);
            compnentInSet.CheckParams.Add(-1139998L);
            compnentInSet.RemoveParams.Add(-1012106L);
            compnentInSet.RemoveParams.Add(-1139998L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.CheckParams.Add(-1002050L);
            compnentInSet.CheckParams.Add(-1139997L);
            compnentInSet.RemoveParams.Add(-1139997L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.CheckParams.Add(-1007401L);
            compnentInSet.CheckParams.Add(-1006601L);
            compnentInSet.RemoveParams.Add(-1006601L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.CheckParams.Add(-1005176L);
            compnentInSet.CheckParams.Add(-1005199L);
            compnentInSet.RemoveParams.Add(-1005199L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.RemoveAllInType = true;
            compnentInSet.CheckParams.Add(-1012806L);
            compnentInSet.RemoveParams.Add(-1012806L);
            _paramList.Add(compnentInSet);

            compnentInSet = new DuplicateParam();
            compnentInSet.RemoveAllInType = true;
            compnentInSet.CheckParams.Add(-1012805L);
            compnentInSet.RemoveParams.Add(-1012805L);
            _paramList.Add(compnentInSet);
        }
        return _paramList;
    }
}
