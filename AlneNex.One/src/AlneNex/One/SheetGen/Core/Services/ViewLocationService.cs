/*
 * Finds where a placed view sits on its sheet and stores it on a ViewInfo, caching each result by
 * element ID so repeat requests skip the Revit lookups. The element is taken from ViewId or, when
 * that is -1, from TargetId, and is then handled by its runtime type. Panel schedules and
 * schedules use the centre of their bounding box in the given view, viewports use their view
 * centre on the sheet, and anything else gets the origin. Measuring an itemized schedule makes two
 * document changes through ExecuteTransaction, so GetLocation must be called where the document
 * can be modified.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.SheetGen.Core.Services;

/// <summary>
///     Service for determining the location (center point) of views on sheets.
///     Handles different types of views and viewports, including caching for performance.
/// </summary>
/// <remarks>
///     Initializes a new instance of the ViewLocationService class.
/// </remarks>
/// <param name="document">The Revit document containing the views.</param>
public class ViewLocationService(Document document)
{
    /// <summary>
    ///     Cache of view locations to avoid repeated calculations.
    /// </summary>
    private readonly Dictionary<long, XYZLocation> _cachedViewLocations = [];

    /// <summary>
    ///     Determines the location of a view based on its type and sets it on the viewInfo.
    /// </summary>
    /// <param name="viewInfo">The view information to be updated with location.</param>
    /// <param name="view">The Revit view.</param>
    public void GetLocation(ViewInfo viewInfo, View view)
    {
        var doc = document;
        // -1 means the ViewInfo has no view ID, so the target element's ID is used for both the
        // lookup and the cache key.
        var id = viewInfo.ViewId == -1 ? viewInfo.TargetId : viewInfo.ViewId;
        XYZ location;
        //Try to find view location from cached data
        if (_cachedViewLocations.ContainsKey(id))
        {
            var cachedLocation = _cachedViewLocations[id];
            // A fresh XYZLocation is built from the cached values, so the ViewInfo never holds the
            // cached object itself.
            viewInfo.SetLocation(new XYZLocation
            {
                X = cachedLocation.X,
                Y = cachedLocation.Y,
                Angle = cachedLocation.Angle
            });
            return;
        }

        // Retrieve element on the sheet
        var sheetElement = doc.GetElement(id);

        switch (sheetElement)
        {
            case PanelScheduleSheetInstance panelSchedule:
                location = CalculateLocationForPanelSchedule(view, panelSchedule);
                break;
            case ScheduleSheetInstance schedule:
                location = CalculateLocationForSchedule(view, doc, schedule);
                break;
            case Viewport viewport:
                location = viewport.ViewCenterPointOnSheet();
                break;
            // An ID with no element gives null, which matches none of the patterns, so it lands
            // here too. The origin is then cached like any other result.
            default:
                location = XYZ.Zero;
                break;
        }

        viewInfo.SetLocation(location);
        // Results are cached whatever branch produced them, so later calls for this ID never
        // recompute.
        _cachedViewLocations[id] = new XYZLocation(location);
    }

    /// <summary>
    ///     Calculates the center location of a panel schedule.
    /// </summary>
    /// <param name="view">The view containing the panel schedule.</param>
    /// <param name="panelSchedule">The panel schedule.</param>
    /// <returns>The center point of the panel schedule.</returns>
    private static XYZ CalculateLocationForPanelSchedule(View view, PanelScheduleSheetInstance panelSchedule)
    {
        var bb = panelSchedule.get_BoundingBox(view);
        // Midpoint of the box corners: Min (0,0,0) and Max (2,1,0) give (1,0.5,0).
        return (bb.Min + bb.Max) * 0.5;
    }

    /// <summary>
    ///     Calculates the center location of a schedule view.
    /// </summary>
    /// <param name="view">The view containing the schedule.</param>
    /// <param name="doc">The Revit document.</param>
    /// <param name="schedule">The schedule sheet instance.</param>
    /// <returns>The center point of the schedule.</returns>
    private static XYZ CalculateLocationForSchedule(View view, Document doc, ScheduleSheetInstance schedule)
    {
        var scheduleView = doc.GetElement(schedule.ScheduleId) as ViewSchedule;
        // The bounding box is measured with itemizing switched off, and the original setting is
        // restored afterwards. Errors from either change are ignored.
        var isItemized = scheduleView.Definition.IsItemized;

        if (isItemized)
            _ = doc.ExecuteTransaction(() => { scheduleView.Definition.IsItemized = false; }, ErrorActions.Ignore);

        var bb = schedule.get_BoundingBox(view);
        var location = (bb.Min + bb.Max) * 0.5;

        // The setting is restored only if it was changed, so a schedule that was not itemized is
        // never modified.
        if (isItemized)
            _ = doc.ExecuteTransaction(() => { scheduleView.Definition.IsItemized = true; }, ErrorActions.Ignore);

        return location;
    }
}
