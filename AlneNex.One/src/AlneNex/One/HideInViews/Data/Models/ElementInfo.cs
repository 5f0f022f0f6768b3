/*
 * A selected element as the hide tool keeps it: its id and its category's id.
 */
namespace AlneNex.One.HideInViews.Data.Models
{
    public class ElementInfo
    {
        public long ElementId { get; set; }

        public long CategoryId { get; set; }
    }
}
