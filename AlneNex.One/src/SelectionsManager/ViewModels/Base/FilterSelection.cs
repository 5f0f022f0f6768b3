/*
 * A pane row standing for one parameter filter element of the model (written from the pane's list
 * view model): its title follows the element's name when the document renames it.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;
using SelectionsManager.ViewModels.Interfaces;

namespace SelectionsManager.ViewModels.Base
{
    public class FilterSelection : ViewModelBase, ISelectionItem
    {
        private string _filterSelectionTitleString;

        public FilterSelection(ParameterFilterElement parameterFilterElement)
        {
            ParameterFilterElement = parameterFilterElement;
            _filterSelectionTitleString = parameterFilterElement.Name;
        }

        public ParameterFilterElement ParameterFilterElement { get; }

        public string FilterSelectionTitleString => _filterSelectionTitleString;

        public string Text => _filterSelectionTitleString;

        public string SelectionTypeName => SelectionType.Filter.ToString();

        /// <summary>
        /// Takes the new title and tells the view that the title and text changed.
        /// </summary>
        public void RaiseFilterSelectionTitleString(string title)
        {
            _filterSelectionTitleString = title;
            OnPropertyChanged(nameof(FilterSelectionTitleString));
            OnPropertyChanged(nameof(Text));
        }
    }
}
