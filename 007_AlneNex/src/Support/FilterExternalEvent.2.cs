/*
 * The rest of FilterExternalEvent (written from GettingFilterElement, its caller): how two id
 * lists are combined, as an intersection (both) or a union (either), each id once, in first-seen
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Support;

internal partial class FilterExternalEvent
{
    private static List<ElementId> GetIntersectionList(List<ElementId> first, List<ElementId> second) => first.Intersect(second).ToList();

    private static List<ElementId> GetUnionList(List<ElementId> first, List<ElementId> second) => first.Union(second).ToList();
}
