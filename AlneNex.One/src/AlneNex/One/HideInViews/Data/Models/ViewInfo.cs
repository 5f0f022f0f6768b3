/*
 * One row of the view list: the view's id, name and type (its ViewType value, which the type
 * filter compares, and that value's name, which the list shows), whether it is ticked for the
 * action, and whether Category mode lets it be ticked at all. IsChecked and Include notify, since
 * the view model changes them under the check boxes.
 */
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.HideInViews.Data.Models
{
    public class ViewInfo : ViewModelBase
    {
        private bool _isChecked;
        private bool _include = true;

        public long ViewId { get; set; }

        public string ViewName { get; set; }

        public long ViewType { get; set; }

        public string ViewTypeName { get; set; }

        public bool AreCategoriesContained { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        public bool Include
        {
            get => _include;
            set => SetProperty(ref _include, value);
        }
    }
}
