/*
 * Fixed values of the sheet manager: the invalid element id, and the sheet number, sheet name and
 * title block columns that every sheet has.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen;

public static class Constants
{
    public static readonly ElementId InvalidElementId = ElementId.InvalidElementId;

    public static readonly SelectionParameter SheetNumber = new()
    {
        Name = LabelUtils.GetLabelFor(BuiltInParameter.SHEET_NUMBER),
        ParameterId = (long)BuiltInParameter.SHEET_NUMBER
    };

    public static readonly SelectionParameter SheetName = new()
    {
        Name = LabelUtils.GetLabelFor(BuiltInParameter.SHEET_NAME),
        ParameterId = (long)BuiltInParameter.SHEET_NAME
    };

    /// <summary>
    /// The title block of a sheet, shown as a column whose choices are the title block types.
    /// </summary>
    public static readonly SelectionParameter TitleBlock = new()
    {
        Name = LabelUtils.GetLabelFor(BuiltInCategory.OST_TitleBlocks),
        ParameterId = (long)BuiltInCategory.OST_TitleBlocks,
        StorageType = StorageType.ElementId
    };
}

/// <summary>
/// The fixed texts of the empty and several-values choices.
/// </summary>
public static class DefaultParameters
{
    public static readonly DefaultParameter None = new(nameof(None));

    public static readonly DefaultParameter SeparatorValue = new(nameof(SeparatorValue));
}

public sealed class DefaultParameter
{
    public DefaultParameter(string value)
    {
        Value = value;
    }

    public string Value { get; }
}

/// <summary>
/// Characters Revit refuses in view and sheet names.
/// </summary>
public static class ViewConstants
{
    public static readonly char[] InvalidViewNameCharacters = "\\:{}[]|;<>?`~".ToCharArray();
}
