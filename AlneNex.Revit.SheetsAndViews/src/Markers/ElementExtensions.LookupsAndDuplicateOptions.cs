/*
 * The rest of the sheet helpers: typed element lookups, the title blocks placed on a sheet, and
 * what a sheet duplicate option carries over (the sheet's detailing, its views).
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Markers;

internal static partial class ElementExtensions
{
    /// <summary>
    /// False, with element null, when the id resolves to nothing or to another class.
    /// </summary>
    public static bool TryGetElement<T>(this Document document, ElementId elementId, out T element)
        where T : Element
    {
        element = document.GetElement(elementId) as T;
        return element is not null;
    }

    public static T AsView<T>(this Element element) where T : View => element as T;

    public static IEnumerable<ElementId> GetTitleBlockIds(this ViewSheet sheet) =>
        sheet.GetDependentElements(new LogicalAndFilter(
            new ElementClassFilter(typeof(FamilyInstance)),
            new ElementCategoryFilter(BuiltInCategory.OST_TitleBlocks)));

    public static bool HasDetailing(this SheetDuplicateOption option) =>
        option == SheetDuplicateOption.DuplicateSheetWithDetailing ||
        option == SheetDuplicateOption.DuplicateSheetWithViewsAndDetailing;

    public static bool HasViews(this SheetDuplicateOption option) =>
        option == SheetDuplicateOption.DuplicateSheetWithViewsOnly ||
        option == SheetDuplicateOption.DuplicateSheetWithViewsAndDetailing ||
        option == SheetDuplicateOption.DuplicateSheetWithViewsAsDependent;
}
