/*
 * The rest of CategoryProvider (written from the part that calls it): the shared table it starts
 * from, and how elements grouped by category become category rows. The table is CategoryRegistry's
 * related categories (each host category id with the categories shown with it, and their
 * discipline tags); a grouped category takes the tags the table gives it, any other model category
 * is tagged General, and a category that is not a model category goes on the unsupported list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;

namespace Support;

internal partial class CategoryProvider
{
    /// <summary>
    /// Builds the shared table once per process; later providers reuse it.
    /// </summary>
    private static void InitialCategories()
    {
        if (visibilityDictionary != null) return;
        visibilityDictionary = CategoryRegistry.CategoriesById.ToDictionary(
            p => p.Key, p => p.Value.Select(c => (ICategoryViewModel)new CategoryViewModel(c.Id, c.CatType)).ToList());
        categories = visibilityDictionary.Values.SelectMany(v => v).ToList();
    }
}

internal static class CategoryElementFlattening
{
    internal static readonly List<string> General = new List<string> { ((int)CategoryRegistry.DICategoryType.General).ToString() };

    internal static void Flatten(List<Category> unsupported, Dictionary<long, List<ICategoryViewModel>> related,
        Dictionary<Category, List<Element>> groups, IList<ICategoryViewModel> target, bool sortByName)
    {
        var rows = new List<ICategoryViewModel>();
        foreach (var group in groups)
        {
            if (group.Key.CategoryType != CategoryType.Model)
            {
                unsupported?.Add(group.Key);
                continue;
            }
            var listed = related.Values.SelectMany(v => v).FirstOrDefault(c => c.CategoryId == group.Key.Id.Value);
            rows.Add(new CategoryViewModel(group.Key, listed?.CategoryType ?? General, group.Value));
        }
        foreach (var row in sortByName ? rows.OrderBy(r => r.Name) : (IEnumerable<ICategoryViewModel>)rows)
            target.Add(row);
    }
}

/// <summary>
/// Categories and elements told apart by their ids.
/// </summary>
internal static class ElementIdEquality
{
    internal static readonly IEqualityComparer<Category> CategoryComparer = new IdComparer<Category>(c => c.Id);

    internal static readonly IEqualityComparer<Element> ElementComparer = new IdComparer<Element>(e => e.Id);

    private sealed class IdComparer<T>(System.Func<T, ElementId> id) : IEqualityComparer<T>
    {
        public bool Equals(T x, T y) => ReferenceEquals(x, y) || (x != null && y != null && id(x) == id(y));

        public int GetHashCode(T obj) => obj == null ? 0 : id(obj).GetHashCode();
    }
}
