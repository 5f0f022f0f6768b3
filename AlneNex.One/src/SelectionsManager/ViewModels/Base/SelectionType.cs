/*
 * The kinds of rows in the Selections Manager pane: the trailing row that starts a new selection,
 * and a row standing for a rule-based filter of the model.
 */
namespace SelectionsManager.ViewModels.Base
{
    public enum SelectionType
    {
        NewSelection,
        Filter
    }
}
