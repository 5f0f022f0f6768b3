/*
 * Which placed views can be aligned by model coordinates: viewports of views that project the
 * model onto a plane (plans, sections, elevations and details).
 */
using Markers;
using ADB = global::Autodesk.Revit.DB;

namespace AlneNex.Revit.SheetsAndViews;

public partial class SheetLayoutService
{
    private static bool CanAlignByModelCoordinate(IPlaceViewContext context) =>
        context is ViewportPort && context.View is not null && context.View.ViewType switch
        {
            ADB.ViewType.FloorPlan or ADB.ViewType.CeilingPlan or ADB.ViewType.EngineeringPlan or
            ADB.ViewType.AreaPlan or ADB.ViewType.Section or ADB.ViewType.Elevation or ADB.ViewType.Detail => true,
            _ => false
        };
}
