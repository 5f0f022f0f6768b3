/*
 * Holds one worksheet for a checkable list, together with its regions and the currently selected
 * region. Each region counts as enabled only when it has a name.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.Commons.ViewModels;
using System.Collections.Generic;

namespace AlneNex.One.TableGen.ViewModels
{
    public class WorksheetViewModel : ViewModelBase
    {
        private string _name;
        /// <summary>
        /// Worksheets start out checked.
        /// </summary>
        private bool _isChecked = true;
        private SheetRegionViewModel _selectedRegion;
        private List<SheetRegionViewModel> _sheetRegions;

        public WorksheetViewModel(string sheetName)
        {
            this.Name = sheetName;
        }

        public string Name
        {
            get => this._name;
            set => this._name = value;
        }

        public bool IsChecked
        {
            get => this._isChecked;
            // Only IsChecked raises change notification, so setting Name, SelectedRegion or
            // SheetRegions won't refresh bound controls.
            set => SetProperty(ref _isChecked, value);
        }
        public SheetRegionViewModel SelectedRegion
        {
            get => this._selectedRegion;
            set => this._selectedRegion = value;
        }
        public List<SheetRegionViewModel> SheetRegions
        {
            get => this._sheetRegions;
            set => this._sheetRegions = value;
        }
    }

    public class SheetRegionViewModel
    {
        private string _name;

        public SheetRegionViewModel()
        {
        }

        public string Name
        {
            get => this._name;
            set => this._name = value;
        }

        /// <summary>
        /// The worksheet the region is on now; empty when it is on none.
        /// </summary>
        public string CurrentSheetName { get; set; }

        /// <summary>
        /// A region whose Name IsNull reports as null is shown as disabled.
        /// </summary>
        public bool IsEnabled => !this.Name.IsNull();
    }
}
