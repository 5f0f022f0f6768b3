/*
 * The checks and messages that OneFilter's tabs share (written from their callers): whether the
 * UI document still stands, has an active view, a 3D one, or one with temporary hide/isolate on;
 * the document's elements of a class; its saved selection filters as selection rows; saving the
 * chosen elements as a new selection; and how an error caught in a tab is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.UI.Windows;

namespace Support
{
    internal static class SelectionLabels
    {
        internal static bool IsValidObject(UIDocument uidoc) => uidoc?.Document != null && uidoc.Document.IsValidObject;

        internal static bool HasActiveView(UIDocument uidoc) => IsValidObject(uidoc) && uidoc.ActiveView != null;

        internal static bool IsActiveView3D(UIDocument uidoc) => HasActiveView(uidoc) && uidoc.ActiveView is View3D;

        internal static bool IsIsolated(UIDocument uidoc) => HasActiveView(uidoc) && uidoc.ActiveView.IsTemporaryHideIsolateActive();

        internal static FilteredElementCollector GetCollector<T>(Document doc) where T : Element => new FilteredElementCollector(doc).OfClass(typeof(T));

        /// <summary>
        /// The document's saved selection filters, each as a selection row with its id, name and
        /// element ids.
        /// </summary>
        internal static IEnumerable<SelectionInfo> GetLinkedSelections(Document doc) =>
            GetCollector<SelectionFilterElement>(doc).Cast<SelectionFilterElement>()
                .Select(f => new SelectionInfo { Id = f.Id.Value, Name = f.Name, SelectedElements = f.GetElementIds().ToList() });

        /// <summary>
        /// Asks a name for a new saved selection (the names in use listed), saves the elements
        /// under it through the shared external event and hands the new selection to the caller;
        /// a cancelled dialog saves nothing.
        /// </summary>
        internal static void CreateSelectionSet(Document doc, Window owner, List<ElementId> elementIds, Action<SelectionInfo> created)
        {
            var dialog = new UI_NewName(doc, SelectionInfo.SavedSelections.Select(s => s.Name).ToList()) { Owner = owner };
            if (dialog.ShowDialog() != true) return;
            created(SaveSelectionSet(dialog.NewName, elementIds));
        }

        /// <summary>
        /// Saves the elements as a new selection under the name: queued on the shared external
        /// event and raised, as the other callers of the event do.
        /// </summary>
        internal static SelectionInfo SaveSelectionSet(string name, List<ElementId> elementIds)
        {
            var selection = new SelectionInfo { Id = -1, Name = name, SelectedElements = elementIds };
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, new SaveFiltersEvent { CurrentSelectionInfo = selection, SelectedElements = elementIds });
            RevitApplication.EventHandler.Raise();
            return selection;
        }

        internal static void ShowException(Exception ex) => MessageBox.Show(ex.Message);

        internal static void ShowMessage(Exception ex) => ShowException(ex);

        internal static void ReportError(Exception ex) => ShowException(ex);
    }
}
