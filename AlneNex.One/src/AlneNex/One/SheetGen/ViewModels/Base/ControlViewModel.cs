/*
 * Gives the sheet-management screen its shared state and commands: the Revit document handles, the
 * export/import action list, the selected sheets, the grid columns and the search text. Methods
 * marked with BindableMethod are the entry points the screen invokes by name. ClearCache,
 * BatchActionSelectionChanged and OpenHighlightedSheets work on the shared SheetsRepository
 * sheet list and the Revit document. They then hand off to the virtual Export, Import,
 * RefreshSheets and UpdateStatus hooks, which are empty here and take effect only when a derived
 * view model overrides them.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.ViewModels.Base;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Models;
using Support;
using AlneNex.One.Commons.UI.Windows;

#endregion

namespace AlneNex.One.SheetGen.ViewModels.Base
{
    public class ControlViewModel : ViewModelBase
    {
        #region Fields

        private IList<BatchAction> _exportImportActions;
        private BatchAction _selectedAction;
        private int _selectedActionIndex;
        private IList<SheetInfo> _selectedSheets;
        private SheetInfo _selectedSheet;
        private ObservableCollection<DataGridColumn> _columnCollection;
        private string _searchText;

        /// <summary>
        /// Protected so that derived view models work against the same document captured at
        /// construction; both are read once and are not refreshed if the active document changes
        /// later.
        /// </summary>
        protected  Document _doc;
        protected UIDocument _uidoc;

        #endregion

        public ControlViewModel()
        {
            _doc = DocumentAccessProvider.Instance.CurrentDocument;
            _uidoc = DocumentAccessProvider.Instance.CurrentUIDocument;

            ExportImportActions = BatchAction.BuildExportList();
            // Preselecting the first entry means SelectedAction is not null when the screen first
            // binds.
            SelectedAction = ExportImportActions.First();
        }
        #region Properties

        public ObservableCollection<DataGridColumn> ColumnCollection
        {
            get => _columnCollection;
            set => SetProperty(ref _columnCollection, value);
        }
        
        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public IList<SheetInfo> SelectedSheets
        {
            get => _selectedSheets;
            set => SetProperty(ref _selectedSheets, value);
        }

        public SheetInfo SelectedSheet
        {
            get => _selectedSheet;
            set => SetProperty(ref _selectedSheet, value);
        }

        public IList<BatchAction> ExportImportActions
        {
            get => _exportImportActions;
            set => SetProperty(ref _exportImportActions, value);
        }

        public BatchAction SelectedAction
        {
            get => _selectedAction;
            set => SetProperty(ref _selectedAction, value);
        }

        public int SelectedActionIndex
        {
            get => _selectedActionIndex;
            set => SetProperty(ref _selectedActionIndex, value);
        }

        #endregion

        [BindableMethod("HighlightedSheetsChanged")]
        public void HighlightedSheetsChanged()
        {
            // When the DesableSheetSelect flag is set, selection changes are ignored and
            // the selection is kept as it was; a null highlight set is ignored the
            // same way, rather than clearing it.
            if (DisableSheetSelect.DesableSheetSelect) return;
            if (SelectedSheets == null) return;
            SelectedSheets = SelectedSheets.ToList();
        }

        [BindableMethod("ClearCache")]
        public void ClearCache()
        {
            List<SheetInfo> sheetInfos = SheetsRepository.Sheets;
            // All returns true for an empty list, so an empty sheet list also only shows the
            // ClearCacheViewModel window and changes nothing.
            if (sheetInfos.All(a => a.UpdateState == UpdateStates.Updated))
            {
                ShowMessage.Show(Labels.NothingToClear, this.FindWindow(), 250);
                return;
            }

            IConfirmClearCache confirmClearCache = ContainerHolder.SecondaryContainer.GetService<IConfirmClearCache>(false);
            confirmClearCache.ShowView(this.FindWindow());

            // Only a completed confirmation continues; a cancelled dialog leaves every cached
            // sheet untouched.
            if (confirmClearCache.IsDialogCompleted == false) return;
            List<SheetInfo> intermediary = new();
            // Iterates over a ToList copy because sheets are removed from AllSheetInfos inside the
            // loop. Updated sheets are dropped outright, intermediary ones are dropped but
            // remembered, and sheets in any other state stay.
            foreach (SheetInfo sheetInfo in SheetsRepository.Sheets.ToList())
            {
                if (sheetInfo.UpdateState == UpdateStates.Updated)
                    SheetsRepository.Sheets.Remove(sheetInfo);
                else if (sheetInfo.UpdateState.IsModified())
                {
                    intermediary.Add(sheetInfo);
                    SheetsRepository.Sheets.Remove(sheetInfo);
                }
            }

            ILoadData loadData = ContainerHolder.SecondaryContainer.GetService<ILoadData>(false);
            loadData.ClearCache = true;
            // The removed intermediary sheets are passed in so their parameter data is refreshed
            // before LoadData runs again with RefreshFields set.
            loadData.ModifiedSheets = intermediary;
            bool? result = loadData.ShowDialog();

            // Reloading can change the list order, so it is re-sorted by sheet number with
            // string.Compare before the derived RefreshSheets and UpdateStatus hooks run.
            SheetsRepository.Sheets.Sort((a, b) => string.Compare(a.SheetNumber, b.SheetNumber));
            RefreshSheets();
            UpdateStatus();
        }

        [BindableMethod("BatchActionSelectionChanged")]
        public void BatchActionSelectionChanged()
        {
            string actionType = SelectedAction.Header.ToString();
            // The index is reset to 0 on every selection, before the header is compared with the
            // EXPORT and IMPORT resource strings; any other header runs neither hook.
            SelectedActionIndex = 0;

            if (actionType == Labels.Export)
            {
                Export();
                return;
            }

            if (actionType == Labels.Import)
                Import();
        }

        [BindableMethod("OpenHighlightedSheets")]
        public void OpenHighlightedSheets()
        {
            if(SelectedSheets != null)
            {
                // More than ten highlighted sheets need a yes/no confirmation first, because each
                // one found is opened as a view.
                if(SelectedSheets.Count() > 10)
                {
                    IYesNoDialog yesNoDialog = ContainerHolder.SecondaryContainer.GetService<IYesNoDialog>(false);
                        yesNoDialog.Message = Labels.MORE_THAN_10_SHEETS;
                        yesNoDialog.Owner = this.FindWindow();
                        yesNoDialog.ShowView(250);

                    if (yesNoDialog.IsDialogCompleted == false) return;
                }

                foreach (SheetInfo sheetInfo in SelectedSheets)
                {
                    // Sheets whose ArbitraryId no longer resolves to a sheet are skipped. When
                    // several are opened, the last one found in the loop is the view left active.
                    Element element = SheetAndViewCreationHelper.GetExisitingViewSheetById(_doc, sheetInfo.SheetId);

                    if (element != null) 
                        new UIDocument(_doc).ActiveView = (View)element;
                }
            }
        }
        
        #region Methods

        /// <summary>
        /// Export, Import, RefreshSheets and UpdateStatus do nothing in this class; derived view
        /// models override them to give the commands above their effect.
        /// </summary>
        public virtual void Export()
        {
        }

        public virtual void Import()
        {
        }

        public virtual void RefreshSheets()
        {
        }

        public virtual void UpdateStatus()
        {
        }

        #endregion
    }
}
