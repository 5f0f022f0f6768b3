/*
 * The choice sets of a spreadsheet link: the state it shows in the staging list (UpdateStates;
 * None when it is in step with its view), the kind of view it makes (TgViewType, numbered as
 * Revit's ViewType so that one casts to the other), the cells of its sheet it reads (RangeTypes),
 * the source it reads (SourceTier), what a drawn cell element is (InputTypes) and the action last
 * asked for it (ActionTypes).
 */
namespace AlneNex.One.TGDatabaseLayer
{
    public enum UpdateStates
    {
        None,
        ToAdd,
        Modified,
        ToDuplicate,
        ToTrash,
        UpdatedWithOutOfDate
    }

    public enum TgViewType
    {
        Schedule = 5,
        DraftingView = 10,
        Legend = 11
    }

    public enum RangeTypes
    {
        UsedRange,
        NamedRange
    }

    /// <summary>
    /// Where a link's cells come from; tier 0, the workbook, is the one the tool reads.
    /// </summary>
    public enum SourceTier
    {
        Workbook = 0
    }

    public enum InputTypes
    {
        Text,
        Line
    }
}

namespace AlneNex.One.TGDatabaseLayer.Enums
{
    public enum ActionTypes
    {
        None,
        Add,
        Update,
        Duplicate,
        Delete
    }
}
