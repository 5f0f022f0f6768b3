/*
 * What the collectors ask of an element, a view and an id (written from their callers): the
 * parameter an element carries for a definition, the key that tells elements with the same
 * parameters apart, the definitions of an element's editable parameters, and the checks that let
 * a view scope a collector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.OneParameter.Helpers;
using AlneNex.One.OneParameter.Stores;

namespace AlneNex.One.OneParameter.Extensions;

public static class ElementParameterExtensions
{
    /// <summary>
    /// The parameter the element carries by GUID when one is given, otherwise by name; a
    /// parameter of the element's type counts too, since an instance shows its type's values.
    /// </summary>
    public static Parameter GetInstanceParameter(this Element element, string name, Guid? guid)
    {
        var parameter = guid.HasValue ? element.get_Parameter(guid.Value) : element.LookupParameter(name);
        if (parameter != null || element is ElementType) return parameter;

        var type = element.Document?.GetElement(element.GetTypeId());
        if (type == null) return null;
        return guid.HasValue ? type.get_Parameter(guid.Value) : type.LookupParameter(name);
    }

    /// <summary>
    /// Elements of the same type with the same number of parameters expose the same parameters,
    /// so one of them stands for all.
    /// </summary>
    public static (long TypeId, int ParameterCount) GetParameterPair(this Element element)
    {
        return (element.GetTypeId().Value, element.GetOrderedParameters().Count);
    }

    /// <summary>
    /// The shared definitions of the element's editable string and number parameters, its type's
    /// included; with includeDisplayedParametersOnly only those the properties palette shows.
    /// </summary>
    public static IEnumerable<ParameterDefinition> GetParameterDefinitionsOfElement(this Element element,
        bool includeDisplayedParametersOnly)
    {
        return ParameterHelper.GetParameters(element, includeDisplayedParametersOnly)
            .Select(ParameterDefinitionStore.GetParameterDefinition)
            .ToList();
    }

    public static bool IsT<T>(this object value) => value is T;

    /// <summary>
    /// The view a collector reads the view's elements through.
    /// </summary>
    public static ElementId GetOwnerViewId(this View view) => view.Id;

    /// <summary>
    /// True when the id names an element of the document.
    /// </summary>
    public static bool IsValid(this ElementId id, Document doc) =>
        id != ElementId.InvalidElementId && doc.GetElement(id) != null;

    /// <summary>
    /// True for a category with an id, which a made-up or removed category lacks.
    /// </summary>
    public static bool IsValid(this Category category) =>
        category != null && category.Id != ElementId.InvalidElementId;
}
