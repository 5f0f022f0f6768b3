/*
 * Helpers that resolve a Revit category's top-level parent and its built-in category value.
 */
namespace AlneNex.One.Commons.Extensions;
using Autodesk.Revit.DB;

public static class CategoryExtension
{
    /// <summary>
    /// Returns the category itself when it has no parent, so the result is never null.
    /// </summary>
    public static Category GetParentCategory(this Category currentCategory)
    {
        if (currentCategory.Parent == null)
        {
            return currentCategory;
        }
        else
        {
            return currentCategory.Parent;
        }
    }

    public static BuiltInCategory ToBuiltInCategory(this Category cat)
    {
        // Casts the category id's integer straight to the enum without any check.
        return (BuiltInCategory)cat.Id.IntegerValue;
    }
}
