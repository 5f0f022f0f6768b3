/*
 * The pane row of a rule-based filter (written from the pane's list view model). A row asks to be
 * taken off the list through the shared DeleteRequested event, which the list view model handles;
 * ClearDeleteRequested drops the handlers of an earlier list before a new list subscribes.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels.Interfaces;

namespace SelectionsManager.ViewModels.Base
{
    public class RuleBasedFiltersItemViewModel : FilterSelection
    {
        public static event Action<ISelectionItem> DeleteRequested;

        public RuleBasedFiltersItemViewModel(UIDocument uiDocument, ParameterFilterElement element)
            : base(element)
        {
            UIDocument = uiDocument;
        }

        public UIDocument UIDocument { get; }

        public static void ClearDeleteRequested()
        {
            DeleteRequested = null;
        }

        /// <summary>
        /// Asks the list to drop this row.
        /// </summary>
        public void Delete()
        {
            DeleteRequested?.Invoke(this);
        }
    }

    /// <summary>
    /// The trailing row of the list, from which a new selection is started.
    /// </summary>
    public class NewSelectionItem : ISelectionItem
    {
        public string Text => nameof(SelectionType.NewSelection);

        public string SelectionTypeName => SelectionType.NewSelection.ToString();
    }
}
