/*
 * Builds the rows of the Selections Manager pane (written from the pane's list view model): the row
 * of a parameter filter element, the trailing new-selection row, and the filter elements of a
 * document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels.Base;
using SelectionsManager.ViewModels.Interfaces;

namespace Support
{
    internal static class SelectionHandler
    {
        internal static ISelectionItem GetSelectionToRuleBasedFiltersViewModel() => new NewSelectionItem();

        internal static RuleBasedFiltersItemViewModel CreatFilterSelection(this UIDocument uiDocument, ParameterFilterElement element)
            => new RuleBasedFiltersItemViewModel(uiDocument, element);

        internal static IEnumerable<T> GetCollector<T>(this Document document) where T : Element
            => new FilteredElementCollector(document).OfClass(typeof(T)).Cast<T>();
    }
}
