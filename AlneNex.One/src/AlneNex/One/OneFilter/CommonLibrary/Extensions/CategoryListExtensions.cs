/*
 * What the category lists of the Visualize tab call on their document and lists (written from
 * CategoryProvider, their caller): the document's handled elements grouped by category, its UI
 * document and that one's active view, and emptying a cached list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using Support;

namespace AlneNex.One.OneFilter.CommonLibrary
{
    internal static class CategoryListExtensions
    {
        internal static Dictionary<Category, List<Element>> GetElementCategoryGroup(this Document doc) =>
            new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Where(e => e.IsValidAndSupported())
                .GroupBy(e => e.Category, ElementIdEquality.CategoryComparer)
                .ToDictionary(g => g.Key, g => g.ToList());

        internal static UIDocument GetActiveUIDocument(this Document doc) => new UIDocument(doc);

        internal static View GetActiveView(this UIDocument uidoc) => uidoc.ActiveView;

        internal static void Resest(this IList<ICategoryViewModel> categories) => categories.Clear();
    }
}
