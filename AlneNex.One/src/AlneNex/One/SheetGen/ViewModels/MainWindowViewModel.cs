/*
 * Drives the main sheet-management screen. It keeps a sorted, filtered view over
 * SheetsRepository.Sheets and turns user actions into update states on the sheets: created,
 * renamed, renumbered or sent to trash. Execute hands the marked sheets to a CreateSheetsJob
 * external event, so Revit applies the changes later; completion callbacks then refilter, recount
 * the status line and delete placeholders that became sheets. Event-aggregator messages feed new
 * sheets and column rebuilds in, and ExecWindowClosedCmd must remove those subscriptions. A second
 * flow gathers the selected sheets into a ViewSet and queues events that create, update or extend
 * print sheet sets.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen.Core.Models;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.ViewModels.Base;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Models;
using Microsoft.Win32;
using Support;
using BrowserSupport;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SheetGen.Models.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Syncfusion.UI.Xaml.Grid;
using View = Autodesk.Revit.DB.View;
using Settings = AlneNex.One.SheetGen.Models.Settings;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class MainWindowViewModel : ControlViewModel, IContainingSearchableDataGrid
    {

        /// <summary>
        /// Filled once in the constructor. Its first entry is the resting choice that
        /// EditActionSelectionChanged returns the combo box to after every pick.
        /// </summary>
        private IList<BatchAction> _editActions;

        /// <summary>
        /// Runs HandleApplyCommand, which either saves panel settings or pushes every pending sheet
        /// change, depending on the active tab.
        /// </summary>
        private readonly ICommand _mainApplyCommand;

        private readonly ICommand _openParamsWindowCmd;
        private readonly ICommand _parameterCheckChangedCmd;
        /// <summary>
        /// Both new-sheet commands run ExecNewSheetFromCtxtCmd. Only the context-menu one is gated
        /// by CanOpenNewSheetFromContext; this one has no CanExecute predicate.
        /// </summary>
        private readonly ICommand _openNewSheetWindowCmd;
        private readonly ICommand _openNewSheetWindowFromCtxtCmd;
        private readonly ICommand _windowClosedCmd;
        private readonly ICommand _resetNameAndNumberCmd;
        private BatchAction _editSelectedAction;
        private int _editSelectedActionIndex;
        public IList<BatchAction> EditActions
        {
            get => _editActions;
            set => SetProperty(ref _editActions, value);
        }

        /// <summary>
        /// Entries of the batch action combo box. Index 0 is the resting position that
        /// SheetsBatchActionChanged resets SelectedBatchIndex to after each action.
        /// </summary>
        private ObservableCollection<BatchAction> _batchActions;
        private BatchAction _selectedBatchAction;
        private int _selectedBatchIndex;
        private bool _allSheetsSelected;
        /// <summary>
        /// The last tab index that the navigation guards accepted. It is kept apart from
        /// SelectedTabIndex because a binding can change that first, and CheckNavigability and
        /// NavigateToNext test this value to decide whether tab 0 is being left.
        /// </summary>
        private int _activeTabIndex;
        private bool _sheetNamesLocked;
        private string _statusText;
        private string _placeholdersStatus;
        private string _sourceLabel;
        private bool _cellEditingActive;
        /// <summary>
        /// Rebuilt from ParametersManagerService.Instance.SheetParameters on reload and whenever a
        /// BuildColumns message arrives.
        /// </summary>
        private ObservableCollection<SelectionParameter> _sheetParameters;

        /// <summary>
        /// Injected through the constructor and never reassigned afterwards.
        /// </summary>
        private readonly ISheetInfoParameterService _sheetsParamsService;
        private readonly ICreateSheetWindowsService _createWindowsService;
        private readonly IRenamingWindowsService<SheetInfo> _renamingWindowsService;
        private readonly IReportsWindowService _reportsWindowService;
        private readonly IDialogsService _dialogsService;
        private readonly ISheetInfoCreator _sheetCreator;
        private readonly IDataGridColumnFactory _gridColumnFactory;
        private readonly IPlaceholderRepository _placeholdersRepo;
        private readonly IExcelExportImportHandler _excelExportHandler;
        private readonly ISheetParametersWindowService _paramsWindowService;
        private readonly ISheetFinalRenumberingService _sheetNumberingService;
        private readonly IPlaceholdersViewModel _placeholdersViewModel;

        /// <summary>
        /// Print-set state. Sets mirrors the document's ViewSheetSet elements as they stood at the
        /// last FillSheetSetsFromView. _printManager is read from the document on the first SaveSet
        /// that gets past the guard, then reused.
        /// </summary>
        private ObservableCollection<ViewSheetSetInfo> _sets;
        private PrintManager _printManager;
        private ObservableCollection<BatchAction> _saveSetOptions;
        private BatchAction _selectedSetOption;
        private int _selectedSetActionIndex;
        private ViewSheetSetInfo _selectedSetToAddTo;
        /// <summary>
        /// Static, so its value is shared by every instance of this view model.
        /// </summary>
        private static bool _isAccessingPrintManager;

        public ObservableCollection<BatchAction> BatchActions
        {
            get => _batchActions;
            set => SetProperty(ref _batchActions, value);
        }
        public BatchAction EditSelectedAction
        {
            get => _editSelectedAction;
            set => SetProperty(ref _editSelectedAction, value);
        }
        public int EditSelectedActionIndex
        {
            get => _editSelectedActionIndex;
            set => SetProperty(ref _editSelectedActionIndex, value);
        }
        /// <summary>
        /// The default collection view of SheetsRepository.Sheets, with SearchTextFilter attached
        /// in ReloadViewModel.
        /// </summary>
        private ICollectionView _sheetsView;

        private int _selectedTabIndex;

        /// <summary>
        /// The services are stored before ReloadViewModel runs, because its call to FillSettings
        /// goes through _gridColumnFactory and _sheetsParamsService. The three subscriptions made
        /// here are matched by Unsubscribe calls in ExecWindowClosedCmd.
        /// </summary>
        public MainWindowViewModel(IPlaceholdersViewModel placeholdersViewModel,
                                      ISheetInfoParameterService sheetsParamsService,
                                      ISheetInfoCreator sheetCreator,
                                      ICreateSheetWindowsService createWindowsService,
                                      IRenamingWindowsService<SheetInfo> renamingWindowsService,
                                      IReportsWindowService reportsWindowService,
                                      IDialogsService dialogsService,
                                      ISheetParametersWindowService paramsWindowService,
                                      IDataGridColumnFactory gridColumnFactory,
                                      IPlaceholderRepository placeholdersRepo,
                                      IExcelExportImportHandler excelExportHandler,
                                      ISheetFinalRenumberingService sheetFinalRenumberingService)

        {
            _placeholdersViewModel = placeholdersViewModel;
            _sheetsParamsService = sheetsParamsService;
            _createWindowsService = createWindowsService;
            _renamingWindowsService = renamingWindowsService;
            _reportsWindowService = reportsWindowService;
            _dialogsService = dialogsService;
            _sheetCreator = sheetCreator;
            _gridColumnFactory = gridColumnFactory;
            _placeholdersRepo = placeholdersRepo;
            _excelExportHandler = excelExportHandler;
            _paramsWindowService = paramsWindowService;
            _sheetNumberingService = sheetFinalRenumberingService;
            // Counts whatever the repository holds before the view is built; ReloadViewModel
            // counts again once everything is loaded.
            UpdateStatus();
            EditActions = SheetsLower.GetEditActions(false);
            // First requires GetEditActions to return at least one entry; an empty list throws
            // here.
            EditSelectedAction = EditActions.First();
            EventAggregator.Instance.Subscribe<SheetItemCollection<PlaceholderSheet>>(this, HandlePlaceholdersChangedMessage);
            EventAggregator.Instance.Subscribe<CreateSheetOptions<SheetInfo>>(this, HandleCreateMessage);
            EventAggregator.Instance.Subscribe<List<CreateFromPlaceholderOptions>>(this, HandleCreateFromPlaceholderMessage);
            _mainApplyCommand = new CommandBase(HandleApplyCommand, _ => true);
            _resetNameAndNumberCmd = new CommandBase(ExecResetNameAndNumber, _ => true);
            _openParamsWindowCmd = new CommandBase(ExecEditParamsCmd, _ => true);
            _parameterCheckChangedCmd = new CommandBase<object>(HandleParamsCheckedChanged);
            // Two commands share one handler, which passes the clicked item, converted to
            // SheetInfo, to the new-sheet context window.
            _openNewSheetWindowCmd = new CommandBase<object>(ExecNewSheetFromCtxtCmd);
            _openNewSheetWindowFromCtxtCmd = new CommandBase<object>(ExecNewSheetFromCtxtCmd, CanOpenNewSheetFromContext);
            _windowClosedCmd = new CommandBase(ExecWindowClosedCmd, _ => true);

            ReloadViewModel();
        }
        public IPlaceholdersViewModel PlaceholdersViewModel => _placeholdersViewModel;

        public ICollectionView SheetsView
        {
            get => _sheetsView;
            set
            {
                SetProperty(ref _sheetsView, value);
            }
        }

        public string SourceLabel
        {
            get => _sourceLabel;
            set => SetProperty(ref _sourceLabel, value);
        }

        public bool CellEditingActive
        {
            get => _cellEditingActive;
            set => SetProperty(ref _cellEditingActive, value);
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set => SetProperty(ref _selectedTabIndex, value);
        }

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        public string PlaceholdersStatus
        {
            get => _placeholdersStatus;
            set => SetProperty(ref _placeholdersStatus, value);
        }

        public bool AllSheetsSelected
        {
            get => _allSheetsSelected;
            set => SetProperty(ref _allSheetsSelected, value);
        }

        public bool SheetNamesLocked
        {
            get => _sheetNamesLocked;
            set => SetProperty(ref _sheetNamesLocked, value);
        }

        public int SelectedBatchIndex
        {
            get => _selectedBatchIndex;
            set => SetProperty(ref _selectedBatchIndex, value);
        }
        public BatchAction SelectedBatchAction
        {
            get => _selectedBatchAction;
            set => SetProperty(ref _selectedBatchAction, value);
        }

        public ObservableCollection<SelectionParameter> SheetParameters
        {
            get => _sheetParameters;
            set => SetProperty(ref _sheetParameters, value);
        }

        public ICommand MainApplyCommand => _mainApplyCommand;

        public ICommand OpenParamsWindowCmd => _openParamsWindowCmd;

        public ICommand ParameterCheckChangedCmd => _parameterCheckChangedCmd;

        public ICommand OpenNewSheetWindowCmd => _openNewSheetWindowCmd;

        public ICommand OpenNewSheetWindowFromCtxtCmd => _openNewSheetWindowFromCtxtCmd;

        public ICommand WindowClosedCmd => _windowClosedCmd;

        public ICommand ResetNameAndNumberCmd => _resetNameAndNumberCmd;

        /// <summary>
        /// Set to true by NavigateToNext and NavigateToPrevious just before they change
        /// SelectedTabIndex. It is public, so tab-change handling can tell button navigation apart
        /// from a direct tab click.
        /// </summary>
        public bool FromNavButtons { get; set; }

        /// <summary>
        /// OnKeyDown returns at once while this is true, and sets it when Space toggles rows.
        /// OnKeyDown never clears it, so it must be reset elsewhere before keys are handled again.
        /// </summary>
        public bool TogglingSheetsClicked { get; set; }

        /// <summary>
        /// Copies the scope from the shared SheetsFilter.Current before filtering, so the search
        /// always runs with the scope currently chosen there.
        /// </summary>
        [BindableMethod("SearchTextChanged")]
        public void SearchTextChanged()
        {
            SearchScope = SheetsFilter.Current.SearchScope;
            SheetsFilter.Current.ApplyFilter(SearchText);
        }

        /// <summary>
        /// Builds the grid in order. It subscribes to column rebuild messages, then fills columns
        /// and parameter values, sorts the sheets, creates the filtered view, loads batch actions
        /// and print sets, and finally counts the status.
        /// </summary>
        private void ReloadViewModel()
        {
            EventAggregator.Instance.Subscribe<object>(this, HandleSelectedChangedMessage, Context.BuildColumns);
            FillSettings(false);

            var sheets = SheetsRepository.Sheets;
            // Sorts the repository list in place by SheetNumber through NaturalComparer before the
            // default view is taken, so the grid opens in that order.
            sheets.Sort((a, b) => new StringLogicalComparer().Compare(a.SheetNumber, b.SheetNumber));
            SheetsView = CollectionViewSource.GetDefaultView(SheetsRepository.Sheets);
            var view = SheetsView;
            // SearchTextFilter decides row visibility for this view from now on; RefreshSheets
            // reapplies it.
            view.Filter += SearchTextFilter;

            BatchActions = new ObservableCollection<BatchAction>(SheetsLower.GetBatchActions());
            // First requires at least one batch action; the first one is the resting entry.
            SelectedBatchAction = BatchActions.First();

            FillSheetSetsFromView();
            UpdateStatus();

            SheetParameters = new ObservableCollection<SelectionParameter>(ParametersManagerService.Instance.SheetParameters);
        }
        /// <summary>
        /// Works on checked sheets only. The status is recounted only when the renumber window
        /// returns true, so a cancelled window leaves the counts unchanged.
        /// </summary>
        [BindableMethod("BuildNumber")]
        public void BuildNumber()
        {
            var sheets = SheetsRepository.Sheets.Where(a => a.Selected).ToList();

            if (sheets.Count < 1)
            {
                _dialogsService.ShowInfoDialog(Labels.No_Sheets_Selected_Build);
                return;
            }
            var result = _renamingWindowsService.ShowBuildSheetNumberDialog(sheets);
            if (result == true)
            {
                UpdateStatus();
            }
        }

        /// <summary>
        /// Same pattern as BuildNumber, but opens the multi-sheet rename window and shows its own
        /// message when nothing is checked.
        /// </summary>
        [BindableMethod("BuildName")]
        public void BuildName()
        {
            var sheets = SheetsRepository.Sheets.Where(a => a.Selected).ToList();
            if (!sheets.Any())
            {
                _dialogsService.ShowInfoDialog(Labels.No_Sheets_Selected_Rename);
                return;
            }
            var result = _renamingWindowsService.ShowBuildSheetNameDialog(sheets);

            if (result == true)
            {
                UpdateStatus();
            }
        }
        /// <summary>
        /// The result of the number-rename window is not used, so the status line is not recounted
        /// here.
        /// </summary>
        [BindableMethod("Rename")]
        public void Rename()
        {
            var sheets = SheetsRepository.Sheets.Where(a => a.Selected).ToList();
            if (sheets.Count == 0)
            {
                _dialogsService.ShowInfoDialog(Labels.No_Sheets_Selected_Rename);
                return;
            }
            _renamingWindowsService.ShowSheetRenamingDialog(sheets);
        }

        /// <summary>
        /// Counts over the whole repository rather than the filtered view, so sheets hidden by the
        /// search still appear in the totals.
        /// </summary>
        public override void UpdateStatus()
        {
            StatusText = GenerateCountStatusString(SheetsRepository.Sheets);
        }
        /// <summary>
        /// The combo box works as an action menu. Once an action runs, SelectedBatchIndex returns
        /// to 0 so the same action can be picked again. A separator entry returns without
        /// resetting, and a null selection only resets.
        /// </summary>
        [BindableMethod("SheetsBatchActionChanged")]
        public void SheetsBatchActionChanged()
        {
            var batchAction = SelectedBatchAction;
            if (batchAction == null)
            {
                SelectedBatchIndex = 0;
                return;
            }

            if (batchAction.IsSeparator()) return;

            var selectedSheets = SheetsRepository.Sheets.Where(a => a.Selected).ToList();

            if (selectedSheets.Count == 0)
            {
                _dialogsService.ShowInfoDialog(Labels.No_Sheets_Selected_Apply);
                SelectedBatchIndex = 0;
                return;
            }
            // Confirms, marks the checked sheets ToTrash and calls Execute with missingOnly set to
            // true. That flag skips Execute's nothing-pending early return, so the trash request
            // is always queued.
            if (batchAction.Clean() == Utils.CommandNames.SensitiveSheetSave())
            {
                var yesNoDialog = ContainerHolder.SecondaryContainer.GetService<IYesNoDialog>(false);
                yesNoDialog.Message = string.Format(Utils.Messages.DeleteSheetsConfirmFormat(), Utils.Messages.SelectedSheetsPlural());
                yesNoDialog.Owner = this.FindWindow();
                var result = yesNoDialog.ShowDialog();
                if (result == true)
                {
                    // States must be set before Execute, because the creation event receives these
                    // sheet objects together with their states.
                    selectedSheets.ForEach(a => a.UpdateState = UpdateStates.ToTrash);
                    Execute(selectedSheets, true);
                    // This refilter runs right after the external event is raised, before Revit
                    // processes it; TaskFinishedUpdateAreaParams refilters again when the job
                    // completes.
                    RefreshSheets();
                    UpdateStatus();
                }
            }
            else if (batchAction.Clean() == Utils.CommandNames.DuplicateMultiple())
            {
                // The bulk duplicate window is shown modeless. This method returns at once, and
                // OnDuplicatingFinished refreshes the grid when the window reports completion.
                var settings = ContainerHolder.SecondaryContainer.GetService<IDuplicateSheetBulk>(false);
                settings.TargetSheets = selectedSheets;
                settings.TaskFinished += OnDuplicatingFinished;
                settings.Show();
            }
            SelectedBatchIndex = 0;
        }
        /// <summary>
        /// Reads the choice, then resets the index to 0 before dispatching, so the combo box
        /// returns to its first entry even while the chosen handler shows a dialog. A choice that
        /// matches none of the three names does nothing.
        /// </summary>
        [BindableMethod("EditActionSelectionChanged")]
        public void EditActionSelectionChanged()
        {
            string editAction = EditSelectedAction.Clean();
            EditSelectedActionIndex = 0;

            if (editAction == Utils.CommandNames.PlaceholderMulti())
            {
                ApplyPlaceholderEditAction(this);
                return;
            }
            if (editAction == Utils.CommandNames.BrowseForDetail())
            {
                ApplyBrowseForDetail(this);
                return;
            }
            if (editAction == Utils.CommandNames.ManyViewsOnSheet())
            {
                ApplyManyViewsOnSheet(this);
            }
        }
        /// <summary>
        /// On tab index 3 the Apply button saves the panel settings without waiting for the save to
        /// finish. On any other tab, the whole repository goes to Execute, which decides itself
        /// whether anything is pending.
        /// </summary>
        private void HandleApplyCommand()
        {
            if (SelectedTabIndex == 3)
            {
                _ = PanelSettings.SaveAsync();
                return;
            }
            Execute(SheetsRepository.Sheets);
        }
        /// <summary>
        /// Walks SheetsView, so only rows that pass the current filter change. Hidden sheets keep
        /// their checked state, yet UpdateStatus still counts them, because it counts the full
        /// repository.
        /// </summary>
        public void SelectAllSheets(bool isSelected)
        {
            foreach (var s in SheetsView)
            {
                ((SheetInfo)s).Selected = isSelected;
            }
            UpdateStatus();
        }
        /// <summary>
        /// Leaving tab 0 requires at least one sheet. On failure, false is returned and
        /// _activeTabIndex stays as it was, so the caller can put the tab back. On success, the
        /// current tab is recorded as active.
        /// </summary>
        public bool CheckNavigability()
        {
            if (_activeTabIndex == 0)
            {
                if (!HasSheets())
                {
                    return false;
                }
            }
            _activeTabIndex = SelectedTabIndex;
            return true;
        }
        /// <summary>
        /// Applies the same guard as CheckNavigability, but resets the tab to 0 and explains why.
        /// Otherwise it moves one tab forward, for example from 1 to 2, and records that tab as
        /// active.
        /// </summary>
        [BindableMethod("NavigateToNext")]
        public void NavigateToNext()
        {
            if (_activeTabIndex == 0)
            {
                if (!HasSheets())
                {
                    SelectedTabIndex = 0;
                    _dialogsService.ShowInfoDialog(Labels.Export_Sheets_Needed);
                    return;
                }
            }
            FromNavButtons = true;
            SelectedTabIndex = SelectedTabIndex + 1;
            _activeTabIndex = SelectedTabIndex;
        }
        /// <summary>
        /// Has no sheet guard. Moving back, for example from 2 to 1, never needs sheets.
        /// </summary>
        [BindableMethod("NavigateToPrevious")]
        public void NavigateToPrevious()
        {
            FromNavButtons = true;
            SelectedTabIndex = SelectedTabIndex - 1;
            _activeTabIndex = SelectedTabIndex;
        }
        private bool HasSheets()
        {
            return SheetsRepository.Sheets.Count > 0;
        }

        /// <summary>
        /// Columns and parameter values are rebuilt only when the parameters dialog is confirmed.
        /// </summary>
        private void ExecEditParamsCmd()
        {
            if (_paramsWindowService.ShowWindow() == true)
            {
                FillSettings(true);
            }
        }
        /// <summary>
        /// Moves the parameter between the visible and hidden lists of the shared
        /// ParametersManagerService according to its IsVisible flag, then rebuilds the columns and
        /// values. An argument that converts to null ends the handler.
        /// </summary>
        private void HandleParamsCheckedChanged(object parameterObject)
        {
            var parameter = parameterObject as SelectionParameter;
            if (parameter == null) return;
            var pManager = ParametersManagerService.Instance;
            if (parameter.IsVisible)
            {
                pManager.VisibleSheetParameters.Add(parameter);
                pManager.HiddenSheetParameters.Remove(parameter);
            }
            else
            {
                pManager.VisibleSheetParameters.Remove(parameter);
                pManager.HiddenSheetParameters.Add(parameter);
            }
            FillSettings(false);
        }
        private void ExecNewSheetFromCtxtCmd(object contextItem)
        {
            _createWindowsService.ShowNewSheetWindow(contextItem as SheetInfo);
        }
        /// <summary>
        /// Pushes the clicked checkbox's new state onto every highlighted row. Checking one row out
        /// of five highlighted rows checks all five. Nothing happens unless the checkbox's
        /// DataContext is a SheetInfo.
        /// </summary>
        [BindableMethod("SheetChecked")]
        public void SheetChecked(object sender)
        {
            if (SelectedSheets is not null)
            {
                var chkbox = sender as CheckBox;
                var selected = chkbox?.DataContext as SheetInfo;

                if (selected is null) return;
                foreach (SheetInfo s in SelectedSheets)
                {
                    s.Selected = selected.Selected;
                }
                UpdateStatus();
            }
        }
        /// <summary>
        /// Sets every highlighted row to the opposite of check. OnKeyDown passes the first
        /// highlighted row's state, so if that row was checked, the whole group becomes unchecked.
        /// The status line is not recounted here.
        /// </summary>
        public void ToggleSheetChecked(bool check)
        {
            if (SelectedSheets is not null)
            {
                foreach (SheetInfo s in SelectedSheets)
                {
                    s.Selected = !check;
                }
            }
        }
        /// <summary>
        /// Visits every sheet whose state IsModified accepts. Only NameModified and NumberModified
        /// go back to Updated; other modified states stay. The name and number are restored from
        /// their originals when those are returned; otherwise the ?? keeps the current value.
        /// </summary>
        private void ExecResetNameAndNumber()
        {
            var sheetsToReset = SheetsRepository.Sheets.Where(a => a.UpdateState.IsModified());
            foreach (var sheet in sheetsToReset)
            {
                if (sheet.UpdateState == UpdateStates.NumberModified ||
                    sheet.UpdateState == UpdateStates.NameModified)
                {
                    sheet.UpdateState = UpdateStates.Updated;
                }
                sheet.Name = sheet.OriginalNameIfModified() ?? sheet.Name;
                sheet.SheetNumber = sheet.OriginalNumberIfModified() ?? sheet.SheetNumber;
            }
        }
        /// <summary>
        /// Validates and then queues the sheet job. Each check can stop it: an empty change set
        /// unless missingOnly, a failed number swap, IsSheetNumberFFOk, or the revision cloud
        /// validation. Only when all pass is the external event raised. Any exception is logged and
        /// shown in an error popup.
        /// </summary>
        private void Execute(IEnumerable<SheetInfo> sheets, bool missingOnly = false)
        {
            try
            {
                // Collects modified ProjectInformationParameterModel values from every sheet.
                // Distinct keeps an equal value that appears on several sheets only once.
                var allMissingFields = sheets.SelectMany(a =>
                        a.Parameters.OfType<ProjectInformationParameterModel>()
                            .Where(p => p.Status == UpdateStates.Modified)).Distinct().ToList();


                // Without missingOnly, the call returns when no sheet is pending creation or
                // modified and no such parameter was changed. Then nothing is queued and no report
                // is shown.
                if (!missingOnly)
                {
                    if (!sheets.Any(a => a.UpdateState.IsPendingCreation() || a.UpdateState.IsModified()))
                    {
                        if (allMissingFields.Count == 0)
                        {
                            return;
                        }
                    }
                }

                // Any reported swap failure shows the report window and stops before the job is
                // set up.
                var failedReports = _sheetNumberingService.GetSheetNumberSwapFailures(DocumentAccessProvider.Instance.CurrentDocument, sheets.ToList());

                if (failedReports.Count > 0)
                {
                    _reportsWindowService.ShowWindow(failedReports);
                    return;
                }

                if (!CreateSheetsEvent.IsSheetNumberFFOk(DocumentAccessProvider.Instance.CurrentDocument))
                {
                    return;
                }
                // Settings are loaded fresh on every call, so the job uses whatever was last saved
                // rather than a cached copy.
                var settings = Settings.Load(SettingsStorage.Current);
                var createSheetsEvent = (CreateSheetsEvent)ContainerHolder.SecondaryContainer.GetService<CreateSheetsJob<SheetInfo>>(false);
                createSheetsEvent.Set(sheets);
                createSheetsEvent.ProjectInformationToProcess = allMissingFields;
                createSheetsEvent.SettingsToUse = settings.SheetSettings;
                createSheetsEvent.SetParams = SheetParameterFormatHelper.BuildParams(settings);
                createSheetsEvent.MissingOnly = missingOnly;

                // Sheets whose state is None or ToTrash are left out of the cloud check. If
                // validation returns false, the handlers are not attached and the event is not
                // raised.
                if (RevisionCloudInfo.ValidateRevisionClouds(DocumentAccessProvider.Instance.CurrentDocument,
                        sheets.Where(a => a.UpdateState != UpdateStates.Updated && a.UpdateState != UpdateStates.ToTrash)))
                {
                    // The handlers are attached before Raise, so progress and completion come back
                    // to this view model once Revit runs the request.
                    createSheetsEvent.ProgressChanged += TaskProgressUpdated;
                    createSheetsEvent.ExecutionFinished += TaskFinishedUpdateAreaParams;
                    GeneralFunction.RaiseEvent(RevitApplication.EventHandler, createSheetsEvent);
                    RevitApplication.EventHandler.Raise();
                }
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>()?.Error(ex);
                ShowMessage.Show(string.Format("{0}: {1}", Utils.Messages.ErrorTitle(), ex.Message));
            }

        }

        /// <summary>
        /// Republishes each progress step as a ProgressUpdate message, so listeners do not need a
        /// reference to the job.
        /// </summary>
        private void TaskProgressUpdated(int currItem, string message)
        {
            EventAggregator.Instance.Publish(new ProgressUpdate(currItem, message));
        }

        /// <summary>
        /// Any report in a non-empty collection turns the result into a failure. For example,
        /// success true with one report shows the report window, publishes ReportsResult with
        /// success false and skips the refresh, so placeholders are kept. On real success,
        /// revisions are refreshed when tab 2 is active, then the grid is refreshed, the status
        /// recounted and created placeholders deleted.
        /// </summary>
        private void TaskFinishedUpdateAreaParams(bool success, bool missingOnly = false, ICollection<FailedSheetReport> reports = null)
        {
            if (reports != null)
            {
                if (reports.Count > 0)
                {
                    success = false;
                    _reportsWindowService.ShowWindow(reports);
                }
            }

            if (!success)
            {
                EventAggregator.Instance.Publish(new ReportsResult(reports, success, missingOnly));
                return;
            }

            if (SelectedTabIndex == 2)
            {
                EventAggregator.Instance.Publish<object>(new object(), Context.RefreshRevisions);
            }

            RefreshSheets();
            UpdateStatus();
            ClearCreatedPlaceholders();
            EventAggregator.Instance.Publish(new ReportsResult(reports, success, missingOnly));

        }
        /// <summary>
        /// Row filter with three stages: text match, set membership, then trash visibility. A later
        /// stage can still hide a row that an earlier stage accepted.
        /// </summary>
        public bool SearchTextFilter(object o)
        {
            var sheet = o as SheetInfo;
            bool result = true;
            if (!string.IsNullOrEmpty(SearchText))
            {
                // Number and name are compared ignoring case, while the parameter fallback uses
                // plain Contains, which is case-sensitive. Searching "abc" matches a sheet named
                // "ABC", but not a parameter whose value is "ABC".
                if (!sheet.SheetNumber.ContainsIgnoreCase(SearchText) && !sheet.Name.ContainsIgnoreCase(SearchText))
                {
                    result = sheet.Parameters.Any(a => (a.Parameter?.Name ?? string.Empty).Contains(SearchText) || (a.Value?.DisplayValue ?? string.Empty).Contains(SearchText));
                }
                else
                {
                    result = true;
                }
            }
            if (result)
            {
                if (SheetsFilter.Current.ViewSheetSets != null)
                {
                    // The first two entries of ViewSheetSets are skipped. When none of the
                    // remaining entries is selected, set membership does not restrict the rows.
                    var selectedSets = SheetsFilter.Current.ViewSheetSets.Skip(2).Where(a => a.IsChecked).ToList();
                    if (selectedSets.Count > 0)
                    {
                        result = selectedSets.Any(a => IsSheetInSet(a, sheet));
                    }
                }
            }
            // With ShowToTrash off, a sheet in state Modified or None is hidden when IsVisible is
            // false. Sheets in other states, such as ToAdd, stay visible regardless of IsVisible.
            if (!SheetsFilter.Current.ShowToTrash)
            {
                if (sheet.UpdateState == UpdateStates.Modified || sheet.UpdateState == UpdateStates.Updated)
                {
                    if (!sheet.IsVisible)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Reapplies the shared filter with the current search text. The overload below also
        /// recounts the status line.
        /// </summary>
        [BindableMethod("RefreshSheets")]
        public override void RefreshSheets()
        {
            SheetsFilter.Current.ApplyFilter(SearchText);
        }
        public void RefreshSheets(object o)
        {
            RefreshSheets();
            UpdateStatus();
        }
        /// <summary>
        /// Takes the rows from SheetsView, so only checked sheets that pass the current filter are
        /// exported. The file name is the document name without extension, followed by " Sheets".
        /// </summary>
        public override void Export()
        {
            var exportSheets = SheetsView.Cast<SheetInfo>().Where(a => a.Selected).ToList();
            if (!exportSheets.Any())
            {
                _dialogsService.ShowInfoDialog(Labels.Export_Sheets_Needed);
                return;
            }
            _excelExportHandler.ExportToExcel(exportSheets, $"{Path.GetFileNameWithoutExtension(_doc.Title)} Sheets");
        }
        public override void Import()
        {
            var importDialog = new OpenFileDialog();
            importDialog.Filter = "Macro Enabled Excel Files (.xlsm)|*.xlsm";
            // Starts in the saved export location, or in the document's folder when none is saved.
            // Only .xlsm files are offered.
            importDialog.InitialDirectory = Settings.Load(SettingsStorage.Current).ExportLocation ?? Path.GetDirectoryName(SettingsStorage.DocumentPath);
            if (importDialog.ShowDialog() == true)
            {
                // The chosen file is not read here. The path goes into an ImportFileRequest whose
                // Callback, ImportFromExcel, does the reading once the request is raised.
                var importRequest = new ImportFileRequest();
                importRequest.Callback = ImportFromExcel;
                importRequest.FilePath = importDialog.FileName;
                importRequest.Raise();
            }
        }
        /// <summary>
        /// The grid is refiltered only when the handler returns true. OnImportFinished runs
        /// FillSettings, which rebuilds columns and parameter values. Exceptions are only logged;
        /// no message is shown.
        /// </summary>
        public void ImportFromExcel(string fileName)
        {
            try
            {
                if (_excelExportHandler.ImportSheetsFromExcel(fileName, OnImportFinished))
                {
                    RefreshSheets();
                    UpdateStatus();
                }
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>()?.Error(ex);
            }
        }
        [BindableMethod("OnKeyDown")]
        public void OnKeyDown(object sender, KeyEventArgs args)
        {
            if (TogglingSheetsClicked) return;
            // Handles keys only when the sender is the SfDataGrid and the event's Source is the
            // grid itself, so key events whose Source is a child element are ignored.
            if (sender as SfDataGrid != null)
            {
                if (args.Source == sender)
                {
                    var key = args.Key;
                    switch (key)
                    {
                        case Key.Space:
                            TogglingSheetsClicked = true;
                            // The first highlighted row decides the direction. When
                            // SelectedSheets is null, false is passed, and
                            // ToggleSheetChecked then does nothing.
                            ToggleSheetChecked(SelectedSheets != null && SelectedSheets.First().Selected);
                            break;
                        case Key.Delete:
                            // Marked handled before deletion, so the grid does not process the
                            // Delete key itself.
                            args.Handled = true;
                            DeleteSheet();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes this instance's subscriptions so that messages stop reaching it after the window
        /// closes and drops the sheet sets, so the next start reads the open document's, then saves
        /// the panel width without waiting for the save to finish.
        /// </summary>
        public void ExecWindowClosedCmd()
        {
            SheetsSearchService.Instance.Dispose();
            EventAggregator.Instance.Unsubscribe<object>(this, Context.BuildColumns);
            EventAggregator.Instance.Unsubscribe<SheetItemCollection<PlaceholderSheet>>(this);
            EventAggregator.Instance.Unsubscribe<ParametersDialogResult>(this);
            EventAggregator.Instance.Unsubscribe<CreateSheetOptions<SheetInfo>>(this);
            EventAggregator.Instance.Unsubscribe<List<CreateFromPlaceholderOptions>>(this);
            _ = PanelSettings.SavePanelWidthAsync();
        }
        private void HandlePlaceholdersChangedMessage(SheetItemCollection<PlaceholderSheet> message)
        {
            // Recounts the placeholder status line from the items carried by the message.
            PlaceholdersStatus = GenerateCountStatusString(message.AllItems);
        }

        /// <summary>
        /// Builds five counts for Status_Format: total, Updated, modified (three states), pending
        /// (ToAdd or ToDuplicate), and checked. For example, 10 items with 2 Updated, 1 Modified, 1
        /// NameModified, 3 ToAdd and 4 checked give 10, 2, 2, 3, 4. Checked items are counted
        /// regardless of state, and ToTrash items appear only in the total.
        /// </summary>
        private static string GenerateCountStatusString<T>(IList<T> items) where T : SheetModelBase
        {
            int countAll = items.Count;
            int countUpdated = items.Count(a => a.UpdateState == UpdateStates.Updated);
            int countModified = items.Count(a => a.UpdateState == UpdateStates.Modified ||
                                                 a.UpdateState == UpdateStates.NameModified ||
                                                 a.UpdateState == UpdateStates.NumberModified);
            int countMissing = items.Count(a => a.UpdateState == UpdateStates.ToAdd ||
                                                a.UpdateState == UpdateStates.ToDuplicate);
            int countMarked = items.Count(a => a.Selected);

            return string.Format(Labels.Status_Format, countAll, countUpdated, countModified, countMissing, countMarked);
        }

        /// <summary>
        /// One highlighted row opens the single-sheet duplicate window for it. More rows open the
        /// bulk window, and no rows does nothing. Both windows are modeless, and their completion
        /// callbacks refresh the grid and the status.
        /// </summary>
        [BindableMethod("DuplicateSheet")]
        public void DuplicateSheet()
        {
            if (SelectedSheets.Count == 1)
            {
                var duplicateWindow = ContainerHolder.SecondaryContainer.GetService<IDuplicateSheet>(false);
                duplicateWindow.SelectedSheet = SelectedSheets.LastOrDefault();
                duplicateWindow.TaskFinished += OnDuplicateFinished;
                duplicateWindow.Show();
                return;
            }
            if (SelectedSheets.Count > 1)
            {
                var bulkWindow = ContainerHolder.SecondaryContainer.GetService<IDuplicateSheetBulk>(false);
                bulkWindow.TargetSheets = SelectedSheets.ToList();
                bulkWindow.TaskFinished += OnBulkDuplicateFinished;
                bulkWindow.Show();
            }
        }

        /// <summary>
        /// The confirmation uses the singular text for one row or fewer. After a yes, it follows
        /// the same path as the batch delete: mark ToTrash, then Execute with missingOnly set to
        /// true, then refilter and recount.
        /// </summary>
        [BindableMethod("DeleteSheet")]
        public void DeleteSheet()
        {
            var sheetsText = SelectedSheets.Count <= 1
                ? Utils.Messages.SelectedSheetSingular()
                : Utils.Messages.SelectedSheetsPlural();
            var result = _dialogsService.ShowConfirmDialog(string.Format(Utils.Messages.DeleteSheetsConfirmFormat(), sheetsText));
            if (result == true)
            {
                foreach (var sheet in SelectedSheets)
                {
                    sheet.UpdateState = UpdateStates.ToTrash;
                }
                Execute(SelectedSheets.ToList(), true);
                RefreshSheets();
                UpdateStatus();
            }
        }

        /// <summary>
        /// Runs on BuildColumns messages. It reloads the parameter list, then rebuilds the columns
        /// and parameter values.
        /// </summary>
        private void HandleSelectedChangedMessage(object message)
        {
            SheetParameters = new ObservableCollection<SelectionParameter>(ParametersManagerService.Instance.SheetParameters);
            FillSettings(false);
        }

        /// <summary>
        /// Ignores requests with no sheet count or no title block. The creator is given every
        /// number already used by sheets and placeholders. New sheets are appended after the sorted
        /// ones and the view is refiltered, but the status line is not recounted.
        /// </summary>
        private void HandleCreateMessage(CreateSheetOptions<SheetInfo> options)
        {
            if (options.NumberToCreate <= 0 || options.Template == null)
            {
                return;
            }
            IList<SheetInfo> createdSheets;
            var existingNumbers = new HashSet<string>();
            foreach (var number in GetAllSheetModels().Select(a => a.SheetNumber))
            {
                existingNumbers.Add(number);
            }
            _sheetCreator.ExistingSheetNumbers = existingNumbers;
            createdSheets = _sheetCreator.Create(options);
            SheetsRepository.Sheets.AddRange(createdSheets);
            RefreshSheets();
        }

        private void HandleCreateFromPlaceholderMessage(List<CreateFromPlaceholderOptions> optionsList)
        {
            if (optionsList.Count == 0)
            {
                return;
            }
            // The set of used numbers is built once for the whole batch and passed to the creator
            // before the loop runs.
            var existingNumbers = new HashSet<string>();
            foreach (var number in GetAllSheetModels().Select(a => a.SheetNumber))
            {
                existingNumbers.Add(number);
            }
            _sheetCreator.ExistingSheetNumbers = existingNumbers;
            foreach (var options in optionsList)
            {
                var createdSheets = _sheetCreator.Create(options);
                SheetsRepository.Sheets.AddRange(createdSheets);
            }
            RefreshSheets();
        }

        /// <summary>
        /// Sheets come first, then placeholders. Union drops items that compare equal.
        /// </summary>
        private IEnumerable<ISheetModel> GetAllSheetModels()
        {
            return SheetsRepository.Sheets.Cast<ISheetModel>().Union(_placeholdersRepo.GetAll());
        }

        private void ClearCreatedPlaceholders()
        {
            _placeholdersRepo.AlignCacheToDocument();
        }

        /// <summary>
        /// Order matters: columns are built first, then parameter values and their originals are
        /// filled, then the filter is reapplied so rows match the new columns.
        /// </summary>
        private void FillSettings(bool reload = false)
        {
            BuildColumns();
            FillSheetParameters();
            RefreshSheets();
        }

        /// <summary>
        /// SetOriginalValues runs after SetParameters over the same visible list, so the originals
        /// are taken from the values just loaded.
        /// </summary>
        private void FillSheetParameters()
        {
            var visibleParameters = ParametersManagerService.Instance.VisibleSheetParameters;
            _sheetsParamsService.EnsureAndPopulate(SheetsRepository.Sheets, visibleParameters);
            _sheetsParamsService.UpdateSheetParametersList(SheetsRepository.Sheets, visibleParameters);
        }

        private void BuildColumns()
        {
            var visibleParameters = ParametersManagerService.Instance.VisibleSheetParameters;
            // Columns are built only for the visible parameters, using the grid type defined for
            // this view.
            ColumnCollection = new ObservableCollection<DataGridColumn>(_gridColumnFactory.Build(ColumnCollection ?? new ObservableCollection<DataGridColumn>(), visibleParameters));
        }

        public ObservableCollection<ViewSheetSetInfo> Sets
        {
            get => _sets;
            set
            {
                _sets = value;
                OnPropertyChanged(() => Sets, nameof(Sets));
            }
        }

        /// <summary>
        /// The setter is private, but the static field behind it is shared by every instance.
        /// </summary>
        internal static bool IsAccessingPrintManager
        {
            get => _isAccessingPrintManager;
            private set => _isAccessingPrintManager = value;
        }

        public ObservableCollection<BatchAction> SaveSetOptions
        {
            get => _saveSetOptions;
            set
            {
                _saveSetOptions = value;
                OnPropertyChanged(() => SaveSetOptions, nameof(SaveSetOptions));
            }
        }

        public BatchAction SelectedSetOption
        {
            get => _selectedSetOption;
            set
            {
                _selectedSetOption = value;
                OnPropertyChanged(() => SelectedSetOption, nameof(SelectedSetOption));
            }
        }

        public ViewSheetSetInfo SelectedSetToAddTo
        {
            get => _selectedSetToAddTo;
            set
            {
                _selectedSetToAddTo = value;
                OnPropertyChanged(() => SelectedSetToAddTo, nameof(SelectedSetToAddTo));
            }
        }

        public int SelectedSetActionIndex
        {
            get => _selectedSetActionIndex;
            set
            {
                _selectedSetActionIndex = value;
                OnPropertyChanged(() => SelectedSetActionIndex, nameof(SelectedSetActionIndex));
            }
        }

        /// <summary>
        /// Loads the document's sheet sets into Sets and selects the first one, if any. The
        /// save-option fields are assigned directly, so no change notification fires for them. The
        /// first option at index 0 is the resting state that SaveSet's guard treats as no action.
        /// </summary>
        private void FillSheetSetsFromView()
        {
            IsAccessingPrintManager = true;
            IsAccessingPrintManager = false;
            Sets = new ObservableCollection<ViewSheetSetInfo>(
                new FilteredElementCollector(_doc).OfClass(typeof(ViewSheetSet)).Cast<ViewSheetSet>().Select(a => new ViewSheetSetInfo(a.Name, a)));
            SelectedSetToAddTo = Sets.FirstOrDefault();
            _saveSetOptions = new ObservableCollection<BatchAction>(SheetsLower.GetSaveSetOptions());
            _selectedSetOption = _saveSetOptions.First();
            _selectedSetActionIndex = 0;
        }

        /// <summary>
        /// Index 0 or a group header means no action. The print manager is read from the document
        /// on first use, and a failure shows a message and stops. The checked sheets are collected
        /// into a ViewSet, and one of three set events is queued. The index is reset to 0 on every
        /// path past the print manager step, right after queueing and not on completion.
        /// </summary>
        [BindableMethod("SaveSet")]
        public void SaveSet()
        {
            if (SelectedSetActionIndex <= 0 || SelectedSetOption?.IsGroupHeader() == true)
            {
                return;
            }

            if (_printManager == null)
            {
                try
                {
                    _printManager = _doc.PrintManager;
                }
                catch (Exception)
                {
                    ShowMessage.Show(Utils.Messages.PrintManagerUnavailable(), this.FindWindow(), 400d);
                    return;
                }
            }

            if (SheetsRepository.Sheets.Any(a => a.Selected))
            {
                bool containsSchedules = false;
                var viewSet = new ViewSet();
                foreach (var sheet in SheetsRepository.Sheets.Where(a => a.Selected))
                {
                    // Builds an ElementId from the stored SheetId. Elements that are missing or
                    // are not views are skipped.
                    var view = _doc.GetElement(new ElementId(sheet.SheetId)) as View;
                    if (view != null)
                    {
                        viewSet.Insert(view);
                        // Records whether any collected view is a schedule, panel schedule or
                        // column schedule. The flag goes to every finished handler below.
                        if (view.ViewType == ViewType.Schedule ||
                            view.ViewType == ViewType.ColumnSchedule ||
                            view.ViewType == ViewType.PanelSchedule)
                        {
                            containsSchedules = true;
                        }
                    }
                }

                if (SelectedSetOption?.Name == Utils.CommandNames.NewSheetSet())
                {
                    var newSetDialog = ContainerHolder.SecondaryContainer.GetService<INewViewSheetSet>(false);
                    newSetDialog.Owner = this.FindWindow();
                    newSetDialog.Sets = Sets;
                    var result = newSetDialog.ShowDialog();
                    if (result == true)
                    {
                        // The range is switched to Select before ViewSheetSetting is read, so the
                        // set works on the views chosen here.
                        _printManager.PrintRange = PrintRange.Select;
                        var setting = _printManager.ViewSheetSetting;
                        if (newSetDialog.Mode == SavingMode.Save)
                        {
                            // A new set is built on the in-session set: it becomes the current set
                            // and receives the collected views before the create event is queued.
                            setting.CurrentViewSheetSet = setting.InSession;
                            setting.CurrentViewSheetSet.Views = viewSet;
                            var createEvent = new CreateViewSheetSetEvent();
                            createEvent.Name = newSetDialog.NewName;
                            createEvent.Setting = setting;
                            // The finished handler is built with this event, the setting, the
                            // dialog and the schedule flag, so the result can be reported once
                            // Revit has run the request.
                            createEvent.TaskFinished += CreateViewSheetSetFinishedHandler(createEvent, setting, newSetDialog, containsSchedules);
                            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, createEvent);
                            RevitApplication.EventHandler.Raise();
                        }
                        else
                        {
                            // Looks up the document set chosen in the dialog. When none matches,
                            // existingSet is null and is passed on as is.
                            var existingSet = new FilteredElementCollector(_doc).OfClass(typeof(ViewSheetSet)).Cast<ViewSheetSet>()
                                .FirstOrDefault(a => IsMatchingSet(a, newSetDialog));
                            var updateEvent = new UpdateViewSheetSetEvent();
                            updateEvent.Name = newSetDialog.NewName;
                            updateEvent.Set = viewSet;
                            updateEvent.VSSet = existingSet;
                            updateEvent.Setting = setting;
                            updateEvent.TaskFinished += UpdateViewSheetSetFinishedHandler(updateEvent, setting, newSetDialog, containsSchedules);
                            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, updateEvent);
                            RevitApplication.EventHandler.Raise();
                        }
                    }
                }
                else if (SelectedSetOption?.Name == Utils.CommandNames.AddToSheetSet())
                {
                    if (Sets == null || Sets.Count == 0)
                    {
                        ShowMessage.Show(Utils.Messages.NoSheetSetsAvailable(), this.FindWindow(), 250d);
                    }
                    else
                    {
                        var addWindow = ContainerHolder.SecondaryContainer.GetService<IAddToViewSheetSetWindow>(false);
                        addWindow.Owner = this.FindWindow();
                        // The window binds to this view model, so its choices land directly in
                        // SelectedSetToAddTo, and its AddToSet button closes it with a true
                        // result.
                        addWindow.DataContext = this;
                        var result = addWindow.ShowDialog();
                        if (result == true)
                        {
                            _printManager.PrintRange = PrintRange.Select;
                            var setting = _printManager.ViewSheetSetting;
                            var addEvent = new AddToViewSheetSetEvent();
                            // Uses the set picked in the window. Sets was checked to be non-empty
                            // above, and FillSheetSetsFromView selects its first entry.
                            addEvent.Name = SelectedSetToAddTo.Name;
                            addEvent.Set = viewSet;
                            addEvent.Setting = setting;
                            addEvent.TaskFinished += AddToViewSheetSetFinishedHandler(addEvent, setting, containsSchedules);
                            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, addEvent);
                            RevitApplication.EventHandler.Raise();
                        }
                    }
                }
            }
            else
            {
                ShowMessage.Show(Utils.Messages.NoSheetsSelectedForSet(), this.FindWindow(), 250d);
            }
            SelectedSetActionIndex = 0;
        }

        /// <summary>
        /// Setting DialogResult to true makes ShowDialog in SaveSet return true, which starts the
        /// add-to-set event.
        /// </summary>
        [BindableMethod("AddToSet")]
        public void AddToSet(Window wnd)
        {
            wnd.DialogResult = true;
            wnd.Close();
        }

        /// <summary>
        /// Passes the clicked set to the shared filter's SelectSet.
        /// </summary>
        [BindableMethod("ViewSetClicked")]
        public void ViewSetClicked(ViewSheetSetInfo set)
        {
            SheetsFilter.Current.SelectSet(set);
        }

        /// <summary>
        /// Picks one outcome. Any report opens the reports window and nothing else; otherwise
        /// showInfo shows the info notification; otherwise the success message is pinned to the
        /// owner window. For example, an empty report list with showInfo true shows only the info
        /// message.
        /// </summary>
        private void ShowSetTaskResult(ObservableCollection<Report> reports, bool showInfo, string successMessage, string infoMessage)
        {
            if (reports != null)
            {
                if (reports.Count > 0)
                {
                    _reportsWindowService.ShowWindow(reports);
                    return;
                }
            }
            if (showInfo)
            {
                ShowMessage.Show(infoMessage, 350d);
                return;
            }
            ShowMessage.Show(successMessage, this.FindWindow(), 250d);
        }

        /// <summary>
        /// Points both the local list and the filter's list at the setting's current set. setName
        /// must exist in both lists, because First throws when it finds no match.
        /// </summary>
        private void UpdateSetInfo(string setName, ViewSheetSetting setting)
        {
            Sets.First(a => a.Name == setName).ViewSheetSet = setting.CurrentViewSheetSet;
            SheetsFilter.Current.ViewSheetSets.First(a => a.Name == setName).ViewSheetSet = setting.CurrentViewSheetSet;
        }

        /// <summary>
        /// Completion callback of the bulk window opened from the batch combo box; it refilters and
        /// recounts.
        /// </summary>
        private void OnDuplicatingFinished()
        {
            RefreshSheets();
            UpdateStatus();
        }

        /// <summary>
        /// Runs FillSettings, which rebuilds columns, reloads parameter values and refilters after
        /// an import.
        /// </summary>
        private void OnImportFinished()
        {
            FillSettings(false);
        }

        /// <summary>
        /// Completion callback of the single-sheet duplicate window; it refilters and recounts.
        /// </summary>
        private void OnDuplicateFinished()
        {
            RefreshSheets();
            UpdateStatus();
        }

        /// <summary>
        /// Completion callback of the bulk window opened by DuplicateSheet; it refilters and
        /// recounts.
        /// </summary>
        private void OnBulkDuplicateFinished()
        {
            RefreshSheets();
            UpdateStatus();
        }
    }
}
