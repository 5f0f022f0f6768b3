/*
 * Whether to hide or unhide, whether to act on elements or whole categories, and the outcome
 * reported for each item.
 */
namespace AlneNex.One.HideInViews.Data.Models.Enums
{
    public enum HideAction
    {
        Hide,
        Unhide
    }

    public enum HideMode
    {
        Elements,
        Category
    }

    public enum ProcessOutcome
    {
        Successful,
        Skipped,
        Unsuccessful
    }
}
