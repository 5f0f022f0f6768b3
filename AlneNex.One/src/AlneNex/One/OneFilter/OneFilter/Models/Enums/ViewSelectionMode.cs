/*
 * Scope of element collection. It has the same members as SelectionTypes but in a different order,
 * so the numeric values of the two enums do not line up.
 */
namespace AlneNex.One.OneFilter.OneFilter.Models.Enums
{
    public enum ViewSelectionMode
    {
        WholeModel,
        CurrentSelection,
        ActiveView
    }
}
