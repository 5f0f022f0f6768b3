/*
 * Plain record of a view's name, id, associated level id and view type, plus a display label
 * derived from the type.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.QuickViews.Models;

public class ViewInformation
{
    private string name;
    private long viewId;
    private long levelId;
    private ViewType viewType;
    public string Name
    {
        get => name;
        set => name = value;
    }
    public long Id
    {
        get => viewId;
        set => viewId = value;
    }
    public long AssociatedLevel
    {
        get => levelId;
        set => levelId = value;
    }
    public ViewType ViewType
    {
        get => viewType;
        set => viewType = value;
    }
    /// <summary>
    /// Computed on each read, so it follows later changes to ViewType.
    /// </summary>
    public string ViewTypeString => ViewTypeConvertor(ViewType);
    private string ViewTypeConvertor(ViewType viewType)
    {
        var result = string.Empty;
        // Only three view types have labels; any other, such as Section, yields an empty string.
        switch (viewType)
        {
            case ViewType.FloorPlan:
                result = "Floor Plans";
                break;
            case ViewType.CeilingPlan:
                result = "Ceiling Plans";
                break;
            case ViewType.Rendering:
                result = "Renderings";
                break;
        }
        return result;
    }
}
