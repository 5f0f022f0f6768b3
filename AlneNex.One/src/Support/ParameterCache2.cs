/*
 * Holds a static, per-element-id dictionary of parameter lists.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support;

internal static class ParameterCache2
{
    private static readonly Dictionary<ElementId, List<Parameter>> DicViewsPrints = new Dictionary<ElementId, List<Parameter>>();

    internal static void Clear() => DicViewsPrints.Clear();

}
