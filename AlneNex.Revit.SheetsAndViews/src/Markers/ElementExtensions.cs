/*
 * Extension helpers over Revit documents and elements, used by the sheet code. They convert ids,
 * move placed items, check types, rename and renumber, and collect a sheet's title block, schedule
 * instances and annotations. The collectors query the sheet's dependent elements through Revit
 * filters and return element ids. Separate queries are joined with Union, so each id appears only
 * once. The copy and validation helpers report failure as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using AlneNex.Revit.DataCollectors;

namespace Markers;

internal static partial class ElementExtensions
{
    public static long AsValue(this ElementId elementId) => elementId.Value;

    public static ElementId AsElementId(this long value) =>
        new(value);

    /// <summary>
    /// Moves by the XY difference only. A move from (0,0,5) to (3,4,9) shifts the element by
    /// (3,4,0) and keeps its elevation.
    /// </summary>
    public static void MoveElementIn2D(this Document document, Element portElement,
        XYZ fromPoint, XYZ toPoint)
    {
        var vector = toPoint - fromPoint;
        ElementTransformUtils.MoveElement(document, portElement.Id, new XYZ(vector.X, vector.Y, 0));
    }

    /// <summary>
    /// Any symbol of the instance's own family is accepted without a lookup; a symbol from another
    /// family must appear in the element's valid types.
    /// </summary>
    public static bool CanChangeToType(this FamilyInstance instance, FamilySymbol symbol)
    {
        var isSameFamily = instance.Symbol.Family.Id == symbol.Family.Id;
        return isSameFamily || instance.CanChangeToType(symbol.Id);
    }

    public static bool CanChangeToType(this Element instance, ElementId typeId) =>
        instance.GetValidTypes().Contains(typeId);

    /// <summary>
    /// The tolerance is inclusive: with the default 1E-06, the values 1.0 and 1.0000005 compare
    /// equal.
    /// </summary>
    public static bool IsAlmostEqual(this double value, double other,
        double tolerance = 1E-06) =>
        Math.Abs(value - other) <= tolerance;

    /// <summary>
    /// Returns null for a null or empty array. Duplicate keys keep the last value, so (a,1),(a,2)
    /// yields {a: 2}.
    /// </summary>
    public static IReadOnlyDictionary<string, object>? ToDict(
        this (string Key, object Value)[]? args)
    {
        return args == null || args.Length <= 0
            ? null
            : args.GroupBy(pair => pair.Key)
                .ToDictionary(group => group.Key, group => group.Last().Value);
    }

    /// <summary>
    /// Maps between enum types through the value's ToString text, so a named value converts only
    /// when the target enum has a member of the same name; otherwise it throws.
    /// </summary>
    public static TEnum Parse<TEnum>(this Enum enumValue) where TEnum : struct, Enum
    {
        return Enum.TryParse(enumValue.ToString(), out TEnum result)
            ? result
            : throw new Exception($"Cannot parse {enumValue} to {typeof(TEnum)}");
    }

    /// <summary>
    /// Returns the first title-block instance that depends on the sheet, or null when the sheet has
    /// none.
    /// </summary>
    public static FamilyInstance? GetTitleBlockForSheet(
        this Document document, ViewSheet sheet)
    {
        var familiesIdOnSheet = sheet.GetDependentElements(
            new LogicalAndFilter(
                new ElementClassFilter(typeof(FamilyInstance)),
                new ElementCategoryFilter(
                    BuiltInCategory.OST_TitleBlocks)));
        return familiesIdOnSheet.Count > 0
            ? (FamilyInstance)document.GetElement(familiesIdOnSheet.First())
            : null;
    }

    /// <summary>
    /// Returns false and leaves the name unchanged for null, empty or whitespace input.
    /// </summary>
    public static bool Rename(this Element element, string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return false;
        }

        element.Name = name;
        return true;
    }

    /// <summary>
    /// Same guard for the sheet number: blank input is rejected with false before any change.
    /// </summary>
    public static bool Renumber(this ViewSheet sheet, string number)
    {
        if (string.IsNullOrWhiteSpace(number))
        {
            return false;
        }

        sheet.SheetNumber = number;
        return true;
    }

    /// <summary>
    /// Gathers ordinary schedule instances and panel schedule instances from two separate queries
    /// and merges their ids without duplicates.
    /// </summary>
    public static IEnumerable<ElementId> GetScheduleInstancesBySheet(
        this ViewSheet sheet)
    {
        var viewsScheduleIds = sheet.CollectScheduleSheetInstancesBySheet()
            .ToList()
            .OfType<ScheduleSheetInstance>()
            .ToList();
        var panelScheduleIds = sheet.CollectPanelScheduleSheetInstancesBySheet()
            .ToList()
            .OfType<PanelScheduleSheetInstance>()
            .ToList();
        return viewsScheduleIds.Select(i => i.Id)
            .Union(panelScheduleIds.Select(s => s.Id));
    }

    public static IEnumerable<ElementId> GetSheetDetailingElements(
        this ViewSheet sheet)
    {
        var document = sheet.Document;
        // Generic annotations whose family is named <Sheet Border> are left out; every other
        // generic annotation counts as detailing.
        var filters = sheet.GetDependentElements(
                new ElementCategoryFilter(
                    BuiltInCategory.OST_GenericAnnotation))
            .Where(id =>
            {
                var annotation = (FamilyInstance)document.GetElement(id);
                return annotation.Symbol.FamilyName != "<Sheet Border>";
            })
            .ToList();

        // Second query covers detail groups, text notes, lines, raster images and revision clouds.
        // The true argument inverts the element-type filter, so only instances are kept and types
        // are dropped.
        var detailingFilter = new LogicalAndFilter(new ElementMulticategoryFilter(
            new List<BuiltInCategory>(5)
            {
                BuiltInCategory.OST_IOSDetailGroups,
                BuiltInCategory.OST_TextNotes,
                BuiltInCategory.OST_Lines,
                BuiltInCategory.OST_RasterImages,
                BuiltInCategory.OST_RevisionClouds
            }), new ElementIsElementTypeFilter(true));

        var annotations = sheet.GetDependentElements(detailingFilter)
            .Where(id =>
            {
                var element = document.GetElement(id);
                // Drops ids that no longer resolve to an element, as well as views of the internal
                // type.
                return element != null && !(element is View view && view.ViewType == ViewType.Internal);
            })
            .ToList();
        return filters.Union(annotations);
    }

    /// <summary>
    /// Copies with a null transform and the shared CopyOptionsHolder options. Any exception becomes
    /// false, so the caller sees only success or failure.
    /// </summary>
    public static bool CopyElementsToView(this View sourceView, IList<ElementId> elementsToCopy,
        View targetView)
    {
        try
        {
            _ = ElementTransformUtils.CopyElements(sourceView, elementsToCopy, targetView, null,
                CopyOptionsHolder.copyOptions);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Every option except an empty sheet copies schedules. Legends are also skipped for the
    /// with-detailing option.
    /// </summary>
    public static bool CopiesSchedulesByDefault(this SheetDuplicateOption option) =>
        option != SheetDuplicateOption.DuplicateEmptySheet;

    public static bool CopiesLegendsByDefault(this SheetDuplicateOption option) =>
        option != SheetDuplicateOption.DuplicateEmptySheet &&
        option != SheetDuplicateOption.DuplicateSheetWithDetailing;

    /// <summary>
    /// Returns false when the id resolves to nothing or to another class. The category is checked
    /// only when one is given.
    /// </summary>
    public static bool IsValidRevitEntity<T>(this Document document,
        ElementId elementId, BuiltInCategory? category = null)
        where T : Element
    {
        var element = document.GetElement(elementId);
        return element is T && (!category.HasValue ||
                                element.Category.Id.AsValue() ==
                                (int)category.Value);
    }

    public static Element GetElement(this Document document, long elementId) =>
        document.GetElement(elementId.AsElementId());
}
