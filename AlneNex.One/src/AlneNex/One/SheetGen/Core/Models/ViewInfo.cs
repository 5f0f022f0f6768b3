/*
 * A view placed on a sheet: the view and its viewport or schedule instance on the sheet, and where
 * it sits there.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen;

public class ViewInfo
{
    /// <summary>
    /// -1 when the placed element is not a view of its own (a schedule instance is read by TargetId).
    /// </summary>
    public long ViewId { get; set; } = -1;

    /// <summary>
    /// The viewport or schedule sheet instance on the sheet.
    /// </summary>
    public long TargetId { get; set; } = -1;

    public XYZLocation Location { get; private set; }

    public void SetLocation(XYZLocation location)
    {
        Location = location;
    }

    public void SetLocation(XYZ location)
    {
        Location = new XYZLocation(location);
    }
}
