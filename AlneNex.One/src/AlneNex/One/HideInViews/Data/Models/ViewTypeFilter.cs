/*
 * An entry of the view-type filter: a ViewType value (-1 for all views) and the name shown.
 */
namespace AlneNex.One.HideInViews.Data.Models
{
    public class ViewTypeFilter
    {
        public long Value { get; set; }

        public string Name { get; set; }
    }
}
