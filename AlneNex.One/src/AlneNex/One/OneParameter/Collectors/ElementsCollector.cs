/*
 * Collects non-type elements for a set of category ids, either across the whole document or inside
 * the active view. Each id is cast straight to BuiltInCategory, so callers must pass built-in
 * category values. Results are built lazily through SelectMany and Where, so the collectors run
 * only when the caller enumerates them. GetParameterCategoryElements narrows one category to the
 * elements that carry a given instance parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB = Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.OneParameter.Core;
using AlneNex.One.OneParameter.Extensions;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace AlneNex.One.OneParameter.Collectors;

public class ElementsCollector
{
    private readonly UIApplication _uiApp;

    public ElementsCollector(UIApplication uiApp)
    {
        _uiApp = uiApp;
    }

    public IEnumerable<DB.Element> GetElements(IEnumerable<long> categoryIds, bool inActiveViewOnly = false)
    {
        return GetElements(inActiveViewOnly, categoryIds);
    }

    #region Methods

    private IEnumerable<DB.Element> GetElements(bool inActiveViewOnly, IEnumerable<long> categoryIds)
    {
        var doc = _uiApp.ActiveUIDocument.Document;
        return inActiveViewOnly
            ? categoryIds.SelectMany(a => GetElementsInView(doc, (DB.BuiltInCategory)a, doc.GetActiveView()))
            : categoryIds.SelectMany(a => GetElementsInDoc(doc, (DB.BuiltInCategory)a));
    }

    private IEnumerable<DB.Element> GetElementsInView(DB.Document doc, DB.BuiltInCategory bic, DB.View view)
    {
        // Elements are collected only when the extension reports success and yields a view id;
        // otherwise this category contributes no elements.
        if (view.IsValidForCollector(out var viewElementId, doc))
        {
            return new DB.FilteredElementCollector(doc, viewElementId).WhereElementIsNotElementType()
                       .OfCategory(bic)?.ToElements() ??
                   [];
        }

        return Array.Empty<DB.Element>();
    }

    private IEnumerable<DB.Element> GetElementsInDoc(DB.Document doc, DB.BuiltInCategory bic)
    {
        return new DB.FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategory(bic)?.ToElements() ?? [];
    }

    public IEnumerable<DB.Element> GetParameterCategoryElements(ParameterDefinition ipDef, long catId,
        bool activeViewOnly = false)
    {
        // A category outside the definition's CategoryIds yields nothing and does not query the
        // document.
        if (!ipDef.ParentCategoryIds.Contains(catId))
        {
            return Array.Empty<DB.Element>();
        }

        var doc = _uiApp.ActiveUIDocument.Document;
        // An element qualifies when it has an instance parameter found by both the definition's
        // name and its GUID.
        return GetElements(activeViewOnly, [catId]).Where(a =>
            a.GetInstanceParameter(ipDef.Name, ipDef.GuidValue) != null);
    }
    #endregion
}
