/*
 * Drives a grid of planned sheets that are not yet in the model: on first load it pulls them from
 * the repository, wraps them in a sorted and filtered collection view, and builds grid columns
 * from the pinned parameters. User commands check, create, duplicate, rename, renumber, delete,
 * import or export sheets by editing the shared PlaceholderSheets list and the repository, and
 * after every change the whole list is republished through the event aggregator. Changes to the
 * model never run inline: delete and apply jobs are handed to the external event handler, and
 * their ExecutionFinished callbacks remove trashed sheets, refresh the view and publish a report
 * result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.SheetGen.ViewModels;
using AlneNex.One.UIBehaviours.Models;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace Support;

/// <summary>
/// Implements IPlaceholdersViewModel on top of ViewModelBase, whose SetProperty raises change
/// notification for the bound properties below.
/// </summary>
internal class PlaceholdersViewModel2 : ViewModelBase, IPlaceholdersViewModel
{
    //Services
    private readonly UserSelectionContext _userSelection;

    private readonly IPlaceholderRepository _repository;
    private readonly IPlaceholderSheetParameterService _sheetsParamsService;
    private readonly IPlaceholderSheetCreator _sheetCreator;
    private readonly DeleteSheetsEvent<PlaceholderSheet> _deleteSheetsEvent;
    private readonly ICreatePlaceholderWindowsService _createWindowsService;
    private readonly IRenamingWindowsService<PlaceholderSheet> _renamingWindowsService;
    private readonly IReportsWindowService _reportsWindowService;
    private readonly IDialogsService _dialogsService;
    private readonly IPlaceholderParametersWindowService _paramsWindowService;

    private readonly IDataGridColumnFactory _gridColumnFactory;
    private readonly IExcelExportImportHandler _excelExportHandler;


    //Private Fields
    private bool _isLoaded;

    /// <summary>
    /// Three-state header checkbox value: true when every sheet is checked, false when none is,
    /// null when mixed.
    /// </summary>
    private bool? _allItemsChecked = false;

    private ObservableCollection<DataGridColumn> _columnCollection;
    /// <summary>
    /// Starts as an empty list so that commands run before the first load iterate nothing instead
    /// of failing on null.
    /// </summary>
    private IList<PlaceholderSheet>? _placeholderSheets = new List<PlaceholderSheet>();

    private ICollectionView? _placeholderSheetsCollection;
    private bool _sheetNamesLocked;
    private IList<SelectionParameter> _selectedParameters;
    private IList<PlaceholderSheet>? _selectedSheet;
    private string _searchText;


    private bool _isEditingCell;
    private int _selectedActionIndex;


    /// <summary>
    /// All collaborators arrive through the constructor; the only shared statics used are
    /// EventAggregator, ParametersManagerService, SheetsRepository, ContainerHolder and
    /// the shared external event.
    /// </summary>
    public PlaceholdersViewModel2(
        UserSelectionContext userSelection,
        IPlaceholderRepository repository,
        IPlaceholderSheetParameterService sheetsParamsService,
        IPlaceholderSheetCreator sheetCreator,
        DeleteSheetsEvent<PlaceholderSheet> deleteSheetsEvent,
        ICreatePlaceholderWindowsService createWindowsService,
        IRenamingWindowsService<PlaceholderSheet> renamingWindowsService,
        IReportsWindowService reportsWindowService,
        IPlaceholderParametersWindowService paramsWindowService,
        IDialogsService dialogsService,
        IDataGridColumnFactory gridColumnFactory,
        IExcelExportImportHandler excelExportHandler
    )
    {
        _userSelection = userSelection;
        _repository = repository;
        _sheetsParamsService = sheetsParamsService;
        _sheetCreator = sheetCreator;
        _deleteSheetsEvent = deleteSheetsEvent;
        _createWindowsService = createWindowsService;
        _renamingWindowsService = renamingWindowsService;
        _reportsWindowService = reportsWindowService;
        _dialogsService = dialogsService;
        _gridColumnFactory = gridColumnFactory;
        _excelExportHandler = excelExportHandler;

        _paramsWindowService = paramsWindowService;


        #region Properties Init

        ViewLoadedCmd = new CommandBase(ExecViewLoadedCmd);
        ViewUnloadedCmd = new CommandBase(ExecViewUnloadedCmd);

        AddNewSheetCmd = new CommandBase<object>(ExecAddNewSheetCmd);
        // Same handler as AddNewSheetCmd, but with a CanExecute that always returns true.
        AddNewSheetFromCtxtCmd = new CommandBase<object>(ExecAddNewSheetCmd, _ => true);


        OpenParamsWindowCmd = new CommandBase(ExecOpenParamsWindowCmd);
        // Duplicate and delete of the selected rows share IsAnySheetSelected, so both are disabled
        // with no selection or while sheet names are locked.
        OpenDuplicateSheetWindowCmd = new CommandBase(ExecOpenDuplicateSheetWindowCmd, IsAnySheetSelected);
        DeleteSelectedCmd = new CommandBase(ExecuteDeleteSelectedSheetCmd, IsAnySheetSelected);
        ChangeCheckStateCmd = new CommandBase<bool>(ExecChangeCheckState);
        ChangeAllCheckStateCmd = new CommandBase<bool>(ExecChangeAllCheckState);
        ApplyChangesCmd = new CommandBase(ExecApplyChanges);
        ResetNameAndNumberCmd = new CommandBase(ExecResetNameAndNumber);
        ClearCacheCmd = new CommandBase(ExecClearCache);
        ParameterCheckChangedCmd = new CommandBase<object>(ExecParameterCheckChangedCmd);
        
        CreationActions = BatchAction.BuildList();

        // Commands are bound by position, so these indexes must match the order of the entries
        // that BatchAction.BuildList produces.
        CreationActions[1].Command = new CommandBase(ExecCreateFromCheckedCmd);
        CreationActions[2].Command = new CommandBase(ExecDeleteCheckedCmd);

        ExcelActions = BatchAction.BuildExportList();

        ExcelActions[1].Command = new CommandBase(ExecBatchExcelImport);
        ExcelActions[2].Command = new CommandBase(ExecBatchExcelExport);


        // With includeCreation false the list has at least four entries, since indexes 1 to 3 are
        // used for rename, number and name.
        RenameActions = BatchAction.BuildList(includeCreation: false);
        RenameActions[1].Command = new CommandBase(ExecBatchRenameCmds);
        RenameActions[2].Command = new CommandBase(ExecBatchNumberCmds);
        RenameActions[3].Command = new CommandBase(ExecBatchNameCmds);

        #endregion

        // PlaceholderSelection messages feed the duplication flow, and messages on the
        // Context.BuildColumns channel rebuild the columns; both subscriptions are removed in
        // ExecViewUnloadedCmd.
        EventAggregator.Instance.Subscribe<PlaceholderSelection>(this, DuplicateSheetWindow_SheetDuplicationRequested);
        EventAggregator.Instance.Subscribe<object>(this, BuildColumns, Context.BuildColumns);
    }

    #region Data

    public IList<PlaceholderSheet> PlaceholderSheets
    {
        get => _placeholderSheets;
        private set => _placeholderSheets = value;
    }

    public ICollectionView PlaceholderSheetsCollection
    {
        get => _placeholderSheetsCollection;
        set
        {
            SetProperty(ref _placeholderSheetsCollection, value);
        }
    }


    public IList<PlaceholderSheet> SelectedItems
    {
        get => _selectedSheet;
        set => _selectedSheet = value;
    }

    public IList<SelectionParameter> SheetParameters
    {
        get => _selectedParameters;
        set
        {
            SetProperty(ref _selectedParameters, value);
        }
    }

    public ObservableCollection<DataGridColumn> ColumnCollection
    {
        get => _columnCollection;
        set
        {
            SetProperty(ref _columnCollection, value);
        }
    }

    public bool SheetNamesLocked
    {
        get => _sheetNamesLocked;
        set
        {
            SetProperty(ref _sheetNamesLocked, value);
        }
    }


    public string SearchText
    {
        get => _searchText;
        set
        {
            // The callback refreshes the view after every change, so FilterPredicate runs again
            // with the new text.
            SetProperty(ref _searchText, value, TryRefreshCollectionView);
        }
    }

    public bool? AllItemsChecked
    {
        get => _allItemsChecked;
        set
        {
            SetProperty(ref _allItemsChecked, value);
        }
    }

    public bool IsEditing
    {
        get => _isEditingCell;
        set
        {
            SetProperty(ref _isEditingCell, value);
        }
    }

    public int SelectedActionIndex
    {
        get => _selectedActionIndex;
        // Raises no notification itself; RefreshCmdsState raises it so bound controls read the
        // index again.
        set { _selectedActionIndex = value; }
    }

    #endregion

    #region Commands

    public ICommand ViewLoadedCmd { get; }
    public ICommand ViewUnloadedCmd { get; }


    public ICommand AddNewSheetCmd { get; }
    public ICommand AddNewSheetFromCtxtCmd { get; }
    public ICommand OpenParamsWindowCmd { get; }
    public ICommand OpenDuplicateSheetWindowCmd { get; }
    public ICommand DeleteSelectedCmd { get; }
    public ICommand ChangeCheckStateCmd { get; }
    public ICommand ChangeAllCheckStateCmd { get; }
    public ICommand ApplyChangesCmd { get; }
    public ICommand ResetNameAndNumberCmd { get; }

    public ICommand ClearCacheCmd { get; }

    public ICommand ParameterCheckChangedCmd { get; }

    public IList<BatchAction> CreationActions { get; }

    public IList<BatchAction> ExcelActions { get; }

    public IList<BatchAction> RenameActions { get; }

    #endregion

    #region Command Methods

    /// <summary>
    /// The block under _isLoaded runs once per load cycle: it ensures the storage schemas exist,
    /// loads the sheets, attaches change handlers and configures the view. Later calls only refresh
    /// and republish. ExecClearCache clears the flag to force a full reload.
    /// </summary>
    private void ExecViewLoadedCmd()
    {
        EventAggregator.Instance.Unsubscribe<PlaceholderSelection>(this);
        EventAggregator.Instance.Unsubscribe<object>(this, Context.BuildColumns);
        EventAggregator.Instance.Subscribe<PlaceholderSelection>(this, DuplicateSheetWindow_SheetDuplicationRequested);
        EventAggregator.Instance.Subscribe<object>(this, BuildColumns, Context.BuildColumns);

        if (!_isLoaded)
        {
            _repository.ClearCache();
            PlaceholderSheets = _repository.GetAll();
            foreach (var sheet in PlaceholderSheets)
            {
                sheet.PropertyChanged += PlaceholderSheet_PropertyChanged;
            }

            // GetDefaultView returns a view for this list instance, so the sort and filter set
            // below are attached to the list just loaded.
            PlaceholderSheetsCollection =
                CollectionViewSource.GetDefaultView(PlaceholderSheets);

            // Rows sort by SheetNumber first, and SheetName only breaks ties between equal
            // numbers.
            PlaceholderSheetsCollection.SortDescriptions.Add(
                new("SheetNumber", ListSortDirection.Ascending));
            PlaceholderSheetsCollection.SortDescriptions.Add(
                new("SheetName", ListSortDirection.Ascending));

            PlaceholderSheetsCollection.Filter = FilterPredicate;

            // Columns and per-sheet parameter values are built only after PlaceholderSheets is
            // assigned, because both read that list.
            BuildColumns();
            RefreshSelectionParameters();
            _isLoaded = true;
        }


        TryRefreshCollectionView();
        NotifySheetsChanged();
    }

    private void ExecViewUnloadedCmd()
    {
        EventAggregator.Instance.Unsubscribe<PlaceholderSelection>(this);
        EventAggregator.Instance.Unsubscribe<object>(this, Context.BuildColumns);
    }

    /// <summary>
    /// The count comes from the command parameter and is clamped to at least 1. A null parameter
    /// converts to 0 and gives 1 sheet, "3" gives 3, "-2" gives 1, and a non-numeric string makes
    /// Convert.ToInt32 throw.
    /// </summary>
    private void ExecAddNewSheetCmd(object? parameter)
    {
        var numberOfSheets = Math.Max(Convert.ToInt32(parameter), 1);

        // The creator receives every number already in use, from both the model cache and the
        // placeholders, before it creates anything.
        var numbersCache = GetUsedNumbers();
        _sheetCreator.ExistingSheetNumbers = numbersCache;
        foreach (var sheet in _sheetCreator.Create(new CreateSheetOptions<PlaceholderSheet>(null, numberOfSheets)))
        {
            // New sheets get the same UpdateState handler as the loaded ones; without it their
            // state changes would not be republished.
            sheet.PropertyChanged += PlaceholderSheet_PropertyChanged;
            _repository.Add(sheet);
        }

        OnNewSheetsCreationFinished();
    }

    private void ExecOpenParamsWindowCmd()
    {
        var modified = _paramsWindowService.ShowWindow();
        // Only an explicit true from the window triggers a refresh; false or null leaves the
        // columns as they are.
        if (modified is true)
        {
            RefreshParameters(modified: true);
        }
    }

    private void ExecCreateFromCheckedCmd()
    {
        if (!PlaceholderSheets.Any(x => x.Selected))
        {
            _dialogsService.ShowInfoDialog(Labels.SheetGenSheetsListIsEmpty);
        }
        else
        {
            var checkedSheets = new List<PlaceholderSheet>();
            // Takes checked sheets from the full list, including rows hidden by the current search
            // filter.
            checkedSheets.AddRange(PlaceholderSheets.Where(x => x.Selected));
            CreateSheetDuplicate(checkedSheets);
        }

        RefreshCmdsState();
    }

    private void CreateSheetDuplicate(IList<PlaceholderSheet> selectedSheets)
    {
        _createWindowsService.ShowDuplicatePlaceholdersWindow(selectedSheets);
    }

    private void ExecOpenDuplicateSheetWindowCmd()
    {
        // Passes the grid selection directly; the command can only run when IsAnySheetSelected
        // allows it, so the list is non-null and non-empty.
        CreateSheetDuplicate(SelectedItems);
    }

    private void ExecDeleteCheckedCmd()
    {
        if (!PlaceholderSheets.Any(x => x.Selected))
        {
            _dialogsService.ShowInfoDialog(Labels.SheetGenSheetsListIsEmpty);
        }
        else
        {
            var checkedSheets = PlaceholderSheets.Where(x => x.Selected).ToList();
            DeleteSheets(checkedSheets);
        }

        RefreshCmdsState();
    }

    private void ExecuteDeleteSelectedSheetCmd()
    {
        DeleteSheets(SelectedItems);
    }

    /// <summary>
    /// Wording depends on count: 0 or 1 sheet asks about "Selected Sheet ?", 3 sheets ask about
    /// "All Selected Sheets ?". If the dialog is cancelled, nothing is marked or sent.
    /// </summary>
    private void DeleteSheets(IList<PlaceholderSheet> selectedSheets)
    {
        var sheetsToTrash = selectedSheets.Count <= 1
            ? "Selected Sheet ?"
            : "All Selected Sheets ?";

        var sheetDeleteDialog = _dialogsService.ShowConfirmDialog(
            "Are you sure you want to delete " + sheetsToTrash);
        if (sheetDeleteDialog is true)
        {
            foreach (var sheet in selectedSheets)
            {
                // Marking ToTrash before the job runs is what lets SheetsJob_ExecutionFinished
                // find these sheets afterwards and remove them from the repository.
                sheet.UpdateState = UpdateStates.ToTrash;
            }

            _deleteSheetsEvent.Set(selectedSheets);

            // Completion is routed through DeleteSheets_ExecutionFinished, which reuses the
            // apply-changes cleanup with parametersAdded set to true.
            _deleteSheetsEvent.ExecutionFinished -= DeleteSheets_ExecutionFinished;
            _deleteSheetsEvent.ExecutionFinished += DeleteSheets_ExecutionFinished;
            // Sets the job as the handler's pending request and raises the external event, so the
            // deletion runs later in the model's API context and not inside this call.
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, _deleteSheetsEvent);
            RevitApplication.EventHandler.Raise();
        }
    }

    private bool IsAnySheetSelected(object? obj)
    {
        var items = SelectedItems;
        if (items is null)
        {
            return false;
        }

        return items.Any()
               && !SheetNamesLocked;
    }

    private void ExecBatchExcelImport()
    {
        RefreshCmdsState();
        try
        {
            // Snapshot of the sheets held before the import. After a successful import, any sheet
            // not found in it is new and gets the UpdateState handler attached.
            var originalModifiedSheetsHash = new HashSet<PlaceholderSheet>(PlaceholderSheets);
            // ExcelImport_ParametersChanged is passed as a callback so the import can rebuild
            // columns and parameter values when it changes the parameter set. Any exception is
            // logged and swallowed, leaving the list as the import left it.
            if (_excelExportHandler.ImportPlaceholdersFromExcel(ExcelImport_ParametersChanged))
            {
                foreach (var sheet in PlaceholderSheets)
                {
                    if (!originalModifiedSheetsHash.Contains(sheet))
                    {
                        sheet.PropertyChanged += PlaceholderSheet_PropertyChanged;
                    }
                }

                OnNewSheetsCreationFinished();
            }
        }
        catch (Exception e)
        {
            GeneralFunction.GetService<ICustomLogger>()?.Error(e, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\ViewModels\\PlaceHoldersViewModel.cs",
                "ExecImportExcelCmd");
        }
    }
    

    private void ExecBatchExcelExport()
    {
        RefreshCmdsState();
        // Reads from the filtered view rather than the full list, so only checked sheets that are
        // visible under the current search are exported.
        var items = PlaceholderSheetsCollection.Cast<PlaceholderSheet>().Where(x => x.Selected).ToList();
        if (items.Count == 0)
        {
            _dialogsService.ShowInfoDialog(Labels.SheetGenSheetsListIsEmpty);
            return;
        }

        // The export name is the project identification followed by " Placeholder Sheets".
        _excelExportHandler.ExportToExcel(items, $"{_userSelection.GetProjectIdentification() + " Placeholder Sheets"}");
    }


    private void ExecBatchRenameCmds()
    {
        DoBatchCommands(_renamingWindowsService.ShowSheetRenamingDialog);
    }

    private void ExecBatchNumberCmds()
    {
        DoBatchCommands(_renamingWindowsService.ShowBuildSheetNumberDialog);
    }

    private void ExecBatchNameCmds()
    {
        DoBatchCommands(_renamingWindowsService.ShowBuildSheetNameDialog);
    }

    /// <summary>
    /// Applies to every sheet, including rows hidden by the filter, and does not recompute
    /// AllItemsChecked.
    /// </summary>
    private void ExecChangeAllCheckState(bool b)
    {
        foreach (var sheet in PlaceholderSheets)
        {
            sheet.Selected = b;
        }

        NotifySheetsChanged();
    }

    /// <summary>
    /// Changes only the selected rows, then recomputes the header tri-state. For example, checking
    /// 2 of 5 rows leaves AllItemsChecked as null.
    /// </summary>
    private void ExecChangeCheckState(bool b)
    {
        var sheets = SelectedItems;
        if (sheets is not null && sheets.Any())
        {
            foreach (var sheet in sheets)
            {
                sheet.Selected = b;
            }
        }

        RefreshCheckAllStatus();
        NotifySheetsChanged();
    }

    /// <summary>
    /// Each dialog receives only the checked sheets and reports true when it changed them. Only
    /// then is the list republished; false or null from a cancelled dialog publishes nothing.
    /// </summary>
    private void DoBatchCommands(Func<IEnumerable<PlaceholderSheet>, bool?> command)
    {
        var items = PlaceholderSheets
            .Where(x => x.Selected)
            .ToList();
        if (items.Count == 0)
        {
            _dialogsService.ShowInfoDialog(Labels.SheetGenSheetsListIsEmpty);
        }
        else
        {
            bool? result = command.Invoke(items);
            if (result is true)
            {
                NotifySheetsChanged();
            }
        }

        RefreshCmdsState();
    }

    private void ExecApplyChanges()
    {
        // Only sheets whose state is created or modified are sent; with none, the method returns
        // without raising any event.
        var sheets = PlaceholderSheets
            .Where(x => x.UpdateState.IsCreated() || x.UpdateState.IsModified())
            .ToList();
        if (sheets.Count == 0)
        {
            return;
        }

        // Resolves a job instance from the secondary container and subscribes to its progress and
        // completion before handing it to the external event handler.
        var createSheetsJob = ContainerHolder.SecondaryContainer.GetService<CreateSheetsJob<PlaceholderSheet>>(false);
        createSheetsJob.Set(sheets);
        createSheetsJob.ProgressChanged += CreateSheets_ProgressChanged;
        createSheetsJob.ExecutionFinished += SheetsJob_ExecutionFinished;
        GeneralFunction.RaiseEvent(RevitApplication.EventHandler, createSheetsJob);
        RevitApplication.EventHandler.Raise();
    }

    /// <summary>
    /// Moves the parameter between the pinned and unpinned lists according to its new checkbox
    /// state, then rebuilds columns and sheet values. Any argument that is not a SelectionParameter
    /// is ignored.
    /// </summary>
    private void ExecParameterCheckChangedCmd(object obj)
    {
        var parameter = obj as SelectionParameter;
        if (parameter == null)
        {
            return;
        }

        var parametersManagerService = ParametersManagerService.Instance;
        if (parameter.IsChecked)
        {
            parametersManagerService.PinnedParameters.SafeAdd(parameter);
            parametersManagerService.UnpinnedParameters.SafeRemove(parameter);
        }
        else
        {
            parametersManagerService.UnpinnedParameters.SafeAdd(parameter);
            parametersManagerService.PinnedParameters.SafeRemove(parameter);
        }

        RefreshParameters();
    }

    /// <summary>
    /// Only UpdateState changes republish the list; edits to check state, name or number do not
    /// pass through here.
    /// </summary>
    private void PlaceholderSheet_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is "UpdateState")
        {
            NotifySheetsChanged();
        }
    }

    #endregion


    #region CreateViewModel_Continue

    /// <summary>
    /// Requests with zero or negative NumberOfCopies are ignored. The set of used numbers is
    /// computed once and given to the creator before the loop, and each source sheet becomes one
    /// option carrying the copy count. For example, 2 sheets with 3 copies give two options, each
    /// asking for 3.
    /// </summary>
    private void DuplicateSheetWindow_SheetDuplicationRequested(PlaceholderSelection selection)
    {
        if (selection.NumberToCreate <= 0)
        {
            return;
        }

        var usedNumbers = GetUsedNumbers();
        _sheetCreator.ExistingSheetNumbers = usedNumbers;
        var options = selection.SelectedSheets.Select(x => new CreateSheetOptions<PlaceholderSheet>(x, selection.NumberToCreate));
        foreach (var option in options)
        {
            foreach (var sheet1 in _sheetCreator.Duplicate(option))
            {
                sheet1.PropertyChanged += PlaceholderSheet_PropertyChanged;
                _repository.Add(sheet1);
            }
        }

        OnNewSheetsCreationFinished();
    }

    private void SheetsJob_ExecutionFinished(bool dataCollected, bool parametersAdded,
        ICollection<FailedSheetReport> failedSheets)
    {
        // A run counts as collected only if the job reports success and no sheet failed. For
        // example, true with one failed report becomes false, and the report window opens.
        dataCollected = dataCollected && !failedSheets.Any();
        if (!dataCollected)
        {
            _reportsWindowService.ShowWindow(failedSheets);
        }

        // The query is copied with ToList before looping because _repository.Remove runs inside
        // the loop. The handler is detached first so removed sheets stop republishing.
        foreach (var placeholderSheet in PlaceholderSheets
                     .Where(s => s.UpdateState == UpdateStates.ToTrash).ToList())
        {
            placeholderSheet.PropertyChanged -= PlaceholderSheet_PropertyChanged;
            _repository.Remove(placeholderSheet);
        }

        OnNewSheetsCreationFinished();

        // Published after the local cleanup, so subscribers see the list that is already updated.
        EventAggregator.Instance.Publish(new ReportsResult(failedSheets, dataCollected, parametersAdded));
    }

    private void OnNewSheetsCreationFinished()
    {
        TryRefreshCollectionView();
        RefreshCheckAllStatus();
        NotifySheetsChanged();
    }

    private void CreateSheets_ProgressChanged(int progress, string message)
    {
        EventAggregator.Instance.Publish(new ProgressUpdate(progress, message));
    }

    /// <summary>
    /// The optional object parameter matches the aggregator's message signature; ExecViewLoadedCmd
    /// also calls it directly with no argument.
    /// </summary>
    private void BuildColumns(object? o = null)
    {
        SheetParameters = ParametersManagerService.Instance.GetParametersForInstanceType<PlaceholderSheet>(SetActionType.All);
        RefreshParameters();
    }

    private void RebuildColumns()
    {
        var pinned = ParametersManagerService.Instance.PinnedParameters;

        var columns = _gridColumnFactory.Build(ColumnCollection, pinned);

        ColumnCollection = new ObservableCollection<DataGridColumn>(columns);
    }

    /// <summary>
    /// Order matters: columns are rebuilt first, then pinned parameter values are filled on every
    /// sheet, then the view is refreshed so the filter and sort see the new values. The modified
    /// argument is not read.
    /// </summary>
    private void RefreshParameters(bool modified = false)
    {
        RebuildColumns();
        RefreshSelectionParameters();
        TryRefreshCollectionView();
    }

    private void NotifySheetsChanged()
    {
        EventAggregator.Instance.Publish(new SheetItemCollection<PlaceholderSheet>(PlaceholderSheets));
    }

    /// <summary>
    /// With an empty list, All returns true for the first test, so AllItemsChecked becomes true.
    /// </summary>
    private void RefreshCheckAllStatus()
    {
        var list = PlaceholderSheets;

        if (list.All(x => x.Selected))
        {
            AllItemsChecked = true;
        }
        else if (list.All(x => !x.Selected))
        {
            AllItemsChecked = false;
        }
        else
        {
            AllItemsChecked = null;
        }
    }


    private void RefreshSelectionParameters() 
    {
        var pinned = ParametersManagerService.Instance.PinnedParameters;

        _sheetsParamsService.EnsureAndPopulate(PlaceholderSheets, pinned);
        _sheetsParamsService.UpdateSheetParametersList(PlaceholderSheets, pinned);
    }

    /// <summary>
    /// Merges the model's cached sheets with the placeholders and collects the
    /// SheetNameFormatter.Format string of each; the HashSet drops duplicate strings.
    /// </summary>
    private HashSet<string> GetUsedNumbers()
    {
        var usedNumbers = new HashSet<string>();
        var allSheets = SheetsRepository.Sheets.Cast<ISheetModel>().Union(PlaceholderSheets);
        foreach (var number in allSheets.Select(x => x.SheetNumber))
        {
            usedNumbers.Add(number);
        }

        return usedNumbers;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Non-sheet items are hidden, and an empty search shows every sheet. Otherwise a sheet passes
    /// if its name, its number or the string form of any parameter value contains the search text,
    /// checked in that order.
    /// </summary>
    private bool FilterPredicate(object? o)
    {
        if (o is not PlaceholderSheet sheet)
        {
            return false;
        }

        if (string.IsNullOrEmpty(_searchText))
        {
            return true;
        }

        if (sheet.Name?.Contains(_searchText) == true)
        {
            return true;
        }

        if (sheet.SheetNumber?.Contains(_searchText) == true)
        {
            return true;
        }

        return sheet.Parameters.Any(
            sheetSheetParameter => sheetSheetParameter.Value?.ToString()?.Contains(SearchText) == true);
    }

    private void RefreshCmdsState()
    {
        OnPropertyChanged(nameof(SelectedActionIndex));
    }

    /// <summary>
    /// Before the first load the view is null and nothing happens. Refresh can throw, for example
    /// while the view is in an edit transaction, so the exception is logged instead of thrown to
    /// the caller.
    /// </summary>
    private void TryRefreshCollectionView()
    {
        try
        {
            PlaceholderSheetsCollection?.Refresh();
        }
        catch (Exception e)
        {
            GeneralFunction.GetService<ICustomLogger>()?.Error(e, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\ViewModels\\PlaceHoldersViewModel.cs", nameof(TryRefreshCollectionView));
        }
    }

    private void DeleteSheets_ExecutionFinished(bool arg1, ICollection<FailedSheetReport> arg2)
    {
        SheetsJob_ExecutionFinished(arg1, parametersAdded: true, arg2);
    }

    private void ExcelImport_ParametersChanged()
    {
        RefreshParameters();
    }

    #region Resets

    /// <summary>
    /// Only modified sheets are touched. Name and number return to their originals where those are
    /// not null. The state goes back to Updated only for NumberModified or NameModified; any other
    /// modified state keeps its value.
    /// </summary>
    private void ExecResetNameAndNumber()
    {
        foreach (var sheet in PlaceholderSheets.Where(x => x.UpdateState.IsModified()))
        {
            if (sheet.UpdateState == UpdateStates.NumberModified || sheet.UpdateState == UpdateStates.NameModified)
            {
                sheet.UpdateState = UpdateStates.Updated;
            }

            sheet.Name = sheet.OriginalName ?? sheet.Name;
            sheet.SheetNumber = sheet.OriginalNumber ?? sheet.SheetNumber;
        }
    }

    #endregion

    private void ExecClearCache()
    {
        // With an empty list All returns true, so the "Nothing to update" message is shown there
        // as well.
        if (PlaceholderSheets.All(p => p.UpdateState == UpdateStates.Updated))
        {
            _dialogsService.ShowInfoDialog("Nothing to update");
            return;
        }

        var result = _dialogsService.ShowConfirmClearingCacheDialog();
        if (result is true)
        {
            // Clearing the flag makes ExecViewLoadedCmd reload the sheets from the repository and
            // rebuild the view, sorting, filter and columns.
            _isLoaded = false;
            ExecViewLoadedCmd();
        }
    }

    #endregion
}
