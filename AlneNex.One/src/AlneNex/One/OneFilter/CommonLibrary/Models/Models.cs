/*
 * Tab kinds of the filter tool, plus small contracts for selectable items and for a cancellable
 * task status.
 */
namespace AlneNex.One.OneFilter.CommonLibrary.Models
{
    public enum ControlType
    {
        Filter,
        RulesAndSets,
        Contains,
        Visualize,
        Selections,
        RuleFilters,
        Levels
    }

    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }

    public interface ITaskStatus
    {
        bool IsCancelled { get; set; }

        /// <summary>
        /// Set once the task's transaction committed.
        /// </summary>
        bool Success { get; }
    }
}
