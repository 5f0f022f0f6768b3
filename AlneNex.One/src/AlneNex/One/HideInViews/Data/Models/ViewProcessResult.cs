/*
 * What a hide or unhide request did in one view: the view's name and type, the outcome and, when
 * the view was skipped or failed, why.
 */
using AlneNex.One.HideInViews.Data.Models.Enums;

namespace AlneNex.One.HideInViews.Data.Models
{
    public class ViewProcessResult
    {
        public string ViewName { get; set; }

        public string ViewTypeName { get; set; }

        public ProcessOutcome Outcome { get; set; }

        public string Description { get; set; }
    }
}
