/*
 * Backs the filter tab. When the main window publishes a visualize click carrying tab index 0, it
 * turns the window's checked element ids into elements of the open document and republishes them
 * for the other tabs. The main window is stored as the selection context in the constructor and
 * read back on each click, so both must refer to the same window. Grid exports go through a
 * command that maps the chosen export action to two flags for the shared export routine and then
 * resets the action choice.
 */
using Support;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.OneFilter.UI.Controls;
using AlneNex.One.OneFilter.UI.Windows;
using System;
using System.Linq;


namespace AlneNex.One.OneFilter.ViewModels
{
    public class FilterControlViewModel
        : ControlViewModel
    {
        #region ViewModels
        /// <summary>CollectionViewSource</summary>
        private System.ComponentModel.ICollectionView _customItems;
        /// <summary>Captures the state of the active view check box.</summary>
        private bool _isActiveViewChecked;
        /// <summary>Captures the state of the current selection check box.</summary>
        private bool _isCurrentSelectionChecked;
        #endregion

        #region View
        private FilterControl _modelControl;
        #endregion

        public FilterControlViewModel(
            Autodesk.Revit.UI.UIDocument uidoc, UI_MainWindow wnd)
                : base(uidoc)
        {

            // GetSelectionId later reads this window back through GetSelectionContext to collect
            // the checked elements, so it has to be stored here.
            this.SetSelectionContext(wnd);

            // The handler gets the SelectedTabIndex that MainWindowViewModel.Visualize publishes;
            // this view model acts only on 0, and RulesAndSetsControlViewModel only on 1.
            EventAggregator.Instance.Subscribe<int>(this, this.GetSelectionId, Context.VisualizeButtonClicked);
        }

        #region Properties
        public bool IsFamilyDocument => _document.IsFamilyDocument;

        /// <summary>A collection view source</summary>
        public System.ComponentModel.ICollectionView CustomItems
        {
            get => _customItems;
            // OnPropertyChanged fires on every assignment, even with the same view, so bound grids
            // refresh each time the view is replaced.
            set
            {
                _customItems = value;
                OnPropertyChanged(() => CustomItems);
            }
        }


        // Captures the state of the active view check box     
        public bool IsActiveViewChecked
        {
            get => _isActiveViewChecked;
            // Notifies on each set, whether or not the value changed.
            set
            {
                _isActiveViewChecked = value;
                OnPropertyChanged(() => IsActiveViewChecked);
            }
        } // IsActiveViewChecked       

        // Captures the state of the current selection check box   
        public bool IsCurrentSelectionChecked
        {
            get => _isCurrentSelectionChecked;
            set
            {
                _isCurrentSelectionChecked = value;
                OnPropertyChanged(() => IsCurrentSelectionChecked);
            }
        } // IsCurrentSelectionChecked


        private string _isolateButtonText;

        /// <summary>The isolate button's text: the element counts of the grid and of its ticked rows.</summary>
        public string IsolateButtonText
        {
            get => _isolateButtonText;
            set
            {
                _isolateButtonText = value;
                OnPropertyChanged(() => IsolateButtonText);
            }
        }

        /// <summary>Model control</summary>
        public FilterControl ModelControl { get => _modelControl; internal set => _modelControl = value; }
        #endregion

        #region Commands
        /// <summary>Exports the grid data with the chosen export action.</summary>
        public CommandBase<System.Windows.Controls.DataGrid> ExportActionChangedCommand
        {
            // A new command object is built on every read of the property. Its can-execute check
            // comes from DataGridFilterHolder, and the grid passed as the parameter is the one
            // exported.
            get => new(ExportActionChanged, DataGridFilterHolder.CustomActionCanExecuteMethod);
        }
        #endregion

        #region Methods
        private void GetSelectionId(int id)
        {
            // Index 0 is the tab this view model serves; any other published index is ignored
            // here.
            if (id == 0)
            {
                // The Select is deferred. Any() runs the GetElement lookup up to the first
                // element, and each later enumeration by subscribers runs the lookups again
                // against the document.
                var elementsFromOtherTab = this.GetSelectionContext().AsMainWindow().CollectCheckedElements()
                    .Select(GetUsedInModel);

                // Nothing is published when no element is checked, so this publisher never sends
                // an empty set.
                if (elementsFromOtherTab.Any())
                    EventAggregator.Instance.Publish(elementsFromOtherTab, Context.ElementsPassedFromOtherTab);
            }
        } // GetSelectionId


        // Export action changed
        private void ExportActionChanged(System.Windows.Controls.DataGrid dgrData)
        {
            // Flags passed to ExportAsync are (false,false) for Excel, (true,false) for CSV and
            // (false,true) for Google Drive; None and unknown actions export nothing.
            switch (SelectedExportAction.Action)
            {
                // Do action
                case ExportAction.Excel:
                    {
                        FilterCollectionCache.ExportAsync(ControlDispatcher, dgrData, false, false);
                    }
                    break;

                case ExportAction.Csv:
                    {
                        FilterCollectionCache.ExportAsync(ControlDispatcher, dgrData, true, false);
                    }
                    break;

                case ExportAction.GoogleDrive:
                    {
                        FilterCollectionCache.ExportAsync(ControlDispatcher, dgrData, false, true);
                    }
                    break;

                // Falling out of the switch here still reaches the reset below, so the combo box
                // returns to the first action after every choice, None included.
                case ExportAction.None:
                default:
                    break;
            }

            // Update the combo box data item here
            this.UpdateExportAction(ExportActions.First());
        } // ExportActionChanged


        /// <summary>Gets the element of the given id.</summary>
        private Autodesk.Revit.DB.Element GetUsedInModel(Autodesk.Revit.DB.ElementId id)
        {
            // Revit returns null for an id with no element, and the result goes into the published
            // set unfiltered.
            return _document.GetElement(id);
        } // GetUsedInModel        
        #endregion
    } // FilterControlViewModel
}
