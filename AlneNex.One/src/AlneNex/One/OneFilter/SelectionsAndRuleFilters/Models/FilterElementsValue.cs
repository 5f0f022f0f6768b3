/*
 * The entries of the selection tabs' list filter (written from their caller): all rows of the checked
 * categories, or only the checked rows. The texts are hidden: each gives its own name.
 */
namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    public static class FilterElementsValue
    {
        public static string BySelectedCategories => nameof(BySelectedCategories);
        public static string ByCheckedSelectionItems => nameof(ByCheckedSelectionItems);
    }
}
