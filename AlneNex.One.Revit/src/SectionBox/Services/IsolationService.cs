/*
 * Applies or clears temporary isolation in the active view, each time inside its own transaction
 * named with the given prefix. When isolateChecked is true, it isolates the given ids and does
 * nothing for a null or empty list. Otherwise it removes temporary hide/isolate.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace AlneNex.One.Revit.SectionBox.Services;
public static class IsolationService
{
	public static void ProcessIsolation(UIDocument uiDoc, string transactionNamePrefix, List<ElementId> elementIds, bool isolateChecked)
	{
		View activeView = uiDoc.ActiveView;
		if (isolateChecked)
		{
			if (elementIds != null && elementIds.Count > 0)
			{
				using Transaction tx = new(uiDoc.Document);
				tx.Start($"{transactionNamePrefix}IsolateSelection");
				activeView.IsolateElementsTemporary(elementIds);
				uiDoc.RefreshActiveView();
				tx.Commit();
			}
			return;
		}
		
		// The mode check means no transaction is opened when nothing is isolated.
		if (activeView.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate))
		{
			using Transaction transaction = new(uiDoc.Document);
			transaction.Start($"{transactionNamePrefix}UnisolateSelection");
			activeView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
			transaction.Commit();
		}
	}
}
