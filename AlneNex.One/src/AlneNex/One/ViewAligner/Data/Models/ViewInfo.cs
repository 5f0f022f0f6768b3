/*
 * A view placed on a sheet, as the aligner lists it: Id is the viewport that the sheet services
 * move, ViewId the view it shows. Name and UniqueId are the view's, so reports name the view.
 * IsChecked marks the view as a target of the next run.
 */
using AlneNex.One.Commons.Models;

namespace AlneNex.One.ViewAligner.Data.Models
{
    public class ViewInfo : ModelBase
    {
        private bool isChecked;

        public long Id { get; set; }

        public long ViewId { get; set; }

        public string Name { get; set; }

        public string UniqueId { get; set; }

        public string ViewType { get; set; }

        public string SheetNumber { get; set; }

        public string SheetName { get; set; }

        public bool IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value);
        }
    }
}
