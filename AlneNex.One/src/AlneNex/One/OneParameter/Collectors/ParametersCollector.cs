/*
 * Gathers the parameter definitions that elements of one category expose, either in the whole
 * document or only in the active view.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.OneParameter.Extensions;

namespace AlneNex.One.OneParameter.Collectors;

public class ParametersCollector
{
    private readonly UIApplication _uiApp;

    public ParametersCollector(UIApplication uiApp)
    {
        _uiApp = uiApp;
    }

    public IEnumerable<ParameterDefinition> GetParameterDefinitionsOfCategory(long catId,
        bool includeDisplayedParametersOnly = false, bool includeActiveViewOnly = false)
    {
        var doc = _uiApp.ActiveUIDocument.Document;
        var collector = includeActiveViewOnly
            ? new FilteredElementCollector(doc, doc.GetActiveView().Id)
            : new FilteredElementCollector(doc);
        var elements = collector.WhereElementIsNotElementType().OfCategory((BuiltInCategory)catId)
            .GroupBy(a => a.GetParameterPair()).Select(a => a.First()).ToList()
            .Where(a => a != null && a.IsValidObject);
        if (!elements.Any())
        {
            return Enumerable.Empty<ParameterDefinition>();
        }

        // Distinct uses ParameterDefinition's own equality here, because no comparer is passed.
        return elements.SelectMany(a => a.GetParameterDefinitionsOfElement(includeDisplayedParametersOnly)).Distinct();
    }
}
