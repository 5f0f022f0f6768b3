/*
 * Classifies views: a schedule counts as internal when its name is wrapped in angle brackets, and
 * a view type is tested against the pressure-loss report kind.
 */
using System;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions;

public static class ViewExtensions
{
    public static bool IsInternalSchedule(this View view)
    {
        var schedule = view as ViewSchedule;
        // A null view, or any view that is not a schedule, is never internal.
        if (schedule==null)
        {
            return false;
        }
        return schedule.IsInternalSchedule();
    }

    public static bool IsInternalSchedule(this ViewSchedule viewSchedule)
    {
        return viewSchedule.Name.StartsWith("<") && viewSchedule.Name.EndsWith(">");
    }

    public static bool IsPressureLossReport(this ViewType viewType)
    {
        return viewType == ViewType.PresureLossReport;
    }


}
