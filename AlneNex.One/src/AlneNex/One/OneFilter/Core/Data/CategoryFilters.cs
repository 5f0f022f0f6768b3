/*
 * The Filter tab's scope marks (written from the filter control's calls): which category rows and
 * which element tree nodes lie in the active view and in the current selection. The whole-model
 * scope needs no mark; it is the only one when there is no active view.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.OneFilter.Models;
using ProgressViewModel = AlneNex.One.OneFilter.ViewModels.ProgressViewModel;

namespace AlneNex.One.OneFilter
{
    public static class CategoryFilters
    {
        public static List<ElementId> GetSelectedElementIds(UIDocument uidoc) => uidoc.Selection.GetElementIds().ToList();

        /// <summary>
        /// True when the whole model is the only scope there is: the UI document has no active view
        /// to narrow to.
        /// </summary>
        public static bool IsTotalModelActivated(UIDocument uidoc) => !Support.SelectionLabels.HasActiveView(uidoc);

        private static HashSet<ElementId> InActiveView(UIDocument uidoc) =>
            new FilteredElementCollector(uidoc.Document, uidoc.ActiveView.Id).ToElementIds().ToHashSet();

        /// <summary>
        /// Marks each category row by whether any of its elements is in the active view (when the
        /// view changed) and in the selection (when the selection changed).
        /// </summary>
        public static void RefreshElementState(UIDocument uidoc, List<CategoryCollection> categories, List<ElementId> selected, bool viewChanged, bool selectionChanged)
        {
            var inView = viewChanged ? InActiveView(uidoc) : null;
            var inSelection = selected.ToHashSet();
            foreach (var category in categories)
            {
                if (viewChanged)
                {
                    category.CurrentFilter.IsInActiveView = category.ListOfElements.Any(e => inView.Contains(e.Id));
                }
                if (selectionChanged)
                {
                    category.CurrentFilter.IsSelectedInView = category.ListOfElements.Any(e => inSelection.Contains(e.Id));
                }
            }
        }

        /// <summary>
        /// Marks each element node of the given category trees, then each type and category node
        /// by whether any node beneath it is marked.
        /// </summary>
        public static void InitSelectionBlocksForCategories(UIDocument uidoc, List<CustomItem> items, List<ElementId> selected, bool viewChanged, bool selectionChanged, ProgressViewModel progress)
        {
            var inView = viewChanged ? InActiveView(uidoc) : null;
            var inSelection = selected.ToHashSet();
            progress?.SetElement(items.Count);
            foreach (var item in items)
            {
                Mark(item, inView, selectionChanged ? inSelection : null);
                progress?.UpdateElement(items.IndexOf(item) + 1);
            }
        }

        private static void Mark(CustomItem node, HashSet<ElementId> inView, HashSet<ElementId> inSelection)
        {
            if (node.Children.Count == 0)
            {
                if (inView != null) node.ActiveFilter.IsInActiveView = node.TypeElement != null && inView.Contains(node.TypeElement.Id);
                if (inSelection != null) node.ActiveFilter.IsSelectedInView = node.TypeElement != null && inSelection.Contains(node.TypeElement.Id);
                return;
            }
            node.Children.ForEach(child => Mark(child, inView, inSelection));
            if (inView != null) node.ActiveFilter.IsInActiveView = node.Children.Any(c => c.ActiveFilter.IsInActiveView);
            if (inSelection != null) node.ActiveFilter.IsSelectedInView = node.Children.Any(c => c.ActiveFilter.IsSelectedInView);
        }
    }
}
