/*
 * The model categories the categories tab offers: every model category that has elements in the
 * document, or in the active view only, each holding its elements, ordered by name.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Core
{
    public static class ModelCategoryCollector
    {
        public static List<CategoryCollection> Collect(Document document, View activeViewOnly = null)
        {
            var collector = activeViewOnly == null ? new FilteredElementCollector(document) : new FilteredElementCollector(document, activeViewOnly.Id);
            return collector.WhereElementIsNotElementType()
                .Where(e => e.Category != null && e.Category.CategoryType == CategoryType.Model && !(e is View))
                .GroupBy(e => e.Category.Id.Value)
                .Select(g =>
                {
                    var category = new CategoryCollection { Id = g.Key, CategoryName = g.First().Category.Name, ElementsCategory = g.Key };
                    category.SetElements(g);
                    return category;
                })
                .OrderBy(c => c.CategoryName)
                .ToList();
        }
    }
}
