/*
 * Reads an element id's number, the value the comparers match ids by.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Collectors;

public static class ElementIdValueExtensions
{
    public static long GetValue(this ElementId id) => id.Value;
}
