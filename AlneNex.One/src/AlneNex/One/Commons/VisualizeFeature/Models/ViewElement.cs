/*
 * Wraps a Revit view as a selectable list item for data binding, raising change notifications for
 * the view, its name and its selection state.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using Support;

namespace AlneNex.One.Commons.VisualizeFeature.Models
{
    public class ViewElement : ModelBase
    {
        private View view;
        private string name;
        private bool isSelected;
        /// <summary>
        /// Captured once in the constructor, so Type and ViewTypeString keep the original view's
        /// type even if Element is later replaced.
        /// </summary>
        private readonly ViewType viewType;
        private bool passedFilter;

        public ViewElement(View view)
        {
            Element = view;
            Name = view.Name;
            viewType = view.ViewType;
        }

        public ViewType Type => viewType;

        /// <summary>
        /// Whether the view takes graphic overrides, so colours can be written to it (the view
        /// picker's check-all leaves the others unchecked).
        /// </summary>
        public bool CanCreateRecord => view != null && view.AreGraphicsOverridesAllowed();

        public string ViewTypeString => Type.ToString();

        public View Element
        {
            get
            {
                return view;
            }

            set
            {
                view = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting this only changes the stored text; it does not rename the Revit view.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                OnPropertyChanged();
            }
        }

        public bool PassedFilter
        {
            get
            {
                return passedFilter;
            }

            // Only code in the same assembly can set this, and unlike the other setters it raises
            // no change notification.
            internal set
            {
                passedFilter = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
                OnPropertyChanged();
            }
        }
    }
}
