/*
 * Turns Revit category collections into plain lists filtered for parameter work, and converts a
 * category to its BuiltInCategory by id.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using Support;

namespace AlneNex.One.OneParameter.Extensions;
public static class CategoryExtensions
{
    public static List<Category> ToValidCategoriesList(this Categories categories)
    {
        return ToValidCategoriesList(categories.Cast<Category>());
    }
    public static List<Category> ToValidCategoriesList(this CategoryNameMap categories)
    {
        return ToValidCategoriesList(categories.Cast<Category>());
    }
    /// <summary>
    /// A category is kept only when IsValid passes and its built-in category is not in
    /// PluginContext2.ParameterCategories, so that set acts as an exclusion list; input order is
    /// preserved.
    /// </summary>
    public static List<Category> ToValidCategoriesList(this IEnumerable<Category> categories)
    {
        var lstCats = new List<Category>();
        foreach (var cat in categories)
        {
            if (cat.IsValid())
                if (!PluginContext2.ParameterCategories.Contains(cat.BuiltInCategory))
                {
                    lstCats.Add(cat);
                }
        }
        return lstCats;
    }
    /// <summary>
    /// The integer id is cast straight to the enum, so a category that is not built in yields a
    /// value matching no named member.
    /// </summary>
    public static BuiltInCategory ToBuiltInCategory(this Category cat)
    {
        return (BuiltInCategory)cat.Id.IntegerValue;
    }
}
