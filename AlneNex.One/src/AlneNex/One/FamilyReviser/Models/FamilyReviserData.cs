/*
 * Data the family tool's tabs share while a window is open: the first snapshot of the edit tab's
 * rows, to which the working rows are paired by position, and the element ids the workset scan
 * treats as visible when no active view is set.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlneNex.One.FamilyReviser.Models
{
    public static class FamilyReviserData
    {
        public static List<FamilyTypeInfo> OriginalFamilyTypes { get; set; }

        public static ICollection<ElementId> VisibleWorksetIds { get; set; }
    }
}
