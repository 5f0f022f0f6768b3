/*
 * One hide or unhide request: the action, whether it acts on the elements or on their categories,
 * the elements or the category ids (the list of the other mode is sent empty), and the views it
 * goes to.
 */
using System.Collections.Generic;
using AlneNex.One.HideInViews.Data.Models.Enums;

namespace AlneNex.One.HideInViews.Data.Models
{
    public class HideInViewsSettings
    {
        public HideAction HideAction { get; set; }

        public HideMode HideMode { get; set; }

        public List<ElementInfo> SelectedElements { get; set; } = new List<ElementInfo>();

        public List<long> SelectedCategoryIds { get; set; } = new List<long>();

        public List<ViewInfo> ViewInfos { get; set; } = new List<ViewInfo>();
    }
}
