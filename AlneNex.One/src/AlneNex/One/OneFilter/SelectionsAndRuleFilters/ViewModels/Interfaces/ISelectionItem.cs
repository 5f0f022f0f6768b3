/*
 * Contract for a saved selection row: its Revit id, name, check and filter flags, its elements as
 * an observable collection, and hooks for when the item is selected or unselected.
 */
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Interfaces
{
    public interface ISelectionItem
    {
        long Id { get; set; }

        string Name { get; set; }

        bool IsSelected { get; set; }

        bool FilterPassed { get; set; }

        ObservableCollection<Element> SelectedElements { get; set; }

        void ItemSelected();

        void ItemUnselected();
    }
}
