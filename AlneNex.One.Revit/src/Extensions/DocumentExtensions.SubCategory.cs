/*
 * Puts an element drawn in a view under the sub-category of its category named after that view
 * (made when missing), through the element's sub-category parameter where it has one.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static partial class DocumentExtensions
    {
        public static void AssignSubCategory(this Document doc, View view, ElementId elementId)
        {
            var element = doc.GetElement(elementId);
            var category = element?.Category;
            if (category == null || view == null) return;
            var subCategory = category.SubCategories.Cast<Category>().FirstOrDefault(c => c.Name == view.Name)
                              ?? doc.Settings.Categories.NewSubcategory(category, view.Name);
            element.LookupParameter("Subcategory")?.Set(subCategory.Id);
        }
    }
}
