/*
 * The project browser service for each kind of browser organization: views, sheets and schedules.
 */
using Autodesk.Revit.DB;

namespace AlneNex.Revit.DataCollectors;

public interface IProjectBrowserServiceForViews : IProjectBrowserService<View>
{
}

public interface IProjectBrowserServiceForSheets : IProjectBrowserService<ViewSheet>
{
}

public interface IProjectBrowserServiceForSchedules : IProjectBrowserService<ViewSchedule>
{
}
