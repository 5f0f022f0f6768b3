/*
 * Discipline numbering from 1, identical to the copy among the UI controls, and whether to list
 * all filters or only those of the active view.
 */
namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    public enum Disciplines
    {
        Architecture = 1,
        Structure = 2,
        Mechanical = 3,
        Electrical = 4,
        Piping = 5,
        Infrastructure = 6,
        General = 7
    }

    public enum FilterType
    {
        AllFilters,
        ActiveViewFilters
    }
}
