/*
 * The selection the window was opened on (written from its caller, the command's start, which
 * stores the UI document's selection before the window is made): the element ids selected then.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.OneFilter
{
    internal static class SelectionStore
    {
        internal static List<ElementId> StoredSelection { get; private set; } = new();

        internal static void StoreSelection(this UIDocument uiDoc) => StoredSelection = uiDoc.Selection.GetElementIds().ToList();
    }
}
