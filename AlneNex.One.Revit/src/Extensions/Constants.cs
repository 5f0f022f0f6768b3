/*
 * Shared element id constants for the Revit extensions.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static class Constants
    {
        public static readonly ElementId InvalidElementId = ElementId.InvalidElementId;
        public static readonly long InvalidElementIdValue = -1L;
    }
}
