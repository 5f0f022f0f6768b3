/*
 * Builds event argument dictionaries from a placed-view context, a viewport, a view or new-sheet
 * settings. Each overload copies a few values into a new Dictionary returned as
 * IReadOnlyDictionary, and uses element id values rather than ElementId objects.
 */
using Autodesk.Revit.DB;
using AlneNex.Revit.SheetsAndViews.Models;
using System;
using System.Collections.Generic;

namespace Markers
{
    internal class ArgsFactory
    {
        public ArgsFactory() { }

        public static IReadOnlyDictionary<String, Object> CreateArgs(IPlaceViewContext viewOnSheetInfo)
        {
            // Requires View to be set on the context; a null View throws when its Id is read.
            Dictionary<String, Object> args = new Dictionary<String, Object>
            {
                { "PortId", viewOnSheetInfo.PortElementId },
                { "ViewId", viewOnSheetInfo.View.Id.Value },
                { "ViewName", viewOnSheetInfo.View.Name },
            };

            return args;
        }

        public static IReadOnlyDictionary<String, Object> CreateArgs(Viewport viewport)
        {
            Dictionary<String, Object> args = new Dictionary<String, Object>
            {
                { "Id", viewport.Id.Value },
            };

            return args;
        }

        public static IReadOnlyDictionary<String, Object> CreateArgs(View target)
        {
            Dictionary<String, Object> args = new Dictionary<String, Object>
            {
                { "Id", target.Id.Value },
                { "ViewName", target.Name },
            };

            return args;
        }

        public static IReadOnlyDictionary<String, Object> CreateArgs(CreateSheetSettings createSheetOpt)
        {
            // Keys come from nameof, giving "SheetNumber" and "SheetName"; the values are null if
            // the settings were never filled in.
            Dictionary<String, Object> args = new Dictionary<String, Object>
            {
                { nameof(createSheetOpt.SheetNumber), createSheetOpt.SheetNumber },
                { nameof(createSheetOpt.SheetName), createSheetOpt.SheetName },
            };

            return args;
        }
    }
}
