/*
 * Backs the rules-and-sets tab. When the main window publishes a visualize click carrying tab
 * index 1, it resolves the rule elements the window reports into elements of the open document and
 * republishes them for the other tabs. The window is kept as the selection context from the
 * constructor on. Grid exports go through a command that turns the chosen action into two flags
 * for the shared export routine and then resets the action choice to the first entry.
 */
using Support;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.Models;
using System;
using System.Linq;


namespace AlneNex.One.OneFilter.ViewModels
{
    public class RulesAndSetsControlViewModel
        : ControlViewModel
    {
        #region ViewModels
        /// <summary>CollectionViewSource</summary>
        private System.ComponentModel.ICollectionView _customItems;
        #endregion

        public RulesAndSetsControlViewModel(
            Autodesk.Revit.UI.UIDocument uidoc, UI.Windows.UI_MainWindow wnd)
                : base(uidoc)
        {
            // GetSelectionId reads this window back through GetSelectionContext on every click.
            this.SetSelectionContext(wnd);

            // Shares the VisualizeButtonClicked message with FilterControlViewModel; the tab index
            // payload decides which one answers.
            EventAggregator.Instance.Subscribe<int>(this,
                this.GetSelectionId, Context.VisualizeButtonClicked);
        }

        #region Properties
        public bool IsFamilyDocument => _document.IsFamilyDocument;

        private string _selectionText;

        /// <summary>The tab's count line: the checked instances of the listed ones.</summary>
        public string SelectionText
        {
            get => _selectionText;
            set
            {
                _selectionText = value;
                OnPropertyChanged(() => SelectionText);
            }
        }

        /// <summary>A collection view source</summary>
        public System.ComponentModel.ICollectionView CustomItems
        {
            get => _customItems;
            set
            {
                _customItems = value;
                OnPropertyChanged(() => CustomItems);
            }
        }
        #endregion

        #region Commands
        /// <summary>Exports the grid data with the chosen export action.</summary>
        public CommandBase<System.Windows.Controls.DataGrid> ExportActionChangedCommand
        {
            // A fresh command is built on each read; the grid passed as the parameter is the one
            // exported.
            get => new(ExportActionChanged, DataGridFilterHolder.CustomActionCanExecuteMethod);
        }
        #endregion

        #region Methods
        private void GetSelectionId(int id)
        {
            // 1 is the tab index this view model answers to; other values are ignored.
            if (id == 1)
            {
                // Uses GetRuleElements where the filter tab collects checked elements. The Select
                // stays deferred, so the lookups rerun on every enumeration.
                var elementsFromOtherTab = this.GetSelectionContext().AsMainWindow().GetRuleElements()
                    .Select(GetUsedInModel);

                // An empty result publishes nothing.
                if (elementsFromOtherTab.Any())
                    EventAggregator.Instance.Publish(elementsFromOtherTab, Context.ElementsPassedFromOtherTab);
            }
        } // GetSelectionId


        // Export action changed
        private void ExportActionChanged(System.Windows.Controls.DataGrid dgrData)
        {
            // Excel (false,false), CSV (true,false) and Google Drive (false,true) map to the
            // ExportAsync flags. After the switch, the choice resets to the first action, even for
            // None.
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
            // An id the document can't resolve comes back as null and is published as such.
            return _document.GetElement(id);
        } // GetUsedInModel        
        #endregion
    } // RulesAndSetsControlViewModel
}
