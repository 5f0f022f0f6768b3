/*
 * The filter's last evaluation: the element ids its last run gave (written from its caller, the
 * filter window, which drops it when it closes).
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter
{
    internal static class FilterHelper
    {
        internal static List<ElementId> LastEvaluation { get; private set; }

        internal static void RemoveLastEvaluation() => LastEvaluation = null;
    }
}
