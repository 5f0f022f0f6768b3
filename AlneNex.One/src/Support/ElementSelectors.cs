/*
 * Holds one static RefreshWindow flag shared by all callers.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal static class ElementSelectors
    {
        internal static bool RefreshWindow { get; set; }
    }
}
