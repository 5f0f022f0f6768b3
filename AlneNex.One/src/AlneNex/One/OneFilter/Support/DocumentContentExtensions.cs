/*
 * What the filter window asks of the document before it builds its Contains tab (written from its
 * caller): whether the model holds electrical or plumbing elements.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter
{
    internal static class DocumentContentExtensions
    {
        private static readonly List<BuiltInCategory> ElectricalAndPlumbingCategories = new List<BuiltInCategory>
        {
            BuiltInCategory.OST_ElectricalEquipment,
            BuiltInCategory.OST_ElectricalFixtures,
            BuiltInCategory.OST_PlumbingFixtures,
            BuiltInCategory.OST_PipeCurves,
        };

        internal static bool ContainsElectricalOrPlumbingElements(this Document doc) =>
            new FilteredElementCollector(doc)
                .WherePasses(new ElementMulticategoryFilter(ElectricalAndPlumbingCategories))
                .WhereElementIsNotElementType()
                .Any();
    }
}
