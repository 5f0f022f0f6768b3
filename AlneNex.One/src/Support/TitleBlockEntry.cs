using Autodesk.Revit.DB;

namespace Support;

/// <summary>
///     Titleblock item.
/// </summary>
internal class TitleBlockEntry
{
    /// <summary>
    ///     Gets or sets titleblock sheet number.
    /// </summary>
    public string SheetNumber { get; set; }

    /// <summary>
    ///     Gets or sets titleblock family instance.
    /// </summary>
    public FamilyInstance Instance { get; set; }

    /// <summary>
    ///     Gets or sets titleblock element ID.
    /// </summary>
    public ElementId Id { get; set; }

    /// <summary>
    ///     Gets or sets titleblock width.
    /// </summary>
    public double Width { get; set; }

    /// <summary>
    ///     Gets or sets titleblock height.
    /// </summary>
    public double Height { get; set; }
}
