/*
 * The tool's choice sets, written from their callers: where a parameter column comes from, the
 * disciplines the category picker filters by, and how an import ended.
 */
namespace AlneNex.One.SheetLink.Enums
{
    /// <summary>
    /// Where a parameter column comes from: a field of a schedule, one of the tool's own columns
    /// (room number, name, phase) or a parameter of the elements of a model category.
    /// </summary>
    public enum OtherParamTypes
    {
        None,
        Schedule,
        Custom,
        Category
    }

    public enum Disciplines
    {
        Architectural = 1,
        Structural,
        Mechanical,
        Electrical,
        Plumbing,
        Drainage,
        FireProtection
    }

    public enum UpdateStatus
    {
        NoChanges,
        Updated,
        PartiallyUpdated,
        Failed,
        Cancelled
    }
}
