/*
 * Shows the host document's sheets in a filtered, sorted grid whose revision columns are rebuilt
 * from the used revision parameter list held by ParametersManagerService. The constructor binds to
 * the window and subscribes to refresh events. Init then attaches the row filter and sort and
 * builds the first set of columns. Sheet-list actions (search, export, import, opening the host
 * revision command) all end by repopulating the per-sheet parameter data and columns. The column
 * chooser works on TempUsedParams and TempAvailableParams, which are copies of the service lists;
 * they are written back only when the dialog returns true.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.ViewModels.Base;
using AlneNex.One.UIBehaviours.Extensions;
using Microsoft.Win32;
using Support;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace AlneNex.One.SheetGen.ViewModels
{
    public class RevisionsControlViewModel : ControlViewModel, IContainingSearchableDataGrid
    {
        #region Fields

        /// <summary>
        /// Bound to the revisions button; cleared while the host command is posted and set again in
        /// OpenRevisionWindow.
        /// </summary>
        private bool _revisionsButtonEnabled;
        private ICollectionView _sheetsView;
        private string _sourceLabel;
        private ObservableCollection<RevisionParameter> _revisionParameters;
        private IList<RevisionParameter> _selectedUsedParams;
        private IList<RevisionParameter> _selectedAvailableParams;
        /// <summary>
        /// Working copy of the unused parameters, edited by the chooser commands and written back
        /// only after the dialog returns true.
        /// </summary>
        private ObservableCollection<RevisionParameter> _tempAvailableParams;
        /// <summary>
        /// Working copy of the used parameters, in column order; the move commands reorder this
        /// collection.
        /// </summary>
        private ObservableCollection<RevisionParameter> _tempUsedParams;
        private ICollectionView _tempAvailableView;

        #endregion

        #region Constructors

        public RevisionsControlViewModel(Window wnd)
        {
            // Binding to the window comes first so the view model is attached before events can
            // reach it.
            this.InvokeBindable(wnd);
            EventAggregator.Instance.Subscribe<object>(this, RefreshRevisions, Context.RefreshRevisions);
            EventAggregator.Instance.Subscribe<object>(this, OnOtherTabUpdate, Context.UpdateOtherTabs);

            // Only the UpdateOtherTabs subscription is removed when the parent window closes.
            this.GetNearestParent<Window>().Closed += (s, e) => EventAggregator.Instance.Unsubscribe<object>(this, Context.UpdateOtherTabs);

            SmartCommandManager.RegisterInputGestures(this);
        }

        #endregion

        #region Properties

        public bool RevisionsButtonEnabled
        {
            get => _revisionsButtonEnabled;
            set
            {
                _revisionsButtonEnabled = value;
                OnPropertyChanged(nameof(RevisionsButtonEnabled));
            }
        }

        public ICollectionView SheetsView
        {
            get => _sheetsView;
            set { _sheetsView = value; OnPropertyChanged(() => SheetsView); }
        }

        public string SourceLabel
        {
            get => _sourceLabel;
            set { _sourceLabel = value; OnPropertyChanged(() => SourceLabel); }
        }

        /// <summary>
        /// Has no change notification, so replacing the collection does not update existing
        /// bindings.
        /// </summary>
        public ObservableCollection<RevisionParameter> RevisionParameters
        {
            get => _revisionParameters;
            set => _revisionParameters = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// SheetsView must already be set before Init, because its Filter and SortDescriptions are
        /// used at once.
        /// </summary>
        public void Init()
        {
            SourceLabel = DocumentHelper.GetDocumentTitle(Doc);

            var view = SheetsView;
            view.Filter += SearchTextFilter;

            // Rows sort by sheet number, and sheets with equal numbers sort by name.
            _sheetsView.SortDescriptions.Add(new SortDescription("SheetNumber", ListSortDirection.Ascending));
            _sheetsView.SortDescriptions.Add(new SortDescription("SheetName", ListSortDirection.Ascending));

            // A copy of the service's full list, so later changes to this collection do not alter
            // AllRevisionParameters.
            RevisionParameters = new ObservableCollection<RevisionParameter>(ParametersManagerService.Instance.AllRevisionParameters);

            PopulateRevisionsParameters();

            // The button starts disabled and is enabled only once the columns exist.
            RevisionsButtonEnabled = true;
        }

        #endregion

        #region Event Handlers

        [BindableMethod("SearchTextChanged")]
        public void SearchTextChanged()
        {
            // Copies the search box text into SearchText, which SearchTextFilter reads for every
            // row when the search is reapplied.
            SearchText = SearchControlViewModel.SearchText;
            SearchControlViewModel.ApplySearch(SearchText);
        }

        /// <summary>
        /// Runs when another tab announces changes: the columns and per-sheet values are rebuilt,
        /// then the revision update is raised.
        /// </summary>
        private void OnOtherTabUpdate(object o)
        {
            PopulateRevisionsParameters();
            OnUpdateRevisions();
        }

        /// <summary>
        /// Row predicate for SheetsView. A true result keeps the sheet, and the three checks run in
        /// order on one flag. With new-only off, an unchanged or modified sheet that is not
        /// active-print-in-revisions starts hidden. A non-empty search then, only while the flag is
        /// still true, sets it from the number, name or revision match. The sheet-set check runs
        /// only while the flag is still true.
        /// </summary>
        public bool SearchTextFilter(object o)
        {
            var item = (SheetInfo)o;
            var b = true;
            //NewSheets New
            if (!SearchControlViewModel.ShowNewSheets)
            {
                // New sheets (any state other than Modified or None) are never hidden by this
                // check.
                if (item.State == UpdateStates.Modified || item.State == UpdateStates.None)
                    if (!item.IsActivePrintInRevisions)
                    {
                        b = false;
                    }
            }
            //SheetNumberOrName or revisions
            if (b && !string.IsNullOrWhiteSpace(SearchText))
            {
                // Number or name matches ignore case. If neither matches, the flag comes from the
                // slower revision search.
                if (!item.SheetNumber.IsContainingIgnoreCase(SearchText) && !item.SheetName.IsContainingIgnoreCase(SearchText))
                {
                    b = SearchInRevisions(item, SearchText);
                }
                else
                {
                    b = true;
                }
            }

            if (b)
            {
                if (SearchControlViewModel.CurrentSetInfo != null)
                {
                    // The first two entries of CurrentSetInfo are skipped, and only checked sets
                    // count.
                    var current = SearchControlViewModel.CurrentSetInfo.Skip(2).Where(a => a.IsChecked).ToList();

                    // With no checked sets, the flag is left unchanged and the set filter does not
                    // narrow the list.
                    if (current.Count() > 0)
                    {
                        // The sheet stays only if one of its VSItems belongs to a checked set.
                        // Example: with sets 12 and 40 checked, a sheet whose items carry set id
                        // 40 passes, while one with only set 7 is hidden.
                        b = current.Any((item1) => item.VSItems.Where((r) => r.SheetsSetElementId == item1.InternalElementId).Count() > 0);
                    }

                }
            }
            return b;
        }

        /// <summary>
        /// The combined revisions text is tested first. Only if it fails are the parameter values
        /// scanned one at a time, stopping at the first match.
        /// </summary>
        static bool SearchInRevisions(SheetInfo item, string SearchText)
        {
            bool res = false;

            if (ParametersManagerService.GetSheetRevisions(item.rvtSheet).IsContainingIgnoreCase(SearchText))
            {
                res = true;
            }

            if (!res)
            {
                foreach (var param in ParametersManagerService.GetSheetRevisionsParametersValues(item.rvtSheet))
                {
                    // Null parameter values are skipped, not treated as non-matching text.
                    if (param.rvtValue != null)
                        if (param.rvtValue.IsContainingIgnoreCase(SearchText))
                        {
                            res = true;
                            break;
                        }
                }
            }

            return res;
        }

        [BindableMethod("RefreshSheets")]
        public override void RefreshSheets()
        {
            // Reapplies the current search text, which refreshes the rows against the filter.
            SearchControlViewModel.ApplySearch(SearchText);
        }

        public override void Export()
        {
            // Exports the rows that currently pass the filter, in the view's sort order, not every
            // sheet.
            var selected = SheetsView.Cast<SheetInfo>().ToList();

            if (selected.Any())
            {
                var sfd = new SaveFileDialog();
                sfd.FileName = _doc + " Revisions";
                sfd.OverwritePrompt = true;
                // Starts in the last folder browsed and falls back to the configured revisions
                // folder when none is stored.
                sfd.InitialDirectory = SheetSystemParameters.ManagerLastBrowsedLocation ?? DI_Singleton.AlneNexSettingsManager.SheetGenRevisionsFolder;
                sfd.Filter = "Macro Enabled Excel Files (.xlsm)|*.xlsm";

                if (sfd.ShowDialog() == true)
                {
                    var fileName = sfd.FileName;

                    // The folder is stored before the export runs, so it is remembered even when
                    // the export fails.
                    SheetSystemParameters.ManagerLastBrowsedLocation = FileHelpers.GetDirectoryByFilePath(sfd.FileName);

                    // On failure, res2 holds the text shown to the user in the else branch.
                    if (SheetHelper.Export(selected, fileName, out string res2))
                    {
                        // The export-finished window is resolved from the container and gets the
                        // file path and owner window before it is shown modally.
                        var win = ContainerHolder.SecondaryContainer.GetService<IExportFinished>(false);
                        win.Message = Labels.ExportFinishedMessage;
                        win.FolderLocation = fileName;
                        win.SourceWindow = this.GetNearestParent<Window>();

                        var res = win.ShowDialog();

                        SheetSystemParameters.ManagerLastBrowsedLocation = FileHelpers.GetDirectoryByFilePath(sfd.FileName);
                    }
                    else
                    {
                        _ = res2.ShowMessageBox(this.GetNearestParent<Window>(), 260);
                    }
                }
            }
            else
            {
                // An empty filtered view shows a message, and no file dialog opens.
                _ = Labels.NoItemsSelectedMessage.ShowMessageBox(this.GetNearestParent<Window>(), 250);
            }
        }

        public override void Import()
        {
            try
            {
                // Cleaner.Clean runs before anything else, on every import.
                Cleaner.Clean();

                // Sheet-set data is updated and the report opened only when sheets are loaded. The
                // parameter and column rebuild below runs either way.
                if (ParametersManagerService.AllSheets.Count > 0)
                {
                    ParametersManagerService.UpdateSheetSetsDatas(UIDoc.Document, ParametersManagerService.AllSheets);

                    UpdateSheetsAtOpening.Run(UIDoc.Document, new UIDesignOption(ParametersManagerService.SheetSetinfos));

                    var resReport = ReportsWindow.ShowView(UIDoc.Document, false);

                    resReport.Owner = this.GetNearestParent<Window>();
                    // This handler runs when the report window closes. It reloads the sheets from
                    // the document, updates the cached list, and runs the opening update again
                    // using the view sheet sets instead of SheetSetinfos.
                    resReport.Closed += (s, e) =>
                    {
                        ParametersManagerService.UpdateSheets(ParametersManagerService.GetAllSheets(UIDoc.Document));
                        ParametersManagerService.UpdateSheets(ParametersManagerService.AllSheets);
                        UpdateSheetsAtOpening.Run(UIDoc.Document, new UIDesignOption(ParametersManagerService.ViewSheetSets));
                    };

                    resReport.Show();
                }

                PopulateRevisionsParameters();
                OnUpdateRevisions();
            }
            catch (Exception ex)
            {
                // Any failure during import is reported with no owner window and is not rethrown.
                CustomControls.ShowErrorMessage(null, ex);
            }
        }

        #region click events

        [BindableMethod("OnMenuItemSelected")]
        public void OnMenuItemSelected()
        {
            // Collects the parameters in this tab's list that are flagged Is_New.
            var fNew = RevisionParameters.Where(o => o.Is_New == true).ToList();
            // The used list becomes its own Is_New entries joined with fNew. Union drops
            // duplicates, so a parameter already used appears once.
            ParametersManagerService.Instance.RevisionParameters = ParametersManagerService.Instance.RevisionParameters.Where(o => o.Is_New == true).Union(fNew).ToList();
            // Every non-new parameter in this tab's list becomes available.
            ParametersManagerService.Instance.AvailableRevisionParameters = RevisionParameters.Except(fNew).ToList();

            PopulateRevisionsParameters();
        }


        [BindableMethod("OpenParametersWindow")]
        public void OpenParametersWindow()
        {
            var service = ContainerHolder.SecondaryContainer.GetService<IParameterManager>(false);
            service.Init(this);
            service.Owner = this.GetNearestParent<Window>();

            service.LoadParameters();

            // The chooser edits copies. If the dialog is cancelled, the service lists remain as
            // they were.
            TempAvailableParams = new ObservableCollection<RevisionParameter>(ParametersManagerService.Instance.AvailableRevisionParameters);
            TempUsedParams = new ObservableCollection<RevisionParameter>(ParametersManagerService.Instance.RevisionParameters);

            // A fresh view over the new available copy, so the chooser does not keep a view of an
            // earlier collection.
            TempAvailableView = new ListCollectionView(TempAvailableParams);

            // A true result comes from Apply setting DialogResult. Only then are the copies
            // written back and the columns rebuilt.
            if (service.ShowWindow() == true)
            {
                ParametersManagerService.Instance.AvailableRevisionParameters = TempAvailableParams.ToList();
                ParametersManagerService.Instance.RevisionParameters = TempUsedParams.ToList();

                ParametersManagerService.PreRefreshRevisionParameters(true);

                PopulateRevisionsParameters();
            }
        }

        [BindableMethod("Revisions")]
        public void Revisions()
        {
            // The button stays disabled when the post succeeds and is re-enabled in
            // OpenRevisionWindow, which is passed as the callback. If posting fails, the button
            // stays enabled.
            RevisionsButtonEnabled = !Trans.TryPostCommand(PostableCommand.SheetIssuesOrRevisions, OpenRevisionWindow);
        }

        [BindableMethod("ViewSetClicked")]
        public void ViewSetClicked(ViewSheetSetInfo set)
        {
            SearchControlViewModel.ViewSetClicked(set);
        }

        #endregion

        private void OpenRevisionWindow()
        {
            // Brings the add-in window back to the front before refreshing.
            _ = this.GetNearestParent<Window>().Activate();

            RevisionsButtonEnabled = true;

            OnUpdateGeometry(SheetGen.Services._SheetCommandsServices.Position.Location.Sheets);
        }

        public void RefreshRevisions(object o = null)
        {
            // Runs PreRefreshRevisionParameters first, then clears the cached revision data for
            // every loaded sheet. The update is raised only when at least one sheet exists.
            ParametersManagerService.PreRefreshRevisionParameters(true);

            try
            {
                if (AllSheets != null)
                {
                    if (AllSheets.Count > 0)
                    {
                        foreach (var item in AllSheets)
                        {
                            ParametersManagerService.ResetRevisionParameters(item.rvtSheet);
                            ParametersManagerService.ResetRevisionsParameters_BackGround(item.rvtSheet);
                        }

                        OnUpdateRevisions();
                    }
                }
            }
            catch (Exception ex)
            {
                CustomControls.ShowErrorMessage(null, ex);
            }
        }

        [BindableMethod("OnKeyDown")]
        public void OnKeyDown(object sender, KeyEventArgs args)
        {
            // Marks key presses from text boxes as handled so the event stops routing past this
            // point.
            if (sender is TextBox)
            {
                args.Handled = true;
            }
        }
        #endregion

        #region Methods
        //Populating Collection
        /// <summary>
        /// to create the Revisions dataGrid columns after loading the parametes ans setting the row and column
        /// </summary>
        public void PopulateRevisionsParameters()
        {
            // Iterates AllSheets without a null check, so the sheet list must be loaded before
            // this is called. Each sheet's cached values are cleared before any are filled.
            foreach (var item in AllSheets)
            {
                ParametersManagerService.ResetRevisionParameters(item.rvtSheet);
                ParametersManagerService.ResetRevisionsParameters_BackGround(item.rvtSheet);
            }

            foreach (var item in AllSheets)
            {
                // Values are filled only for the parameters currently in use, which are the ones
                // that get columns.
                ParametersManagerService.PopulateDatasForValues_BackGround(item.rvtSheet, ParametersManagerService.Instance.RevisionParameters);
            }

            var rowCount = 0;
            var curColumns = new ObservableCollection<System.Windows.Controls.DataGridColumn>();

            foreach (var item in ParametersManagerService.Instance.RevisionParameters)
            {
                // rowCount is the parameter's column position. Example: with used parameters
                // [Date, Description], Date gets 0 and Description gets 1.
                var copiedCol = RevisionColumnBuilder.CreateColumn(rowCount, item);

                curColumns.Add(copiedCol);

                rowCount++;
            }

            // Hands the finished columns to the grid in one call, after all per-sheet data is
            // ready.
            dgRevisions_Loaded(curColumns);
        }
        #endregion

        public ObservableCollection<RevisionParameter> TempAvailableParams
        {
            get => _tempAvailableParams;
            set
            {
                _tempAvailableParams = value;
                OnPropertyChanged(() => TempAvailableParams);
            }
        }

        public ObservableCollection<RevisionParameter> TempUsedParams
        {
            get => _tempUsedParams;
            set
            {
                _tempUsedParams = value;
                OnPropertyChanged(() => TempUsedParams);
            }
        }

        public IList<RevisionParameter> SelectedUsedParams
        {
            get => _selectedUsedParams;
            set
            {
                _selectedUsedParams = value;
                OnPropertyChanged(() => SelectedUsedParams);
            }
        }

        public IList<RevisionParameter> SelectedAvailableParams
        {
            get => _selectedAvailableParams;
            set
            {
                _selectedAvailableParams = value;
                OnPropertyChanged(() => SelectedAvailableParams);
            }
        }

        public ICollectionView TempAvailableView
        {
            get => _tempAvailableView;
            set
            {
                _tempAvailableView = value;
                OnPropertyChanged(() => TempAvailableView);
            }
        }

        /// <summary>
        /// Each getter builds a new RelayCommand on every read, and CanExecute is always true.
        /// </summary>
        public CommandBase AvailableToUsedCommand => new RelayCommand(OnAvailableToUsed, () => true);
        public CommandBase AvailableDoubleClickCommand => new RelayCommand(OnAvailableDoubleClicked, () => true);
        public CommandBase UsedDoubleClickCommand => new RelayCommand(OnUsedDoubleClicked, () => true);
        public CommandBase UsedToAvailableCommand => new RelayCommand(OnUsedToAvailable, () => true);
        public CommandBase MoveToBeginningCommand => new RelayCommand(OnMoveToBeginning, () => true);
        public CommandBase MoveUpCommand => new RelayCommand(OnMoveUp, () => true);
        public CommandBase MoveDownCommand => new RelayCommand(OnMoveDown, () => true);
        public CommandBase MoveToEndCommand => new RelayCommand(OnMoveToEnd, () => true);
        public CommandBase<Window> ApplyCommand => new RelayCommand<Window>(Apply, _ => true);
        public CommandBase ReloadCommand => new RelayCommand(OnReload, () => true);

        /// <summary>
        /// Returns every used parameter to the available list. The list is then sorted by name and
        /// the collection and view are replaced, so the change notifications rebind the chooser.
        /// </summary>
        private void OnReload()
        {
            foreach (var item in TempUsedParams)
            {
                TempAvailableParams.Add(item);
            }

            TempUsedParams.Clear();

            var resLists = new List<RevisionParameter>(TempAvailableParams.OrderBy(x => x.Name));

            TempAvailableParams = new ObservableCollection<RevisionParameter>(resLists);

            TempAvailableView = new ListCollectionView(TempAvailableParams);

            TempAvailableView.Refresh();
        }

        /// <summary>
        /// Moved items are added at the end of the available list, not in name order.
        /// </summary>
        private void OnUsedToAvailable()
        {
            if (SelectedUsedParams != null)
            {
                foreach (var item in SelectedUsedParams)
                {
                    TempAvailableParams.Add(item);
                    _ = TempUsedParams.Remove(item);
                }
            }
        }

        /// <summary>
        /// Moved items are added at the end of the used list, so they become the last columns.
        /// </summary>
        private void OnAvailableToUsed()
        {
            if (SelectedAvailableParams != null)
            {
                foreach (var item in SelectedAvailableParams)
                {
                    TempUsedParams.Add(item);
                    _ = TempAvailableParams.Remove(item);
                }
            }
        }

        /// <summary>
        /// Selected items move to positions 0, 1, 2 in their current order. Example: [a,b,c,d] with
        /// c and a selected gives a at 0, then c at 1, so [a,c,b,d].
        /// </summary>
        private void OnMoveToBeginning()
        {
            if (SelectedUsedParams != null)
            {
                var index = 0;

                foreach (var item in SelectedUsedParams.OrderBy(r => TempUsedParams.IndexOf(r)).ToList())
                {
                    TempUsedParams.Move(TempUsedParams.IndexOf(item), index++);
                }
            }
        }

        /// <summary>
        /// Items are processed top-down so adjacent selections move as a block. If the topmost
        /// selected item is already first, the loop breaks and none of the selection moves.
        /// </summary>
        private void OnMoveUp()
        {
            if (SelectedUsedParams != null)
            {
                foreach (var item in SelectedUsedParams.OrderBy(r => TempUsedParams.IndexOf(r)).ToList())
                {
                    var sourceIndex = TempUsedParams.IndexOf(item);
                    var destinationIndex = sourceIndex - 1;
                    if (destinationIndex < 0)
                    {
                        break;
                    }

                    TempUsedParams.Move(sourceIndex, destinationIndex);
                }
            }
        }

        /// <summary>
        /// Items are processed bottom-up, mirroring OnMoveUp. If the lowest selected item is
        /// already last, the loop breaks and nothing moves.
        /// </summary>
        private void OnMoveDown()
        {
            if (SelectedUsedParams != null)
            {
                foreach (var item in SelectedUsedParams.OrderByDescending(r => TempUsedParams.IndexOf(r)).ToList())
                {
                    var sourceIndex = TempUsedParams.IndexOf(item);
                    var destinationIndex = sourceIndex + 1;

                    if (destinationIndex >= TempUsedParams.Count)
                    {
                        break;
                    }

                    TempUsedParams.Move(sourceIndex, destinationIndex);
                }
            }
        }

        /// <summary>
        /// Items are processed bottom-up, filling positions from the end. Example: [a,b,c,d] with a
        /// and c selected moves c to 3 ([a,b,d,c]) and then a to 2 ([b,d,a,c]).
        /// </summary>
        private void OnMoveToEnd()
        {
            if (SelectedUsedParams != null)
            {
                var index = TempUsedParams.Count - 1;

                foreach (var item in SelectedUsedParams.OrderByDescending(r => TempUsedParams.IndexOf(r)).ToList())
                {
                    TempUsedParams.Move(TempUsedParams.IndexOf(item), index--);
                }
            }
        }

        /// <summary>
        /// Moves the selected available parameters to the used list, the same way as
        /// AvailableToUsedCommand.
        /// </summary>
        private void OnAvailableDoubleClicked()
        {
            if (SelectedAvailableParams != null)
            {
                foreach (var item in SelectedAvailableParams)
                {
                    TempUsedParams.Add(item);
                    _ = TempAvailableParams.Remove(item);
                }
            }
        }

        /// <summary>
        /// Moves the selected used parameters back to the available list, the same way as
        /// UsedToAvailableCommand.
        /// </summary>
        private void OnUsedDoubleClicked()
        {
            if (SelectedUsedParams != null)
            {
                foreach (var item in SelectedUsedParams)
                {
                    TempAvailableParams.Add(item);
                    _ = TempUsedParams.Remove(item);
                }
            }
        }

        /// <summary>
        /// Passes the used list first and the available list second to SetRevisionParameters.
        /// Setting DialogResult to true closes the chooser and makes ShowWindow return true in
        /// OpenParametersWindow.
        /// </summary>
        public void Apply(Window wnd)
        {
            var parameterLists = new List<List<RevisionParameter>>
            {
                TempUsedParams.ToList(),
                TempAvailableParams.ToList()
            };

            ParametersManagerService.Instance.SetRevisionParameters(parameterLists);

            wnd.DialogResult = true;
        }
    }
}
