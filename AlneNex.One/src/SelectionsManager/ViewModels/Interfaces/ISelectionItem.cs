/*
 * One row of the Selections Manager pane (written from the pane's list view model, which sorts rows
 * by their text and tells the trailing new-selection row by its kind name).
 */
namespace SelectionsManager.ViewModels.Interfaces
{
    public interface ISelectionItem
    {
        string Text { get; }

        string SelectionTypeName { get; }
    }
}
