/*
 * Keeps the process-wide list of saved selections in step with a selection just written to the
 * model (written from its caller, the save-filters event): the selection takes the saved element
 * ids and is listed once.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.CommonLibrary.Models;

namespace Support
{
    internal static class FilterSetManager
    {
        internal static void AddUpdateSelectionFilter(SelectionInfo selection, List<ElementId> elementIds)
        {
            selection.SelectedElements = elementIds;
            if (!SelectionInfo.SavedSelections.Contains(selection))
                SelectionInfo.SavedSelections.Add(selection);
        }
    }
}
