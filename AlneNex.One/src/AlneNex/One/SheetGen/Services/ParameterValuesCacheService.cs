/*
 * The choices a list parameter offers in the grids, read once from the current document and kept
 * until Reset: yes/no, view discipline, detail level, view templates, scope boxes, title block types
 * and sheet collections. Element lists start with the empty choice; the title block list has the
 * several-values entry second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Data;

namespace AlneNex.One.SheetGen;

public static class ParameterValuesCacheService
{
    private static List<ParameterIdValue> _viewTemplateValues;
    private static List<ParameterIdValue> _scopeBoxValues;
    private static List<ParameterIdValue> _titleBlockValues;
    private static List<ParameterIdValue> _sheetValues;

    public static ParameterStringValue DefaultParameterStringValue => new() { StringValue = string.Empty };

    public static List<ParameterIntegerValue> BoolValues { get; } = new()
    {
        new ParameterIntegerValue { StringValue = bool.FalseString, IntegerValue = 0 },
        new ParameterIntegerValue { StringValue = bool.TrueString, IntegerValue = 1 }
    };

    public static List<ParameterIntegerValue> ViewOrientationValues { get; } = new();

    public static List<ParameterIntegerValue> DisciplineValues { get; } = IntegerValues<ViewDiscipline>();

    public static List<ParameterIntegerValue> DetailLevelValues { get; } = IntegerValues<ViewDetailLevel>();

    public static List<ParameterIdValue> ViewTemplateValues =>
        _viewTemplateValues ??= IdValues(Collect<View>().Where(v => v.IsTemplate));

    public static List<ParameterIdValue> ScopeBoxValues =>
        _scopeBoxValues ??= IdValues(Document == null
            ? Enumerable.Empty<Element>()
            : new FilteredElementCollector(Document).OfCategory(BuiltInCategory.OST_VolumeOfInterest).WhereElementIsNotElementType());

    public static List<ParameterIdValue> TitleBlockValues =>
        _titleBlockValues ??= IdValues(Collect<FamilySymbol>().Where(s => s.Category?.Id.Value == (long)BuiltInCategory.OST_TitleBlocks), true);

    public static List<ParameterIdValue> SheetValues =>
        _sheetValues ??= IdValues(Collect<ViewSheet>()
            .Select(sheet => sheet.get_Parameter(BuiltInParameter.SHEET_COLLECTION)?.AsElementId())
            .Where(id => id != null && id != ElementId.InvalidElementId)
            .Distinct()
            .Select(id => Document.GetElement(id))
            .Where(collection => collection != null));

    /// <summary>
    /// The cached list of a parameter kind; null for kinds that are typed rather than chosen.
    /// </summary>
    public static IList<ParameterStringValue> GetCachedValues(ParameterDataType type) => type switch
    {
        ParameterDataType.Bool => BoolValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.ViewOrientation => ViewOrientationValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.ViewDiscipline => DisciplineValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.DetailLevel => DetailLevelValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.ViewTemplate => ViewTemplateValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.ScopeBox => ScopeBoxValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.TitleBlock => TitleBlockValues.Cast<ParameterStringValue>().ToList(),
        ParameterDataType.SheetCollection => SheetValues.Cast<ParameterStringValue>().ToList(),
        _ => null
    };

    /// <summary>
    /// Drops the element lists, so the next read takes them from the document again.
    /// </summary>
    public static void Reset()
    {
        _viewTemplateValues = null;
        _scopeBoxValues = null;
        _titleBlockValues = null;
        _sheetValues = null;
    }

    private static Document Document => DocumentAccessProvider.Instance.CurrentDocument;

    private static IEnumerable<T> Collect<T>() where T : Element =>
        Document == null ? Enumerable.Empty<T>() : new FilteredElementCollector(Document).OfClass(typeof(T)).Cast<T>();

    private static List<ParameterIntegerValue> IntegerValues<TEnum>() where TEnum : struct, Enum =>
        Enum.GetValues<TEnum>()
            .Select(v => new ParameterIntegerValue { StringValue = v.ToString(), IntegerValue = Convert.ToInt32(v) })
            .ToList();

    private static List<ParameterIdValue> IdValues(IEnumerable<Element> elements, bool withSeveralValues = false)
    {
        var values = new List<ParameterIdValue> { ParameterIdValue.CreateEmptyValue() };
        if (withSeveralValues)
            values.Add(ParameterIdValue.CreateMultipleValuesPlaceholder());
        values.AddRange(elements.Select(e => new ParameterIdValue
        {
            Id = e.Id.Value,
            StringValue = e.Name,
            GroupName = (e as FamilySymbol)?.FamilyName
        }));
        return values;
    }
}
