/*
 * View model behind the view manager window: it lists the document's views in a grid, edits names
 * and parameter values locally, and sends pending changes to Revit through one external event. The
 * constructor reads the documents, subscribes to refresh and profile messages, and runs Init, then
 * SetViewSets. Init builds Views, its filtered ViewsView, the templates and the parameter columns;
 * while ViewSets is still null, SearchTextFilter skips its set filter. Rows carry an UpdateStates
 * value. Rename, duplicate and trash change only rows or their states until Execute hands them to
 * ManageViewsEvent, whose callbacks return on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.QuickViews.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Models;
using BrowserSupport;
using Support;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class ViewManagerViewModel : AlneNex.One.Commons.ViewModels.ViewModelBase
    {
        #region Fields
        private string _suffix;
        private string _prefix;
        private string _replace;
        private IList<SelectionParameter> _selectedUsedParams;
        private IList<SelectionParameter> _selectedAvailableParams;
        private ObservableCollection<SelectionParameter> _tmpUsedParams;
        private ObservableCollection<SelectionParameter> _tmpAvailableParams;
        private bool _includeProjectInfoChecked;
        private ICollectionView _tmpAvailableView;
        private ObservableCollection<DataGridColumn> _columnCollection;
        private ObservableCollection<BatchAction> _exportImportActions;
        private ObservableCollection<BatchAction> _batchActions;
        private BatchAction _selectedExportImportAction;
        private BatchAction _selectedBatchAction;
        private int _selectedExportImportActionIndex;
        private int _selectedBatchIndex;
        private IList<BatchAction> _editActions;
        private BatchAction _editSelectedAction;
        private int _editSelectedActionIndex;
        private ObservableCollection<ViewManagerView> _views;
        private ObservableCollection<ViewManagerView> _viewTemplates;
        private IList<ViewManagerView> _selectedViews;
        private ICollectionView _viewsView;
        private ObservableCollection<SelectionNamedItem> _viewTypes;
        private SelectionNamedItem _selectedViewType;
        private string _statusText;
        private string _searchText;
        private bool _applyButtonEnabled;
        /// <summary>
        /// Both documents come from DocumentAccessProvider once, in the constructor; uiDoc opens
        /// views and dbDoc serves every query.
        /// </summary>
        private readonly UIDocument uiDoc;
        private readonly Document dbDoc;
        /// <summary>
        /// True while a grid cell is being edited; OnKeyDown then ignores Space and Delete.
        /// </summary>
        private bool _cellEditingActive = false;
        /// <summary>
        /// Name builder state; BuildName hands it all views and the checked ones before opening its
        /// window.
        /// </summary>
        private IViewManagerViewModel _renamingEditor;
        private bool _togglingViewsClicked = false;
        private ObservableCollection<SelectionParameter> _viewParameters;

        private ObservableCollection<ViewSheetSetInfo> _sets;
        private ObservableCollection<ViewSheetSetInfo> _viewSets;
        /// <summary>
        /// Read on the first SaveSet and kept for later calls.
        /// </summary>
        private PrintManager printManager = null;
        private ObservableCollection<BatchAction> _saveSetOptions;
        private BatchAction _selectedSetOption;
        private int _selectedSetActionIndex;
        private int _selectedSetIndex;
        private ViewSheetSetInfo _selectedSetToAddTo;
        private BatchAction _editTemplateSelectedAction;
        /// <summary>
        /// Static, so its value is shared by every instance of this view model.
        /// </summary>
        private static bool _isAccessingPrintManager = false;
        private ICollectionView _viewTemplatesView;
        private BatchAction _selectedBatchActionsTemplate;
        private int _selectedBatchTemplateIndex;
        private IList<ViewManagerView> _selectedViewTemplate;
        private bool _hideUnChecked;
        private bool _hasAssociateView;
        private int _viewsCount;
        private int _selectedCount = 0;
        private string _status;
        private ObservableCollection<BatchAction> _batchActionsTemplate;
        private string _total;
        private ViewFilters _viewDiscipline;
        private ViewFilters _viewFilterType;
        /// <summary>
        /// Starts empty, so a replacement with no replacement text given deletes the searched text.
        /// </summary>
        private string _replaceWith = string.Empty;
        private bool _isEditViewTemplateEnable = true;
        #endregion
        #region Cstor
        public ViewManagerViewModel(Window wnd)
        {
            GeneralFunction.GetService<ICustomLogger>()?.Enter();
            this.uiDoc = DocumentAccessProvider.Instance.CurrentUIDocument;
            this.dbDoc = DocumentAccessProvider.Instance.CurrentDocument;
            this.View = wnd;

            // RefreshCounts is registered with the selection notifier so that selection changes
            // update the status lines.
            ViewSelectionNotifier.Register(RefreshCounts);

            // RefreshViews(object) matches the subscriber signature and re-applies the filter and
            // recounts; the profile message reloads the parameters and columns.
            EventAggregator.Instance.Subscribe<object>(this, RefreshViews, Context.RefreshViews);
            EventAggregator.Instance.Subscribe<object>(this, PProfileLoadedVM, Context.ProfileLoadedVM);

            Init();
            SetViewSets();
            _renamingEditor = new ViewRenamingEditor(new ViewRenamingService());
            GeneralFunction.GetService<ICustomLogger>()?.Exit();
        }
        #endregion

        #region Apply Command & Methods
        public CommandBase<Window> ApplyCmd => new Commons.Models.CommandBase<Window>(GApply);

        private void GApply(Window wnd)
        {
        }
        #endregion

        #region Clear Selections Command and Methods
        public CommandBase ClearCmd => new Commons.Models.CommandBase(GClear);
        /// <summary>
        /// Empties all four rename inputs; Rename calls this before opening its dialog, so every
        /// run starts blank.
        /// </summary>
        private void GClear()
        {
            Suffix = string.Empty;
            Prefix = string.Empty;
            Replace = string.Empty;
            ReplaceWith = string.Empty;
        }
        #endregion


        #region Rename Tab View Properties


        public string Suffix
        {
            get
            {
                return _suffix;
            }
            set
            {
                _suffix = value;
                OnPropertyChanged(nameof(Suffix));
            }
        }

        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
                OnPropertyChanged(nameof(Prefix));
            }
        }

        public string Replace
        {
            get
            {
                return _replace;
            }
            set
            {
                _replace = value;
                OnPropertyChanged(nameof(Replace));
            }
        }

        public string ReplaceWith
        {
            get
            {
                return _replaceWith;
            }
            set
            {
                _replaceWith = value;
                OnPropertyChanged(nameof(ReplaceWith));
            }
        }
        #endregion

        #region Renome Tab Views Methods
        /// <summary>
        /// Main Rename Button Command.
        /// </summary>
        /// <param name="views"></param>
        [BindableMethod("Rename")]
        public void Rename(ObservableCollection<ViewManagerView> views)
        {
            // Acts on the checked rows of the passed collection, not on the grid selection.
            if (!views.Any(n => n.IsChecked is true))
            {
                ShowMessage.Show(Resources.Warning_NoViewIsSelected, View, 250d);
                return;
            }

            IRenameWindow dialog = ContainerHolder.SecondaryContainer.GetService<IRenameWindow>(false);
            dialog.Owner = View;
            dialog.FeatureSource = FeatureSource.ViewList;
            dialog.DataContext = this;
            GClear();

            var result = dialog.ShowDialog();
            if (result is true)
            {
                foreach (ViewManagerView item in views.Where(x => x.IsChecked == true))
                {
                    string updDupValue = item.ViewName;

                    // Example: name Level 1 with Replace Level, ReplaceWith L, Prefix A- and
                    // Suffix -X gives A-L 1-X. string.Replace changes every occurrence and is
                    // case-sensitive. A null or empty Replace skips this step, and a null Prefix
                    // or Suffix adds nothing.
                    if (Replace?.Length > 0)
                    {
                        updDupValue = updDupValue.Replace(Replace, ReplaceWith);
                    }

                    updDupValue = Prefix + updDupValue + Suffix;

                    item.UpdateName(updDupValue);
                }
            }
        }
        #endregion

        #region Ui Properties
        /// <summary>
        /// Working copies for the parameter window. OpenParametersWindow fills them from
        /// ParametersManagerService and writes them back only when the window is confirmed.
        /// </summary>
        public ObservableCollection<SelectionParameter> TempUsedParams
        {
            get
            {
                return _tmpUsedParams;
            }
            set
            {
                _tmpUsedParams = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<SelectionParameter> TempAvailableParams
        {
            get
            {
                return _tmpAvailableParams;
            }
            set
            {
                _tmpAvailableParams = value;
                OnPropertyChanged();
            }
        }
        public IList<SelectionParameter> SelectedUsedParams
        {
            get
            {
                return _selectedUsedParams;
            }
            set
            {
                _selectedUsedParams = value;
                OnPropertyChanged();
            }
        }
        public IList<SelectionParameter> SelectedAvailableParams
        {
            get
            {
                return _selectedAvailableParams;
            }
            set
            {
                _selectedAvailableParams = value;
                OnPropertyChanged();
            }
        }
        public bool IncludeProjInfoChecked
        {
            get
            {
                return _includeProjectInfoChecked;
            }
            set
            {
                _includeProjectInfoChecked = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Sorted, filtered view of TempAvailableParams; SelectionParameterFilter decides which of
        /// its rows are shown.
        /// </summary>
        public ICollectionView TempAvailableView
        {
            get
            {
                return _tmpAvailableView;
            }
            set
            {
                _tmpAvailableView = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Ui Commands
        /// <summary>
        /// Each property builds a new command object every time it is read.
        /// </summary>
        public CommandBase AvailableToUsedCommand => new Commons.Models.CommandBase(AvailableToUsedCommandExecute);
        public CommandBase AvailableDoubleClickCommand => new Commons.Models.CommandBase(AvailableDoubleClickCommandExecute);
        public CommandBase UsedDoubleClickCommand => new Commons.Models.CommandBase(UsedDoubleClickCommandExecute);
        public CommandBase UsedToAvailableCommand => new Commons.Models.CommandBase(UsedToAvailableExecute);
        public CommandBase MoveToBeginningCommand => new Commons.Models.CommandBase(MoveToBeginningExecute);
        public CommandBase MoveUpCommand => new Commons.Models.CommandBase(MoveUpExecute);
        public CommandBase MoveDownCommand => new Commons.Models.CommandBase(MoveDownExecute);
        public CommandBase MoveToEndCommand => new Commons.Models.CommandBase(MoveToEndExecute);

        #endregion

        #region Ui Command Methods

        public CommandBase<Window> ApplyCommand => new Commons.Models.CommandBase<Window>(Apply);
        public CommandBase ReloadCommand => new Commons.Models.CommandBase(ReloadList);

        private void ReloadList()
        {
            // Every used parameter goes back to the available list, so the used list ends empty.
            // The available list is then ordered by Type and Name and rebound through a new
            // default view with the filter attached.
            foreach (SelectionParameter item in TempUsedParams)
            {
                TempAvailableParams.Add(item);
            }

            TempUsedParams.Clear();

            List<SelectionParameter> sortedAvailableParams =
            TempAvailableParams
                .OrderBy(x => x.Type)
                .ThenBy(x => x.Name).ToList();

            List<SelectionParameter> summedAvailableParams =
            sortedAvailableParams
                .OrderBy(x => x.Type)
                .ThenBy(x => x.Name).ToList();

            TempAvailableParams = new ObservableCollection<SelectionParameter>(summedAvailableParams);

            TempAvailableView = CollectionViewSource.GetDefaultView(TempAvailableParams);

            TempAvailableView.Filter += SelectionParameterFilter;
            TempAvailableView.Refresh();
        }

        /// <summary>
        /// Filter method.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool SelectionParameterFilter(object o)
        {
            SelectionParameter sp = o as SelectionParameter;
            if (sp == null)
            {
                return false;
            }

            // Schedule parameters never appear; project information parameters appear only while
            // IncludeProjInfoChecked is true.
            bool result = sp.Type != SelectionParameterType.Schedule;

            if (result)
            {
                if (!this.IncludeProjInfoChecked)
                {
                    if (sp.Type == SelectionParameterType.ProjectInformation)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Include Project Info Checkbox Command execute method.
        /// </summary>
        [BindableMethod("IncludeProjectInfo")]
        public void IncludeProjectInfo()
        {
            // Refresh re-runs SelectionParameterFilter with the new checkbox state.
            TempAvailableView.Refresh();
        }

        /// <summary>
        /// Method for Moving Items from Used list to Available list.
        /// </summary>
        private void UsedToAvailableExecute()
        {
            // Moves each selected used parameter, as the same object, back to the available list;
            // a null selection does nothing. The double-click handlers below make the same moves.
            if (SelectedUsedParams is not null)
            {
                foreach (SelectionParameter item in SelectedUsedParams)
                {
                    TempAvailableParams.Add(item);
                    TempUsedParams.Remove(item);
                }
            }
        }
        private void AvailableToUsedCommandExecute()
        {
            if (SelectedAvailableParams is not null)
            {
                foreach (SelectionParameter item in SelectedAvailableParams)
                {
                    TempUsedParams.Add(item);
                    TempAvailableParams.Remove(item);
                }
            }
        }
        private void UsedDoubleClickCommandExecute()
        {
            if (SelectedUsedParams is not null)
            {
                foreach (SelectionParameter item in SelectedUsedParams)
                {
                    TempAvailableParams.Add(item);
                    TempUsedParams.Remove(item);
                }
            }
        }
        private void AvailableDoubleClickCommandExecute()
        {
            if (SelectedAvailableParams is not null)
            {
                foreach (SelectionParameter item in SelectedAvailableParams)
                {
                    TempUsedParams.Add(item);
                    TempAvailableParams.Remove(item);
                }
            }
        }
        /// <summary>
        /// Method for Moving Parameter to the Beginning.
        /// </summary>
        private void MoveToBeginningExecute()
        {
            if (SelectedUsedParams is not null)
            {
                // Selected items are ordered by their current index, so they keep their relative
                // order. Example: in a,b,c,d with c and a selected, a goes to 0 and c to 1, giving
                // a,c,b,d.
                var selectedItems = SelectedUsedParams.OrderBy(x => TempUsedParams.IndexOf(x)).ToList();
                int newIndex = 0;
                foreach (SelectionParameter item in selectedItems)
                {
                    TempUsedParams.Move(TempUsedParams.IndexOf(item), newIndex);

                    newIndex = newIndex + 1;
                }
            }
        }
        /// <summary>
        /// Method for Moving Parameter up one level.
        /// </summary>
        private void MoveUpExecute()
        {
            if (SelectedUsedParams is not null)
            {
                // Ascending order means each move leaves the items not yet moved at their indexes.
                // When the first selected item is already at the top, the loop stops, so none of
                // the selected items move.
                foreach (SelectionParameter item in SelectedUsedParams.OrderBy(x => TempUsedParams.IndexOf(x)).ToList())
                {
                    int indx = TempUsedParams.IndexOf(item);
                    int newIndex = indx - 1;
                    if (newIndex < 0)
                    {
                        break;

                    }
                    TempUsedParams.Move(indx, newIndex);

                }
            }

        }
        /// <summary>
        /// Method for moving selected parameters down one level.
        /// </summary>
        private void MoveDownExecute()
        {
            if (SelectedUsedParams is not null)
            {
                // Descending order mirrors MoveUpExecute; the loop stops when the lowest selected
                // item is already last.
                foreach (SelectionParameter item in SelectedUsedParams.OrderByDescending(x => TempUsedParams.IndexOf(x)).ToList())
                {
                    int indx = TempUsedParams.IndexOf(item);
                    int newIndex = indx + 1;
                    if (newIndex >= TempUsedParams.Count())
                    {
                        break;

                    }
                    TempUsedParams.Move(indx, newIndex);

                }
            }

        }
        /// <summary>
        /// Method for Moving Parameter to last index after sorting by indexes.
        /// </summary>
        private void MoveToEndExecute()
        {
            if (SelectedUsedParams is not null)
            {
                // Highest index first, each item goes to the next free slot from the end. Example:
                // in a,b,c,d with a and c selected, c goes to 3 and then a to 2, giving b,d,a,c.
                var selectedItems = SelectedUsedParams.OrderByDescending(x => TempUsedParams.IndexOf(x)).ToList();
                int size = TempUsedParams.Count - 1;
                foreach (SelectionParameter item in selectedItems)
                {
                    TempUsedParams.Move(TempUsedParams.IndexOf(item), size);

                    size = size - 1;
                }
            }
        }

        /// <summary>
        /// Confirms the parameter window.
        /// </summary>
        /// <param name="wnd"></param>
        public void Apply(Window wnd)
        {
            // Setting DialogResult closes the parameter window and makes its ShowDialog return
            // true, which OpenParametersWindow checks.
            wnd.DialogResult = true;
        }
        #endregion

        #region Rename Tab Properties
        /// <summary>
        /// Default collection view of Views; its Filter is SearchTextFilter, and RefreshViews
        /// re-runs it.
        /// </summary>
        public ICollectionView ViewsView
        {
            get { return _viewsView; }
            set { _viewsView = value; OnPropertyChanged(); }
        }
        public bool CellEditingActive
        {
            get { return _cellEditingActive; }
            set { _cellEditingActive = value; OnPropertyChanged(); }
        }
        public ObservableCollection<ViewManagerView> Views
        {
            get { return _views; }
            set { _views = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Grid selection, which is separate from the IsChecked flags that the batch actions use.
        /// </summary>
        public IList<ViewManagerView> SelectedViews
        {
            get { return _selectedViews; }
            set { _selectedViews = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Parameter columns built by PopulateParameters and replaced as a whole on each call.
        /// </summary>
        public ObservableCollection<DataGridColumn> ColumnCollection
        {
            get { return _columnCollection; }
            set { _columnCollection = value; this.OnPropertyChanged(); }
        }
        /// <summary>
        /// Read by the filters of both the views grid and the templates grid.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; OnPropertyChanged(); }
        }
        public ObservableCollection<BatchAction> ExportImportActions
        {
            get { return _exportImportActions; }
            set { _exportImportActions = value; OnPropertyChanged(); }
        }
        public BatchAction SelectedExportImportAction
        {
            get { return _selectedExportImportAction; }
            set { _selectedExportImportAction = value; OnPropertyChanged(); }
        }
        public int SelectedExportImportActionIndex
        {
            get { return _selectedExportImportActionIndex; }
            set { _selectedExportImportActionIndex = value; OnPropertyChanged(); }
        }

        public ObservableCollection<BatchAction> BatchActions
        {
            get { return _batchActions; }
            set { _batchActions = value; OnPropertyChanged(); }
        }
        public BatchAction SelectedBatchAction
        {
            get { return _selectedBatchAction; }
            set { _selectedBatchAction = value; OnPropertyChanged(); }
        }
        public int SelectedBatchIndex
        {
            get { return _selectedBatchIndex; }
            set { _selectedBatchIndex = value; OnPropertyChanged(); }
        }
        public bool ApplyButtonEnabled
        {
            get
            {
                return _applyButtonEnabled;
            }
            set
            {
                _applyButtonEnabled = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<SelectionNamedItem> ViewTypes
        {
            get { return _viewTypes; }
            set { _viewTypes = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Id 0 is the All types entry that Init puts first; SearchTextFilter filters by type only
        /// for other Ids.
        /// </summary>
        public SelectionNamedItem SelectedViewType
        {
            get { return _selectedViewType; }
            set { _selectedViewType = value; OnPropertyChanged(); }
        }
        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                _statusText = value;
                OnPropertyChanged();
            }
        }

        public bool TogglingViewsClicked { get => _togglingViewsClicked; set => _togglingViewsClicked = value; }
        public ObservableCollection<SelectionParameter> ViewParameters { get => _viewParameters; set { _viewParameters = value; OnPropertyChanged(); } }

        #endregion

        #region Properties Initializors
        /// <summary>
        /// Populates main views and clear out selection/filters.
        /// </summary>
        private void Init()
        {
            GeneralFunction.GetService<ICustomLogger>()?.Enter();
            var viewsList = ViewCacheFilters.GetViews(dbDoc);

            var list = viewsList.Select(v => new ViewManagerView(v) { CurrentState = UpdateStates.Updated }).ToList();
            list = list.OrderBy(n => n.ViewName, new StringLogicalComparer()).ToList();
            // View type entries: one per type with its integer value as Id, sorted by Id, with the
            // All types entry at Id 0 in front.
            var vtypes = list.Select(x => new SelectionNamedItem((int)x.ViewType, x.ViewTypeName)).Distinct(new SelectionItemComparer()).ToList();
            vtypes.Sort((a, b) => a.EnumValue.CompareTo(b.EnumValue));
            vtypes.Insert(0, new SelectionNamedItem(0, Resources.StringsCommon.AllTypes));

            Views = new ObservableCollection<ViewManagerView>(list);
            ViewsView = CollectionViewSource.GetDefaultView(Views);
            // The filter is set before SetViewTemplates, whose RefreshCounts reads ViewsView;
            // SetViewTemplates also needs Views for AssociateViewTemplate.
            ViewsView.Filter = SearchTextFilter;
            SetViewTemplates();

            ViewTypes = new ObservableCollection<SelectionNamedItem>(vtypes);
            this.SelectedViewType = ViewTypes.First();

            // initializing batch actions and Exim methods.
            _exportImportActions = new ObservableCollection<BatchAction>(Functions.GetEximActions());
            // These fields are set directly, and each dropdown starts at its first entry.
            _selectedExportImportAction = ExportImportActions.First();
            _batchActions = new ObservableCollection<BatchAction>(Functions.GetBatchActions());
            _selectedBatchAction = BatchActions.First();

            this.EditActions = Functions.GetEditActions(true);
            this.EditSelectedAction = EditActions.First();
            this.EditTemplateSelectedAction = EditActions.First();

            // Builds the parameter models and the grid columns from the service's selected
            // parameters.
            PopulateParameters();
            RefreshCounts();

            // Every known parameter, which OnMenuItemSelected and OpenParametersWindow work from.
            this.ViewParameters = new ObservableCollection<SelectionParameter>(ParametersManagerService.Instance.AllViewParameters);
            GeneralFunction.GetService<ICustomLogger>()?.Exit();
        }

        private void PProfileLoadedVM(object payload)
        {
            // Reloads the parameter lists from the document. Any reports gathered meanwhile are
            // shown and then cleared when their window closes.
            ParametersManagerService.Instance.LoadParameters(dbDoc);
            if (ReportingService.Instance.Reports.Any())
            {
                ReportsWindow window = new ReportsWindow(ReportingService.Instance, false);
                window.Owner = View;
                window.Closed += (sender, e) => ReportingService.Instance.Reports.Clear();
                window.ShowDialog();
            }
            // The parameter list, the row models and the columns are rebuilt from the reloaded
            // service, and the counters are recomputed.
            this.ViewParameters = new ObservableCollection<SelectionParameter>(ParametersManagerService.Instance.AllViewParameters);
            PopulateParameters();
            RefreshCounts();
        }
        #endregion

        #region Methods
        #region Rename Methods


        /// <summary>
        /// Sets the check state of the selected views to the state of the clicked check box.
        /// </summary>
        [BindableMethod("ViewChecked")]
        public void ViewChecked(object sender)
        {
            CheckBox CB = sender as CheckBox;
            foreach (var item in SelectedViews)
            {
                if (item != null)
                {
                    // Every selected row takes the clicked box's state; an indeterminate box
                    // counts as unchecked.
                    item.IsChecked = CB.IsChecked.GetValueOrDefault();
                }
            }
            RefreshCounts();
        }
        /// <summary>
        /// Toggling the selected views from the keyboard.
        /// </summary>
        public void ToggleViewChecked(bool check)
        {
            if (SelectedViews is null)
            {
                return;
            }

            foreach (var item in SelectedViews)
            {
                // Callers pass the check state of the first selected row, so every selected row
                // gets the opposite. Example: if the first row is checked and the others are
                // mixed, all of them become unchecked.
                item.IsChecked = !check;
            }
        }
        /// <summary>
        /// Select/Deselect the visible views.
        /// </summary>
        /// <param name="ischecked"></param>
        public void SelectAllViews(bool ischecked)
        {
            // IsVisible is set by SearchTextFilter, so only rows that pass the current filter
            // change.
            foreach (var item in Views.Where(x => x != null && x.IsVisible))
            {
                item.IsChecked = ischecked;
            }
            RefreshCounts();
        }


        #region Highlighting Views

        [BindableMethod("HighlightedViewsChanged")]
        public void HighlightedViewsChanged()
        {
            if (SelectedViews is not null)
            {
                // The highlighter gets a copy of the current selection.
                ViewHighlighter.Highlight(SelectedViews.ToList());
            }
        }


        #endregion

        [BindableMethod("RefreshViews")]
        public void RefreshViews()
        {
            try
            {
                // A failed refresh is logged and not rethrown, so callers carry on.
                ViewsView.Refresh();
            }
            catch (Exception ex)
            {
                GeneralFunction.GetService<ICustomLogger>()?.Error(ex);
            }

        }

        /// <summary>
        /// Signature for the EventAggregator subscription; the payload is ignored.
        /// </summary>
        public void RefreshViews(object o)
        {
            RefreshViews();
            RefreshCounts();
        }
        /// <summary>
        /// Set the Search Command for Search Box.
        /// </summary>
        [BindableMethod("SearchTextChanged")]
        public void SearchTextChanged(WatermarkTextBox searchBox, DataGrid dg)
        {
            // The search text is applied whenever the search box is present.
            if (searchBox != null)
            {
                SearchText = searchBox.Text;

                RefreshViews();
            }
        }

        /// <summary>
        /// Moves the parameters picked from the menu into the used parameters.
        /// </summary>
        [BindableMethod("OnMenuItemSelected")]
        public void OnMenuItemSelected()
        {
            // Service parameters still marked IsSelected are kept and joined with the newly marked
            // ones, and Union drops repeats. Everything else in ViewParameters becomes available,
            // and the columns are rebuilt.
            List<SelectionParameter> selected = ViewParameters.Where(x => x.IsChecked).ToList();
            ParametersManagerService.Instance.SelectedParameters = ParametersManagerService.Instance.SelectedParameters
                .Where(x => x.IsChecked)
                .Union(selected)
                .ToList();
            ParametersManagerService.Instance.AvailableParameters = ViewParameters.Except(selected).ToList();
            PopulateParameters();
        }

        #region Filters
        /// <summary>
        /// Master Filtering Method
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool SearchTextFilter(object o)
        {
            ViewManagerView view = o as ViewManagerView;
            bool result = true;
            string search = this.SearchText;

            // Example: with type Id 0, every view passes this step; with any other Id, only views
            // whose ViewType has that integer value pass.
            if (SelectedViewType?.EnumValue != 0)
            {
                int viewTypeValue = (int)view.ViewType;
                int? selectedTypeValue = SelectedViewType?.EnumValue;
                result = viewTypeValue == selectedTypeValue;
            }

            if (result)
            {
                if (!string.IsNullOrEmpty(search))
                {
                    // Matches the search text in the view name or in any parameter value converted
                    // to text.
                    result = view.ViewName.ContainsIgnoreCase(this.SearchText)
                        || view.Parameters.Any(x => Convert.ToString(x.Value).ContainsIgnoreCase(search));
                }
            }

            if (result)
            {
                // ViewSets stays null until the constructor's SetViewSets has run, and its first
                // two rows are the summary and per-view rows. With no document set checked, every
                // view passes; otherwise a view must be listed by element id in one of the checked
                // sets.
                if (this.ViewSets is not null)
                {
                    var checkedSets = this.ViewSets.Skip(2).Where(n => n.IsChecked).ToList();
                    if (checkedSets.Count > 0)
                    {
                        result = checkedSets.Any(n => n.Items.Select(x => x.Item.Id.Value).Contains(view.Id));
                    }
                }
            }

            // The result is also stored on the row; SelectAllViews reads it to act on visible rows
            // only.
            view.IsVisible = result;
            return result;
        }
        #endregion
        #endregion
        #endregion
        #region Excel Operations
        #region Batch Actions
        /// <summary>
        /// Export/Import action command that is triggered when the selected action changes.
        /// </summary>
        [BindableMethod("BatchExActionSelectionChanged")]
        public void BatchExActionSelectionChanged()
        {
            // The action name is read before the index is reset to 0, so the action that was
            // picked is the one that runs.
            string actionName = SelectedExportImportAction.ActionName;

            SelectedExportImportActionIndex = 0;
            if (actionName == Resources.StringsCommon.ExportBtn)
            {
                ExportToExcel();
                return;
            }
            if (actionName == Resources.StringsCommon.ImportBtn)
            {
                Import();
            }
        }

        /// <summary>
        /// Main Batch Actions Command that is triggered when the selected batch action changes.
        /// </summary>
        [BindableMethod("BatchActionSelectionChanged")]
        public void BatchActionSelectionChanged()
        {
            // Index 0 means no action. Actions apply to checked views, and every path resets the
            // index to 0.
            if (SelectedBatchIndex == 0) return;
            var chosen = Views.Where(t => t.IsChecked).ToList();
            if (chosen.Count == 0)
            {
                SelectedBatchIndex = 0;
                ShowMessage.Show(Resources.StringsCommon.NoViewSelected, View, 250d);
                return;
            }

            if (SelectedBatchAction.ActionName == Resources.StringsCommon.TrashView)
            {
                SelectedBatchIndex = 0;
                bool response = YesNoDialogOpener(chosen, Resources.StringsCommon.TrashViewWarning);
                return;
            }

            // Any action whose name contains the duplicate text opens the duplicate dialog. An
            // exact match picks the detailing or the dependent option, and anything else
            // duplicates plainly.
            if (SelectedBatchAction.ActionName.Contains(Resources.StringsCommon.DuplicateView))
            {
                string options = SelectedBatchAction.ActionName;
                SelectedBatchIndex = 0;
                IDuplicateView dialog = ContainerHolder.SecondaryContainer.GetService<IDuplicateView>(false);
                dialog.Owner = View;
                ViewDuplicateOption dupType = ViewDuplicateOption.Duplicate;
                if (options == Resources.StringsCommon.DuplicateWithDetailing)
                {
                    dupType = ViewDuplicateOption.WithDetailing;
                }
                else if (options == Resources.StringsCommon.DuplicateAslink)
                {
                    dupType = ViewDuplicateOption.AsDependent;
                }
                bool? dialogResult = dialog.ShowDialog();
                if (dialogResult is true)
                {
                    DuplicateViews(chosen, dupType, dialog.NumberOfCopies);
                }
            }
        }
        /// <summary>
        /// Asks for confirmation and marks the given views to be trashed.
        /// </summary>
        private bool YesNoDialogOpener(List<ViewManagerView> views, string message)
        {
            IYesNoDialog dialog = ContainerHolder.SecondaryContainer.GetService<IYesNoDialog>(false);
            dialog.Message = message;
            dialog.Owner = View;

            bool? result = dialog.ShowDialog();
            // GetValueOrDefault counts a null dialog result as no.
            bool confirmed = result.GetValueOrDefault();
            if (confirmed)
            {
                // On yes, the views are marked and sent off before this returns true, so callers
                // only need to refresh.
                UpdateViewsToBeTrashed(views);
            }

            return confirmed;
        }
        /// <summary>
        /// Mark the selected view/sheets to be trashed
        /// </summary>
        /// <param name="views"></param>
        private void UpdateViewsToBeTrashed(List<ViewManagerView> views)
        {
            var viewCollector = new List<ViewManagerView>();
            foreach (var item in views)
            {
                // Rows that are only proposed (ToDuplicate or ToAdd) do not exist in the document
                // yet. They are simply removed from Views or from ViewTemplates, depending on
                // IsTemplate.
                if (item.CurrentState is UpdateStates.ToDuplicate || item.CurrentState is UpdateStates.ToAdd)
                {
                    if (!item.IsTemplate)
                    {
                        Views.Remove(item);
                    }
                    else
                    {
                        ViewTemplates.Remove(item);
                    }
                    continue;
                }

                // Other rows are marked ToTrash and sent with keepLegacyParameterValues set to
                // true, which makes Execute skip its check for pending changes.
                item.CurrentState = UpdateStates.ToTrash;
                viewCollector.Add(item);
            }

            if (viewCollector.Count > 0)
            {
                Execute(viewCollector, true);
            }
        }
        #endregion

        #region Edit Actions
        [BindableMethod("EditActionSelectionChanged")]
        public void EditActionSelectionChanged()
        {
            string actionName = EditSelectedAction.ActionName;
            EditSelectedActionIndex = 0;
            if (actionName == Resources.StringsCommon.ReLoadNames)
            {
                this.ReloadViewNames(Views);
                return;
            }
            if (actionName == Resources.StringsCommon.ReloadTemplates)
            {
                this.ReloadViewTemplates(Views);
            }
        }

        [BindableMethod("EditTemplateActionSelectionChanged")]
        public void EditTemplateActionSelectionChanged()
        {
            string actionName = EditTemplateSelectedAction.ActionName;
            // This handler resets by assigning the first action rather than by setting an index.
            EditTemplateSelectedAction = EditActions.First();
            if (actionName == Resources.StringsCommon.ReLoadNames)
            {
                this.ReloadViewNames(ViewTemplates);
                return;
            }
            if (actionName == Resources.StringsCommon.ReloadTemplates)
            {
                this.ReloadViewTemplates(ViewTemplates);
            }
        }
        #endregion


        #endregion
        #region Button Command
        /// <summary>
        /// "Apply" Button that sends the views and view templates to the document.
        /// </summary>
        [BindableMethod("Apply")]
        public void Apply()
        {
            // Views and templates are sent together in one call; Execute returns early when none
            // is pending and no project information value changed.
            Execute(Views.Concat(ViewTemplates).ToList(), false);
        }

        /// <summary>
        /// "Cancel" Button that closes the window.
        /// </summary>
        [BindableMethod("Cancel")]
        public void Cancel(Window wnd)
        {
            wnd.Close();
        }

        /// <summary>
        /// Create Name Button that opens the name builder for the checked views.
        /// </summary>
        /// <param name="views"></param>
        [BindableMethod("BuildName")]
        public void BuildName(ObservableCollection<ViewManagerView> views)
        {
            List<ViewManagerView> chosen = views.Where(x => x.IsChecked == true).ToList();
            if (chosen.Count < 1)
            {
                ShowMessage.Show(Resources.StringsCommon.Warning_NoViewIsSelected, View, 250d);
                return;
            }

            // The editor gets every row of the passed collection and, separately, the checked
            // ones; the dialog's result is not used here.
            _renamingEditor.AllViews = views.ToList();
            _renamingEditor.ItemsToHandle = chosen;

            IBuilderWindow dialog = ContainerHolder.SecondaryContainer.GetService<IBuilderWindow>(false);
            dialog.DataContext = _renamingEditor;
            dialog.Owner = View;
            var result = dialog.ShowDialog();
        }
        #endregion

        #region Global Methods
        /// <summary>
        /// Sends the pending view changes to the document through an external event.
        /// </summary>
        /// <param name="views"></param>
        /// <param name="keepLegacyParameterValues"></param>
        private void Execute(List<ViewManagerView> views, bool keepLegacyParameterValues = false)
        {
            try
            {
                ApplyButtonEnabled = false;

                // Gathers the project information parameters marked Modified from all the given
                // views; Distinct removes the same object when several views list it.
                List<ParameterModel> modifiedProjectParameters = views
                    .SelectMany(x => x.Parameters.Where(p => p is ProjectInformationParameterModel info && info.Status == UpdateStates.Modified))
                    .Distinct()
                    .ToList();

                if (keepLegacyParameterValues is false)
                {
                    // Example: if every row is Updated or NoChange and no project value changed,
                    // the method returns here and no event is raised.
                    bool hasPendingViews = views.Any(x => x.CurrentState is UpdateStates.Modified or UpdateStates.NameModified or UpdateStates.ToAdd or UpdateStates.ToDuplicate);

                    if (hasPendingViews is false)
                    {
                        if (modifiedProjectParameters.Count == 0) return;
                    }
                }

                // Besides the rows to manage, the handler gets both full collections and the
                // window.
                ManageViewsEvent handler = new ManageViewsEvent
                {
                    ViewsToManage = views,
                    KeepLegacyParameterValues = keepLegacyParameterValues,
                    Views = Views,
                    ViewTemplates = ViewTemplates,
                    View = this.View,
                    ProjectInformationParameters = modifiedProjectParameters
                };
                // The progress and finish callbacks come back from the external task, and both
                // marshal their work to the UI thread.
                handler.TaskProgress += OnManageViewsProgress;
                handler.TaskFinished += OnManageViewsFinished;

                ExternalEventDispatcher.Instance.AddHandler(handler);
                // Raise only queues the request; Revit runs the handler later, so nothing has
                // changed in the document when this method returns.
                ExternalEventRequest request = ExternalEventDispatcher.ExternalEvent.Raise();
            }
            catch (Exception ex)
            {
                // Failures are logged and also shown.
                GeneralFunction.GetService<ICustomLogger>()?.Error(ex);
                ShowMessage.Show(ex.Message, View, 250d);
            }
        }
        /// <summary>
        /// Invoked after the external task has finished; shows the reports and refreshes the views.
        /// </summary>
        /// <param name="trashNoChanged"></param>
        /// <param name="undoTrashed"></param>
        /// <param name="reports"></param>
        internal void OnManageViewsFinished(bool trashNoChanged = false, bool undoTrashed = true, ObservableCollection<Report> reports = null)
        {
            // Non-empty reports switch the ending from restoring trashed rows to reloading managed
            // rows. They are written to the view list report folder and shown; closing the window
            // clears them and writes the archive copy.
            if (reports != null)
            {
                if (reports.Count > 0)
                {
                    ReportingService.Instance.AddReports(reports);
                    undoTrashed = false;
                    ReportingService.Instance.WriteToExcelReport(new DirectoryInfo(ReportPaths.ViewListReports));

                    ReportsWindow window = new ReportsWindow(ReportingService.Instance, false);
                    window.Owner = View;
                    window.Closed += (sender, e) =>
                    {
                        ReportingService.Instance.Reports.Clear();
                        ReportingService.Instance.WriteToExcelReport(new DirectoryInfo(ReportPaths.ReportsArchive));
                    };
                    window.ShowDialog();
                }
            }

            if (undoTrashed)
            {
                // Both paths run on the UI thread. The empty Invoke at Background priority returns
                // only after the dispatcher has handled pending work of higher priority, such as
                // rendering.
                View.Dispatcher.Invoke(() => RestoreTrashedViews(trashNoChanged));
                View.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            }
            else
            {
                View.Dispatcher.Invoke(() => ReloadManagedViews(trashNoChanged));
                View.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            }
            RefreshCounts();
        }
        /// <summary>
        /// Invoked from the external task for every processed view.
        /// </summary>
        internal void OnManageViewsProgress(int progress, string viewName, UpdateStates state)
        {
            // Called from the external task; the update is marshalled to the UI thread, and the
            // empty Background Invoke lets the window render the progress.
            View.Dispatcher.Invoke(() => ShowProgress(progress, viewName, state));
            View.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }
        #endregion

        #region Import Actions

        /// <summary>
        /// Reads parameter values from an Excel document.
        /// </summary>
        private void Import()
        {
            Dictionary<ParameterModel, List<string>> sValues;
            try
            {
                // The importer reads into Views and calls PopulateParameters to rebuild the
                // columns; its out dictionary maps parameters to imported values. On an exception,
                // the error is logged and nothing else happens.
                ExcelImporter.Import(Views, PopulateParameters, out sValues);
            }
            catch (Exception excep)
            {
                GeneralFunction.GetService<ICustomLogger>()?.Error(excep);
                return;
            }

            if (sValues is not null)
            {
                if (sValues.Count > 0)
                {
                    SelectedParameterChange(sValues);
                }
            }
            RefreshCounts();
        }

        private void SelectedParameterChange(Dictionary<ParameterModel, List<string>> sValues)
        {
            // Groups the imported parameters by their SelectionParameter.
            var grouped = sValues
                .GroupBy(n => n.Key.Parameter)
                .ToDictionary(n => n.Key, n => n.ToDictionary(x => x.Key, x => x.Value));

            foreach (var group in grouped)
            {
                IEnumerable<string> values = group.Value.Values.SelectMany(x => x);
                // Example: imported values A, A, B with a current project information value of A
                // pick B. If every value equals the current one, nothing is applied.
                string currentValue = ParameterValueReader.GetValue(dbDoc.ProjectInformation, group.Key);
                string value = values.FirstOrDefault(x => x != currentValue);

                if (value != null)
                {
                    // The chosen value is set on the matching parameter of every view, looked up
                    // as a project information or a view parameter according to the group's type.
                    foreach (var mViewMain in Views)
                    {
                        if (mViewMain is null) continue;
                        bool isProjectInfo = group.Key.Type == SelectionParameterType.ProjectInformation;
                        bool valueChanged = mViewMain.SetParameterValue(mViewMain.GetParameter(group.Key, isProjectInfo), value);
                    }
                }
            }
        }
        #endregion

        #region Export Excel Actions

        /// <summary>
        /// Exports the checked views with the used parameters to Excel.
        /// </summary>
        private void ExportToExcel()
        {
            List<string> nameCollection = new List<string>();
            nameCollection.Add(Resources.StringsCommon.HeaderViewId);
            nameCollection.Add(Resources.StringsCommon.HeaderViewName);
            nameCollection.Add(Resources.StringsCommon.HeaderViewType);
            nameCollection.AddRange(ParametersManagerService.Instance.SelectedParameters.Select(x => x.Name));

            // Only rows that are checked and pass the grid filter are exported. The columns are
            // id, name and type, then the used parameter names in order.
            List<ViewManagerView> chosen = ViewsView.Cast<ViewManagerView>().Where(x => x.IsChecked).ToList();
            if (chosen.Count == 0)
            {
                ShowMessage.Show(Resources.StringsCommon.Warning_NoViewIsSelected, View, 250d);
                return;
            }

            ExcelExporter.Export(chosen, nameCollection, View);
        }
        #endregion

        #region Parameters Command
        /// <summary>
        /// Invoking the parameters window.
        /// </summary>
        [BindableMethod("OpenParametersWindow")]
        public void OpenParametersWindow()
        {
            IParameterManager dialog = ContainerHolder.SecondaryContainer.GetService<IParameterManager>(false);
            dialog.DataContext = this;
            dialog.Owner = View;
            dialog.Init();

            // Working copies are built from the service lists; the available view sorts by Type,
            // then Name, and hides rows through SelectionParameterFilter.
            TempUsedParams = new ObservableCollection<SelectionParameter>(ParametersManagerService.Instance.SelectedParameters);
            TempAvailableParams = new ObservableCollection<SelectionParameter>(ParametersManagerService.Instance.AvailableParameters);
            TempAvailableView = CollectionViewSource.GetDefaultView(TempAvailableParams);

            TempAvailableView.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Ascending));
            TempAvailableView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            TempAvailableView.Filter += SelectionParameterFilter;
            TempAvailableView.Refresh();

            // Convert.ToBoolean turns a null result into false; only a confirmed window writes the
            // lists back and rebuilds the columns.
            if (Convert.ToBoolean(dialog.ShowDialog()))
            {
                ParametersManagerService.Instance.SelectedParameters = TempUsedParams.ToList();
                ParametersManagerService.Instance.AvailableParameters = TempAvailableParams.ToList();
                PopulateParameters();
            }

            // Every known parameter is marked Checked when its GUID is in TempUsedParams.
            ViewParameters.ToList().ForEach(SelectedParameterChecked);
        }

        private void SelectedParameterChecked(SelectionParameter parameter)
        {
            parameter.IsChecked = TempUsedParams.Any(x => x.Equals(parameter));
        }

        #endregion

        /// <summary>
        /// Refreshes the counters of the views and view templates.
        /// </summary>
        private void RefreshCounts()
        {
            // Returns until both collection views exist, as during Init before SetViewTemplates.
            if (ViewsView == null || ViewTemplatesView == null)
            {
                return;
            }

            // Counts use the whole source collection, so rows hidden by the filter count too. The
            // format receives the total, then Updated, Modified or NameModified, ToAdd or
            // ToDuplicate, and checked. Example: ten views, two renamed, one copy, three checked,
            // rest Updated gives 10, 7, 2, 1, 3.
            List<ViewManagerView> views = ViewsView.SourceCollection.Cast<ViewManagerView>().ToList();
            int viewcount = views.Count;
            int updatedViewCount = views.Count(x => x.CurrentState == UpdateStates.Updated);
            int modifiedViewCount = views.Count(x => x.CurrentState == UpdateStates.Modified || x.CurrentState == UpdateStates.NameModified);
            int addedViewCount = views.Count(x => x.CurrentState == UpdateStates.ToAdd || x.CurrentState == UpdateStates.ToDuplicate);
            int checkedViewCount = views.Count(x => x.IsChecked);
            this.Status = string.Format(Resources.StringsCommon.ItemsCountStatus, viewcount, updatedViewCount, modifiedViewCount, addedViewCount, checkedViewCount);

            // The same five counts for the templates go to TotalViews.
            List<ViewManagerView> templates = ViewTemplatesView.SourceCollection.Cast<ViewManagerView>().ToList();
            int templateCount = templates.Count;
            int updatedTemplateCount = templates.Count(x => x.CurrentState == UpdateStates.Updated);
            int modifiedTemplateCount = templates.Count(x => x.CurrentState == UpdateStates.Modified || x.CurrentState == UpdateStates.NameModified);
            int addedTemplateCount = templates.Count(x => x.CurrentState == UpdateStates.ToAdd || x.CurrentState == UpdateStates.ToDuplicate);
            int checkedTemplateCount = templates.Count(x => x.IsChecked);
            this.TotalViews = string.Format(Resources.StringsCommon.ItemsCountStatus, templateCount, updatedTemplateCount, modifiedTemplateCount, addedTemplateCount, checkedTemplateCount);
        }

        #region Private Methods
        /// <summary>
        /// Populate the paramers for the views
        /// </summary>
        private void PopulateParameters()
        {
            GeneralFunction.GetService<ICustomLogger>()?.Enter();
            // Each view gets a model for every used parameter it lacks, of the project information
            // or the view kind. A view with no document element keeps that model without a value.
            foreach (ViewManagerView view in Views)
            {
                Autodesk.Revit.DB.View viewDoc = view.View;
                List<Parameter> entries = ParameterCollector.GetParameters(viewDoc, false);

                foreach (SelectionParameter selectedParameter in ParametersManagerService.Instance.SelectedParameters)
                {
                    bool isProjectInfo = selectedParameter.Type == SelectionParameterType.ProjectInformation;
                    if (view.GetParameter(selectedParameter, isProjectInfo) == null)
                    {
                        ParameterModel parameterModel;
                        if (isProjectInfo)
                        {
                            parameterModel = new ProjectInformationParameterModel(selectedParameter);
                        }
                        else
                        {
                            parameterModel = new ViewParameterModel(selectedParameter);
                        }

                        view.AddParameter(parameterModel);

                        if (viewDoc is null)
                        {
                            continue;
                        }

                        // The value comes from the element parameter that FindParameter matches to
                        // the new model.
                        parameterModel.SetValue(parameterModel.Find(entries), selectedParameter, view);
                    }
                }

                // Runs for every view, also when no model was added.
                view.PopulateViewParametersExternal(ParametersManagerService.Instance.SelectedParameters);
            }

            List<DataGridColumn> columns = new List<DataGridColumn>();
            // indx counts every used parameter, so a column's index equals the parameter's
            // position in SelectedParameters.
            int indx = 0;
            foreach (SelectionParameter selectedItem in ParametersManagerService.Instance.SelectedParameters)
            {
                string paramName = ParameterCaptions.GetCaption(selectedItem);

                // A non-empty caption gives an inline template column. View template parameters
                // are enabled through the row's IsViewTemplateEnabled, and schedule parameters
                // through its IsScopeBoxEnabled.
                if (paramName != "")
                {
                    var column = Functions.ConstructInlineColumn(indx, selectedItem, paramName, View, true, false);

                    if (selectedItem.IsViewTemplate())
                    {
                        column.Item2.SetValue(UIElement.IsEnabledProperty, new System.Windows.Data.Binding("IsViewTemplateEnabled"));
                    }
                    else if (selectedItem.IsScopeBox())
                    {
                        column.Item2.SetValue(UIElement.IsEnabledProperty, new System.Windows.Data.Binding("IsScopeBoxEnabled"));
                    }

                    columns.Add(column.Item1);
                }
                else
                {
                    // With an empty caption, an existing column whose header equals the parameter
                    // name is reused with its index updated; otherwise a new text column is made.
                    DataGridColumn existingColumn = ColumnCollection?.FirstOrDefault(p => p.Header?.ToString() == selectedItem.Name);

                    if (existingColumn is not null)
                    {
                        Functions.UpdateInlineColumn(existingColumn, indx, View, true, true);
                        columns.Add(existingColumn);
                    }
                    else
                    {
                        DataGridTextColumn element = Functions.ConstructTextColumn(indx, selectedItem, View, true, true);
                        columns.Add(element);
                    }
                }
                indx++;
            }
            // The whole column list is replaced, and then the filter re-runs.
            ColumnCollection = new ObservableCollection<DataGridColumn>(columns);
            RefreshViews();
            GeneralFunction.GetService<ICustomLogger>()?.Exit();
        }

        /// <summary>
        /// Reverts the names of the changed views and removes the views that were only proposed for duplication.
        /// </summary>
        [BindableMethod("ReloadNames")]
        public void ReloadNames()
        {
            // The proposed copies returned by ReloadViews are removed from Views.
            ReloadViews(Views.ToList()).ForEach(x => Views.Remove(x));

            RefreshViews();
            RefreshCounts();
        }
        private List<ViewManagerView> ReloadViews(List<ViewManagerView> views)
        {
            List<ViewManagerView> duplicates = new List<ViewManagerView>();
            foreach (var item in views)
            {
                // NoChange and ToTrash rows are left untouched.
                if (item.CurrentState == UpdateStates.NoChange || item.CurrentState == UpdateStates.ToTrash)
                {
                    continue;
                }

                // Name or number changes fall back to Updated.
                if (item.CurrentState == UpdateStates.NumberModified || item.CurrentState == UpdateStates.NameModified)
                {
                    item.CurrentState = UpdateStates.Updated;
                }

                if (item.CurrentState == UpdateStates.ToDuplicate)
                {
                    duplicates.Add(item);
                }
                else
                {
                    // Every row that is not ToDuplicate, ToAdd rows included, gets back its
                    // original name when one was stored, and loses its modified flag. ToDuplicate
                    // rows are returned for the caller to remove.
                    item.ViewName = item.OriginalViewName ?? item.ViewName;
                    item.IsModified = false;
                }
            }

            return duplicates;
        }
        #endregion

        #region Duplicate-Views Processing
        private void DuplicateView(ViewManagerView sourceView, ViewDuplicateOption dupOption)
        {
            if (sourceView is null) return;
            var viewName = sourceView.ViewName;
            // Characters from RemoveIllegalChars' set are stripped before the copy is named.
            viewName = RemoveIllegalChars(viewName);
            ViewManagerView newView = CreateDuplicate(sourceView, dupOption, viewName);
            AssignUniqueName(newView);
            CommitViewToCollection(sourceView, newView);
        }

        private void CommitViewToCollection(ViewManagerView sourceView, ViewManagerView newView)
        {
            if (sourceView.IsTemplate)
            {
                ViewTemplates.Add(newView);
                return;
            }

            // A view copy keeps the source's assigned template and copies each parameter value
            // that has a match among the source's parameters. Template copies are added without
            // this step.
            newView.AssignedViewTemplate = sourceView.AssignedViewTemplate;
            foreach (ParameterModel param in newView.Parameters)
            {
                ParameterModel source = sourceView.Parameters.FirstOrDefault(p => p.Equals(param));
                if (source != null)
                {
                    param.SetValue(source, newView.IsViewTemplateControlEnabled(), newView.IsScopeBoxControlEnabled());
                }
            }
            Views.Add(newView);
        }

        private void AssignUniqueName(ViewManagerView view)
        {
            int i = 1;
            // Example: a copy named Plan - Copy tries Plan - Copy 001, then 002 and so on, until
            // no view or template has that name. Past 999 the number simply grows to four digits.
            string name = string.Concat(view.ViewName, " ", i.ToString("D3", CultureInfo.InvariantCulture));
            while (IsViewNameExisting(name))
            {
                i++;
                name = string.Concat(view.ViewName, " ", i.ToString("D3", CultureInfo.InvariantCulture));
            }
            view.ViewName = name;
        }

        private static ViewManagerView CreateDuplicate(ViewManagerView view, ViewDuplicateOption dupOption, string name)
        {
            // The copy is a deep clone marked ToDuplicate. ViewName uses the cleaned name and
            // NewViewName the source's unchanged name, each followed by - Copy; AssignUniqueName
            // then adds the number to ViewName only.
            ViewManagerView newView = view.Clone();
            newView.CurrentState = UpdateStates.ToDuplicate;
            newView.ViewDuplicateOptionType = dupOption;
            newView.ViewName = name + " - Copy";
            newView.NewViewName = view.ViewName + " - Copy";
            return newView;
        }

        private static string RemoveIllegalChars(string name)
        {
            // Each character in this string that occurs in the name is removed wherever it
            // appears.
            string illegalChars = "\\:{}[]|;<>?`~";
            foreach (char c in illegalChars.Where(x => name.Contains(x)))
            {
                name = name.Replace(c.ToString(), "");
            }
            return name;
        }

        private void DuplicateViews(List<ViewManagerView> views, ViewDuplicateOption dupOption, int count = 1)
        {
            // A count of 0 or less returns before any report or refresh.
            if (count <= 0) return;
            List<ViewManagerView> failedViews = new List<ViewManagerView>();
            foreach (var item in views)
            {
                // Views that Revit reports as not duplicable with this option are collected and
                // skipped; templates are duplicated even when the check fails.
                if (!SetDuplicateViewOption(item, dupOption))
                {
                    if (!item.IsTemplate)
                    {
                        failedViews.Add(item);
                        continue;
                    }
                }

                // Each copy is added before the next one is named, so the numbers rise. Example:
                // count 3 of Plan gives Plan - Copy 001, 002 and 003.
                for (int i = 1; i <= count; i++)
                {
                    DuplicateView(item, dupOption);
                }
            }

            DisplayIgnoredViewsDuplications(dupOption, failedViews);
            // Refreshes the views grid if any source was a view, otherwise only the template grid;
            // the counters are recomputed either way.
            RefreshAfterDuplication(views);
        }

        private bool SetDuplicateViewOption(ViewManagerView viewtemp, ViewDuplicateOption opt)
        {
            // Any other option value counts as a failure.
            switch (opt)
            {
                case ViewDuplicateOption.Duplicate: return DuplicateOptionVariant(viewtemp, ViewDuplicateOption.Duplicate);
                case ViewDuplicateOption.WithDetailing: return DuplicateOptionVariant(viewtemp, ViewDuplicateOption.WithDetailing);
                case ViewDuplicateOption.AsDependent: return DuplicateOptionVariant(viewtemp, ViewDuplicateOption.AsDependent);
                default: return false;
            }
        }

        private void DisplayIgnoredViewsDuplications(ViewDuplicateOption dupOption, List<ViewManagerView> failedViews)
        {
            if (failedViews.Count > 0)
            {
                // The report names the option; plain duplication is labelled with a period.
                string name = DiscriminatedDuplicationType(dupOption);

                ReportingService.Instance.AddReports(
                    new ObservableCollection<Report>(failedViews.Select(x => new FailedViewReport(x, name))));
                ReportingService.Instance.WriteToExcelReport(new DirectoryInfo(ReportPaths.ViewListReports));

                ReportsWindow window = new ReportsWindow(ReportingService.Instance, false);
                window.Owner = View;
                window.Closed += (sender, e) =>
                {
                    ReportingService.Instance.Reports.Clear();
                    ReportingService.Instance.WriteToExcelReport(new DirectoryInfo(ReportPaths.ReportsArchive));
                };
                window.ShowDialog();
            }
        }

        private void RefreshAfterDuplication(List<ViewManagerView> views)
        {
            if (views.Any(x => !x.IsTemplate))
            {
                RefreshViews();
            }
            else
            {
                RefreshViewTemplate();
            }
            RefreshCounts();
        }

        private static string DiscriminatedDuplicationType(ViewDuplicateOption dupOption)
        {
            if (dupOption == ViewDuplicateOption.AsDependent)
            {
                return Resources.StringsCommon.DuplicateAslink;
            }
            if (dupOption == ViewDuplicateOption.WithDetailing)
            {
                return Resources.StringsCommon.DuplicateWithDetailing;
            }
            return ".";
        }

        private bool DuplicateOptionVariant(ViewManagerView viewtemp, ViewDuplicateOption opt)
        {
            Autodesk.Revit.DB.View view = viewtemp.View;
            if (view != null)
            {
                // Asks Revit whether this view allows the option; a row without a document element
                // fails.
                return view.CanViewBeDuplicated(opt);
            }
            return false;
        }

        private bool IsViewNameExisting(string name)
        {
            // Names are compared exactly against both views and templates.
            if (Views.FirstOrDefault(x => x.ViewName == name) == null)
            {
                return ViewTemplates.FirstOrDefault(x => x.ViewName == name) != null;
            }
            return true;
        }
        #endregion

        #region Keyboard and Context Menu
        [BindableMethod("OnKeyDown")]
        public void OnKeyDown(object sender, KeyEventArgs args)
        {
            // Key presses are ignored during cell editing. Only keys raised by the grid itself,
            // not by a cell's editor, are handled.
            if (CellEditingActive)
            {
                return;
            }

            if (sender as DataGrid != null && args.Source == sender)
            {
                if (args.Key == Key.Space)
                {
                    TogglingViewsClicked = true;
                    // Space sets the selection to the opposite of the first selected row's state.
                    ToggleViewChecked(SelectedViews?.FirstOrDefault()?.IsChecked == true);
                }
                else if (args.Key == Key.Delete)
                {
                    // Marked handled so the grid does not process the key further, then asks
                    // whether to trash the selection.
                    args.Handled = true;
                    Delete();
                }
            }
        }

        [BindableMethod("ContextMenuOpening")]
        public void ContextMenuOpening(ContextMenuEventArgs e)
        {
            if (SelectedViews == null || SelectedViews.Count == 0)
            {
                e.Handled = true;
                return;
            }
            FilterContextMenu(e);
        }

        /// <summary>
        /// Opens the selected views in the document, asking first when many views are selected.
        /// </summary>
        [BindableMethod("OpenView")]
        public void OpenView()
        {
            if (SelectedViews == null)
            {
                return;
            }

            // More than ten selected views prompt first; only an explicit no cancels, and a null
            // result goes ahead.
            if (SelectedViews.Count > 10)
            {
                IYesNoDialog dialog = ContainerHolder.SecondaryContainer.GetService<IYesNoDialog>(false);
                dialog.Owner = View;
                dialog.Message = Resources.StringsCommon.OpenManyViewsWarning;
                dialog.Width = 250d;
                bool? result = dialog.ShowDialog();
                if (result == false)
                {
                    return;
                }
            }

            foreach (ViewManagerView item in SelectedViews)
            {
                // Templates and rows without a document element are skipped; RequestViewChange
                // asks Revit to switch to each view in turn.
                if (item.View != null && !item.IsTemplate)
                {
                    uiDoc.RequestViewChange(item.View);
                }
            }
        }
        #endregion
    }
}
