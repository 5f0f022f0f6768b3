/*
 * Builds the placement context of a viewport or a placed schedule: the port with its view, its
 * sheet and the sheet's title block.
 */
using Autodesk.Revit.DB;

namespace Markers;

internal partial class PlaceViewResolver
{
    private IPlaceViewContext CreateContext(Viewport viewport)
    {
        var sheet = document.GetElement(viewport.SheetId) as ViewSheet;
        return new ViewportPort(viewport)
        {
            View = document.GetElement(viewport.ViewId) as View,
            Sheet = sheet,
            SheetTitleBlock = sheet is null ? null : document.GetTitleBlockForSheet(sheet)
        };
    }

    private IPlaceViewContext CreateContext(ScheduleSheetInstance scheduleInstance)
    {
        var sheet = document.GetElement(scheduleInstance.OwnerViewId) as ViewSheet;
        return new SchedulePort(scheduleInstance)
        {
            View = document.GetElement(scheduleInstance.ScheduleId) as View,
            Sheet = sheet,
            SheetTitleBlock = sheet is null ? null : document.GetTitleBlockForSheet(sheet)
        };
    }
}
