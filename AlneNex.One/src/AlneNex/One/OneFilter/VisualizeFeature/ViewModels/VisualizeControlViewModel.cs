/*
 * Drives the colour-by-parameter tab. It builds a category list for one element scope
 * (ElementsOption: 1 whole project, 2 active view, 3 current selection, 4 elements handed over
 * from another tab). When a parameter arrives through the EventAggregator, it groups the elements
 * of the checked categories by that parameter's value into ElementsCollection rows. The rows are
 * coloured through one shared ColorRandomizer. Most actions work on rows that are both IsSelected
 * and IsVisible: select, isolate, section box, apply colours, legend, export and profile save.
 * Visibility is written as a side effect by the two view filters, CategoriesFilter and
 * ApplyElementsFilter. Activating the owner window re-checks the scope, and the static viewId
 * records the last active view seen.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.LegendUtil.Models;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Profiles;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Commons.VisualizeFeature.UI.Windows;
using AlneNex.One.Commons.Windows;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.SectionBox.Helpers;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using MessageBoxButtons = AlneNex.One.Commons.Enums.MessageBoxButtons;
using MessageBoxResult = AlneNex.One.Commons.Enums.MessageBoxResult;
using Report = AlneNex.One.Commons.Models.Report;
using ReportsWindow = AlneNex.One.OneFilter.VisualizeFeature.UI.Windows.ReportsWindow;

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public partial class VisualizeControlViewModel : ControlViewModel
    {
        /// <summary>
        /// Set by MouseRightButtonDown only when the right click landed inside a DataGridRow;
        /// ContextMenuOpening reads it once and clears it.
        /// </summary>
        private bool _isContextualRightButtonDown;
        private ObservableCollection<ICategoryViewModel> _categories;
        /// <summary>
        /// Element scope: 1 project, 2 active view, 3 selected elements, 4 elements passed from
        /// another tab (see GetElementsOptionName).
        /// </summary>
        private int _elementsOption;
        private ParameterViewModel _selectedParameter;
        /// <summary>
        /// One colorizer serves every colouring path (standard, gradient, random, manual), so all
        /// of them act on the same rows.
        /// </summary>
        private readonly ColorRandomizer colorizer;
        private ICollectionView _elementsCollections;
        private string _elementsSearchText;
        private bool _isPreviewColorsChecked;
        private bool _isGradientColorsChecked;
        private ObservableCollection<ElementsCollection> _collections;
        private ObservableCollection<DropDownItemViewModel> _resetOverridesActions;
        private DropDownItemViewModel _selectedResetOverrideAction;
        private string _isolateMenuItemLabel;
        private ColorRamp _selectedColorRamp;
        private readonly ColorRamp _defaultColorRamp;
        private ObservableCollection<ColorRamp> _colorRamps;
        /// <summary>
        /// Snapshot of the model selection at the last check; ShowOnStartup and OnOwnerActivated
        /// compare it by element id as a set to detect a changed selection.
        /// </summary>
        private IList<Element> elements;
        /// <summary>
        /// Grid rows whose checkbox state CollectionSelected copies from the clicked row; it must
        /// be non-null when that handler runs.
        /// </summary>
        private IList<ElementsCollection> _selectedCollections;
        internal readonly CategoryProvider categoryBuilder;
        private bool _allCategoriesSelected;
        /// <summary>
        /// Raised before the preferences dialog opens so that the next window activation only
        /// clears it instead of rebuilding the selection-based categories.
        /// </summary>
        private bool _onRefreshingTab;
        /// <summary>
        /// Same one-shot guard as _onRefreshingTab, raised when the legend dialog opens.
        /// </summary>
        private bool isLegendCreated;
        /// <summary>
        /// True when the last preferences change altered saturation or lightness; it is passed to
        /// the colorizer and decides whether a gradient refresh runs.
        /// </summary>
        private bool _pushOrchPropBackup;
        private ICollectionView _categoriesView;
        private string _categoriesSearchText;
        private Dictionary<string, object> _categoriesFilterSource;
        private Dictionary<string, object> _categoriesFilterSelectedItems;
        private bool _isHideUncheckedCatsChecked;
        private bool _applyViewFill;
        private bool _randomizeEnabled;
        private static int _currentTab;
        /// <summary>
        /// True when the next row-menu isolate action should isolate; OnIsolationToggled flips it
        /// after each external isolate or reset command finishes.
        /// </summary>
        private bool _canIsolate = true;
        /// <summary>
        /// Id of the last active view seen; it is static, so every instance shares it. It is -1
        /// until the first constructor stores the current view.
        /// </summary>
        private static long viewId = -1;

        /// <summary>
        /// Full constructor; subsOption decides whether this instance listens for elements handed
        /// over from other tabs.
        /// </summary>
        public VisualizeControlViewModel(UIDocument uiDoc, Window wnd, bool subsOption = true) : base(uiDoc)
        {
            Owner = wnd;
            colorizer = new ColorRandomizer();
            categoryBuilder = new CategoryProvider(_document);
            // Recorded now so that a later ShowOnStartup or activation can tell whether the user
            // switched views.
            viewId = _document.ActiveView.Id.GetIdValue();

            // Picking a parameter elsewhere reaches NotifyParmeterChange, which is what builds the
            // rows.
            EventAggregator.Instance.Subscribe<ParameterViewModel>(this, NotifyParmeterChange);

            if (subsOption)
                EventAggregator.Instance.Subscribe<IEnumerable<Element>>(this, GetElementsFromOtherTab, Context.ElementsPassedFromOtherTab);

            EventAggregator.Instance.Subscribe<VisualizePreferences>(this, PreferencesChanged, Context.GlobalPreferencesChanged);
            // Publishing EmptyCategories (done by ElementsOptionChanged and the refresh paths)
            // clears this tab's rows through ClearStatusMode.
            EventAggregator.Instance.Subscribe<object>(this, ClearStatusMode, Context.EmptyCategories);

            Categories = new ObservableCollection<ICategoryViewModel>();

            // The category list is shown through a default view filtered by CategoriesFilter and
            // sorted by Name; every place that replaces Categories repeats these three steps.
            CategoriesView = CollectionViewSource.GetDefaultView(Categories);
            CategoriesView.Filter += CategoriesFilter;
            CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // The rows start empty, as EmptyCategories leaves them, until a parameter is chosen.
            ClearStatusMode(null);

            // The first entry is a no-op default; SelectedResetOverrideActionChanged returns to it
            // after each run, so choosing the same reset again still counts as a change.
            ResetOverridesActions = new ObservableCollection<DropDownItemViewModel>
            {
                new DropDownItemViewModel(ResetOverridesActionResource.None){ IsDefault= true},
                new DropDownItemViewModel(ResetOverridesActionResource.OwnTab),
                new DropDownItemViewModel(ResetOverridesActionResource.AllTabsOneTime),
            };

            SelectedResetOverrideAction = ResetOverridesActions.First();
            // Initial selection snapshot for the set comparison in ShowOnStartup and
            // OnOwnerActivated.
            elements = ViewElementQueries.GetSelectedElements(_uidocument).ToList();

            // Order matters: GetStandardFilter must fill CategoriesFilterSelectedItems before
            // RebuildCategories creates a filtered view, because CategoriesFilter reads that
            // dictionary for every category.
            ElementsOption = 1;
            GetStandardFilter();
            RebuildCategories();

            // Refreshes the tab when the user comes back to the window, e.g. after changing the active view.
            Owner.Activated += OnOwnerActivated;
            Owner.Closed += OnOwnerClosed;

            // For the preferences value of each parameter.
            var defaultPrefers = VisualizeSettings.Current.Preferences;
            VisualizeSettings.Current.Saturation = defaultPrefers.MinLightness;
            VisualizeSettings.Current.Lightness = defaultPrefers.MaxLightness;
            VisualizeSettings.Current.ApplyViewFill = _applyViewFill = defaultPrefers.VisualizeEdges;
            VisualizeSettings.Current.Gradient.DefaultColorRamp = _defaultColorRamp = defaultPrefers.SelectedEdgeColorRamp;
            ColorRamps = new ObservableCollection<ColorRamp>(defaultPrefers.ColorRamps);

            // SelectedColorRamp stays null when there are no ramps, and ExecuteColorRampChanged
            // then falls back to the default gradient.
            if (ColorRamps.Any())
            {
                SelectedColorRamp = ColorRamps.First();
            }

            // Collections is still empty here, so setting GradientColorsChecked does not touch
            // RandomizeEnabled.
            PreviewColorsChecked = true;
            GradientColorsChecked = false;
        }

        /// <summary>
        /// Only runs the base initialisation; none of the fields set by the other constructor
        /// (colorizer, categoryBuilder, Owner, lists) are filled, so the tab members below assume
        /// the full constructor.
        /// </summary>
        public VisualizeControlViewModel(UIDocument uidoc) : base(uidoc) { }

        #region Commands

        /// <summary>
        /// Each command getter builds a fresh CommandBase on every read, bound to the matching
        /// Execute method.
        /// </summary>
        public CommandBase ExportActionChangedCommand
        {
            get
            {
                return new CommandBase(ExecuteExportActionChanged, null);
            }
        }

        public CommandBase ColorRampChangedCommand
        {
            get
            {
                return new CommandBase(ExecuteColorRampChanged, null);
            }
        }

        public CommandBase<Window> ApplyColorsCommand
        {
            get
            {
                return new CommandBase<Window>(ExecuteApplyColors, null);
            }
        }

        public CommandBase<Window> ApplyToViewsCommand
        {
            get
            {
                return new CommandBase<Window>(ExecuteApplyToViews, null);
            }
        }

        public CommandBase CreateLegendCommand
        {
            get
            {
                return new CommandBase(CreateLegend, null);
            }
        }

        public CommandBase PreferencesCommand
        {
            get
            {
                return new CommandBase(ExecutePreferences, null);
            }
        }

        #endregion

        #region Properties

        public bool HideUncheckedCatsChecked
        {
            get { return _isHideUncheckedCatsChecked; }
            set
            {
                _isHideUncheckedCatsChecked = value;
                this.OnPropertyChanged(() => HideUncheckedCatsChecked, "HideUncheckedCatsChecked");
            }
        }

        public Dictionary<string, object> CategoriesFilterSource
        {
            get { return _categoriesFilterSource; }
            set
            {
                _categoriesFilterSource = value;
                this.OnPropertyChanged(() => CategoriesFilterSource, "CategoriesFilterSource");
            }
        }

        public Dictionary<string, object> CategoriesFilterSelectedItems
        {
            get { return _categoriesFilterSelectedItems; }
            set
            {
                _categoriesFilterSelectedItems = value;
                this.OnPropertyChanged(() => CategoriesFilterSelectedItems, "CategoriesFilterSelectedItems");
            }
        }

        /// <summary>
        /// Static, so every instance reads and writes the same tab index.
        /// </summary>
        internal static int CurrentTab
        {
            get { return _currentTab; }
            set { _currentTab = value; }
        }

        public string CategoriesSearchText
        {
            get { return _categoriesSearchText; }
            set
            {
                _categoriesSearchText = value;
                this.OnPropertyChanged(() => CategoriesSearchText, "CategoriesSearchText");
            }
        }

        public ICollectionView CategoriesView
        {
            get { return _categoriesView; }
            set
            {
                _categoriesView = value;
                this.OnPropertyChanged(() => CategoriesView, "CategoriesView");
            }
        }

        public ColorRamp SelectedColorRamp
        {
            get { return _selectedColorRamp; }
            set
            {
                _selectedColorRamp = value;
                this.OnPropertyChanged(() => SelectedColorRamp, "SelectedColorRamp");
            }
        }

        public ObservableCollection<ColorRamp> ColorRamps
        {
            get { return _colorRamps; }
            set
            {
                _colorRamps = value;
                this.OnPropertyChanged(() => ColorRamps, "ColorRamps");
            }
        }

        public ICollectionView ElementsCollections
        {
            get { return _elementsCollections; }
            set
            {
                _elementsCollections = value;
                this.OnPropertyChanged(() => ElementsCollections, "ElementsCollections");
            }
        }

        public ParameterViewModel SelectedParameter
        {
            get { return _selectedParameter; }
            set
            {
                _selectedParameter = value;
                this.OnPropertyChanged(() => SelectedParameter, "SelectedParameter");
            }
        }

        public ObservableCollection<ICategoryViewModel> Categories
        {
            get { return _categories; }
            set
            {
                _categories = value;
                this.OnPropertyChanged(() => Categories, "Categories");
            }
        }

        public int ElementsOption
        {
            get { return _elementsOption; }
            set
            {
                _elementsOption = value;
                OnPropertyChanged("ElementsOption");
            }
        }

        public string ElementsSearchText
        {
            get { return _elementsSearchText; }
            set
            {
                _elementsSearchText = value;
                this.OnPropertyChanged(() => ElementsSearchText, "ElementsSearchText");
            }
        }

        public bool AllCategoriesSelected
        {
            get { return _allCategoriesSelected; }
            set
            {
                _allCategoriesSelected = value;
                this.OnPropertyChanged(() => AllCategoriesSelected, "AllCategoriesSelected");
            }
        }

        public bool PreviewColorsChecked
        {
            get { return _isPreviewColorsChecked; }
            set
            {
                _isPreviewColorsChecked = value;
                this.OnPropertyChanged(() => PreviewColorsChecked, "PreviewColorsChecked");
            }
        }

        public bool GradientColorsChecked
        {
            get { return _isGradientColorsChecked; }
            set
            {
                _isGradientColorsChecked = value;

                // Randomizing is allowed only for standard colours, and only once rows exist; with
                // no rows the flag is left as it was.
                if (Collections != null && Collections.Count > 0)
                {
                    RandomizeEnabled = !value;
                }

                this.OnPropertyChanged(() => GradientColorsChecked, "GradientColorsChecked");
            }
        }

        public bool RandomizeEnabled
        {
            get { return _randomizeEnabled; }
            set
            {
                _randomizeEnabled = value;
                this.OnPropertyChanged(() => RandomizeEnabled, "RandomizeEnabled");
            }
        }

        public ObservableCollection<DropDownItemViewModel> ResetOverridesActions
        {
            get { return _resetOverridesActions; }
            set
            {
                _resetOverridesActions = value;
                this.OnPropertyChanged(() => ResetOverridesActions, "ResetOverridesActions");
            }
        }

        public DropDownItemViewModel SelectedResetOverrideAction
        {
            get { return _selectedResetOverrideAction; }
            set
            {
                _selectedResetOverrideAction = value;
                this.OnPropertyChanged(() => SelectedResetOverrideAction, "SelectedResetOverrideAction");
            }
        }

        public ObservableCollection<ElementsCollection> Collections
        {
            get { return _collections; }
            set
            {
                _collections = value;
                this.OnPropertyChanged(() => Collections, "Collections");
            }
        }

        public IList<ElementsCollection> SelectedCollections
        {
            get { return _selectedCollections; }
            set
            {
                _selectedCollections = value;
                this.OnPropertyChanged(() => SelectedCollections, "SelectedCollections");
            }
        }

        public string IsolateMenuItemLabel
        {
            get { return _isolateMenuItemLabel; }
            set
            {
                _isolateMenuItemLabel = value;
                this.OnPropertyChanged(() => IsolateMenuItemLabel, "IsolateMenuItemLabel");
            }
        }

        #endregion

        #region Bindable Commands

        [BindableMethod("SelectedResetOverrideActionChanged")]
        public void SelectedResetOverrideActionChanged()
        {
            // The chosen item is recognised by comparing its display text with the resource
            // strings.
            if (SelectedResetOverrideAction.Name == ResetOverridesActionResource.OwnTab)
            {
                ResetCurrentView();
            }
            else if (SelectedResetOverrideAction.Name == ResetOverridesActionResource.AllTabsOneTime)
            {
                ResetAllViews();
            }

            // Always returns to the "None" entry so the dropdown acts as a one-shot action menu.
            SelectedResetOverrideAction = ResetOverridesActions.First();
        }

        [BindableMethod("RefreshCategories")]
        public void RefreshCategories()
        {
            if (CategoriesView == null) return;
            // Re-evaluates the category view, which re-runs CategoriesFilter and updates each
            // category's FilterPassed.
            CollectionViewSource.GetDefaultView(CategoriesView).Refresh();
        }

        [BindableMethod("SelectAllCategories")]
        public void SelectAllCategories()
        {
            if (Categories == null)
            {
                return;
            }

            // Lazy query over categories the filter last marked visible, so hidden categories are
            // never checked or unchecked here.
            var categories = Categories.Where(c => c.FilterPassed);

            if (AllCategoriesSelected)
            {
                // Nothing is published when every visible category is already checked, so
                // listeners are not told about a non-change.
                if (categories.All(c => c.IsSelected))
                {
                    return;
                }

                foreach (var category in categories)
                {
                    if (!category.IsSelected)
                    {
                        category.IsSelected = true;
                    }
                }

                // Listeners receive a copy holding only the visible categories, not the full list.
                EventAggregator.Instance.Publish(new ObservableCollection<ICategoryViewModel>(categories), Context.VisualizeAllCatsSelected);
                return;
            }

            if (categories.All(c => !c.IsSelected))
            {
                return;
            }

            foreach (var category in categories)
            {
                if (category.IsSelected)
                {
                    category.IsSelected = false;
                }
            }

            // Clearing only sends a marker object; listeners learn the state from the context
            // alone.
            EventAggregator.Instance.Publish<object>(new object(), Context.VisualizeAllCatsUnselected);
        }

        [BindableMethod("CatsSearchTextChanged")]
        public void CatsSearchTextChanged(TreeView tv)
        {
            if (tv.ItemsSource == null) return;
            // Refreshing re-runs CategoriesFilter; the selection controls and status count are
            // then recomputed, with 0 meaning "count the visible rows again".
            CollectionViewSource.GetDefaultView(tv.ItemsSource).Refresh();
            ToggleSelectionControls();
            SetStatusCount(0);
        }

        #endregion

        /// <summary>
        /// Create Legend command.
        /// </summary>
        public void CreateLegend()
        {
            // Legend rows come from the selected, visible rows, ordered by Value and then by
            // parameter text.
            var elementsCollections = Collections.Where(x => x.IsSelected && x.IsVisible).OrderBy(e => e.SortingValue).ThenBy(c => c.ParameterValue).ToList();

            if (elementsCollections.Any())
            {
                var sortProperty = "Name";
                // Names of existing legend views are read through reflection on View.Name and
                // offered for update; the collector is lazy and is enumerated again when the
                // chosen legend is looked up in Update mode.
                var legendViews = new FilteredElementCollector(_document).OfClass(typeof(View)).Cast<View>().Where(view => view.ViewType == ViewType.Legend);
                var legendNames = legendViews.Select(view => (string)typeof(View).GetProperty(sortProperty).GetValue(view)).ToList();
                var createLegendDialog = new CreateLegendWindow(legendNames, true, Log.Instance);

                createLegendDialog.Owner = Owner;

                // Set before the dialog so that returning to the owner window skips one selection
                // refresh in OnOwnerActivated.
                isLegendCreated = true;

                if (createLegendDialog.ShowDialog() == true)
                {
                    var excelEngine = new ExcelEngine();

                    // Keeps only the dialog entries whose value text is "All".
                    var selectedItems = createLegendDialog.SelectedItems.Where(s => s.Value.ToString() == "All").ToList();

                    // Without parameter values, the legend keeps the first row of each category
                    // name. Example: ordered rows Walls/A, Walls/B, Doors/X become Walls/A and
                    // Doors/X.
                    if (!createLegendDialog.ItemizeInstancesChecked)
                    {
                        var collections = new List<ElementsCollection>();

                        foreach (var elementsCollect_ in elementsCollections.GroupBy(e => e.CategoryName))
                        {
                            collections.Add(elementsCollect_.First());
                        }

                        elementsCollections = collections;
                    }

                    TextStyleResult textStyleResult = createLegendDialog.TextStyleResult;

                    // Builds a workbook from the rows; the out workbook may be null, in which case
                    // there is nothing to draw.
                    LegendStyles2.BuildLegendWorkbook(elementsCollections, selectedItems, excelEngine, createLegendDialog.IsCustomTextStyle, textStyleResult.ContentFontSize, textStyleResult.TitleFontSize, out IWorkbook workbook);

                    ExcelImportOptions excelImportOptions = new ExcelImportOptions();

                    excelImportOptions.ViewScaleFactor = createLegendDialog.ViewScale;

                    List<DrawingInput> outputData = null;

                    if (workbook != null)
                    {
                        const string LegendWorksheetName = "Legend";

                        // Drawing inputs are read from the used range of the "Legend" sheet; the
                        // workbook is closed and the engine disposed before any drawing starts.
                        outputData = ProgressViewModel.PrepareExcelInput(workbook.Worksheets[LegendWorksheetName].UsedRange, excelImportOptions, _document);
                        workbook?.Close();
                    }

                    excelEngine.Dispose();

                    if (outputData != null)
                    {
                        View viewToUpdate = null;

                        // Text cells get EmptyValueColor when blank or whitespace and TextColor
                        // otherwise; cells with a null StringValue keep their colour.
                        foreach (var drawingInput in outputData)
                        {
                            if (drawingInput.Value != null)
                            {
                                drawingInput.SetFontColor(string.IsNullOrWhiteSpace(drawingInput.Value) ? textStyleResult.EmptyValueColor : textStyleResult.TextColor);
                            }
                        }

                        // Create draws a new legend (null target view); Update looks the chosen
                        // legend up by name and leaves the target null when no name matches.
                        switch (createLegendDialog.Mode)
                        {
                            case CreationMode.Create:

                                viewToUpdate = null;

                                break;
                            case CreationMode.Update:

                                viewToUpdate = legendViews.FirstOrDefault(x => x.Name == createLegendDialog.NewName);

                                break;
                        }

                        bool selection = createLegendDialog.IsCustomTextStyle;

                        // The cell size is truncated to an int for the progress window, which
                        // draws the inputs into the target legend.
                        var legendProgressWindow = new CreateLegendProgressWindow(_uidocument, createLegendDialog.Mode, viewToUpdate, (int)excelImportOptions.ViewScaleFactor, "OneFilter", selection, Log.Instance);

                        legendProgressWindow.DrawingInputs = outputData;
                        legendProgressWindow.ViewName = createLegendDialog.NewName;
                        legendProgressWindow.Owner = Owner;

                        _ = legendProgressWindow.ShowDialog();
                    }
                }
            }

            else
            {
                // Shown when no row is both selected and visible, including when the dialog was
                // never opened.
                ShowMessage.Show(Resources.NothingSelectedToApplyColorError, 250);
            }
        }

        /// <summary>
        /// Resets the overrides of the current view.
        /// </summary>
        private void ResetCurrentView()
        {
            // The progress window is built in reset mode (true) and, unlike ExecuteApplyColors,
            // gets no rows.
            var resetColorsDialog = new ApplyingColorProgressWindow(_uidocument, true);

            resetColorsDialog.Owner = Window.GetWindow(Owner);
            resetColorsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _ = resetColorsDialog.ShowDialog();
        }

        /// <summary>
        /// Resets all views.
        /// </summary>
        private void ResetAllViews()
        {
            // Reset mode for many views: no rows are passed, only the true flag.
            var resetViewsDialog = new ApplyToViewsWindow(_uidocument, null, true);

            resetViewsDialog.Owner = Owner;
            resetViewsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _ = resetViewsDialog.ShowDialog();
        }

        /// <summary>
        /// Preferences changed logic.
        /// </summary>
        /// <param name="visualizePreferences"></param>
        private void PreferencesChanged(VisualizePreferences visualizePreferences)
        {
            if (visualizePreferences == null) return;

            // Keeps the ramp chosen before the list is replaced, so the choice can be carried
            // over.
            var colorRampToBackup = SelectedColorRamp;
            ColorRamps = new ObservableCollection<ColorRamp>(visualizePreferences.ColorRamps);
            // Looks up the previous ramp object in the new list. The choice resolves in this
            // order: same name; null if the list is empty; same position when the old object is
            // found; otherwise the last ramp.
            var colorRampToBackupIndex = ColorRamps.IndexOf(SelectedColorRamp);

            if (colorRampToBackup != null && ColorRamps.Any(x => x.Name == colorRampToBackup.Name))
            {
                SelectedColorRamp = ColorRamps.First(x => x.Name == colorRampToBackup.Name);
            }

            else if (!ColorRamps.Any())
            {
                SelectedColorRamp = null;
            }

            else if (colorRampToBackupIndex != -1)
            {
                SelectedColorRamp = ColorRamps.ElementAt(colorRampToBackupIndex);
            }

            else
            {
                SelectedColorRamp = ColorRamps.Last();
            }

            // Within a tolerance of 1e-05 the values count as unchanged. Example: saturation 0.5
            // to 0.6 sets the flag, while 0.5 to 0.500001 does not.
            if (Math.Abs(VisualizeSettings.Current.Saturation - visualizePreferences.MinLightness) <= 1e-05 && Math.Abs(VisualizeSettings.Current.Lightness - visualizePreferences.MaxLightness) <= 1e-05)
            {
                _pushOrchPropBackup = false;
            }

            else
            {
                _pushOrchPropBackup = true;
            }

            VisualizeSettings.Current.Saturation = visualizePreferences.MinLightness;
            VisualizeSettings.Current.Lightness = visualizePreferences.MaxLightness;
            VisualizeSettings.Current.ApplyViewFill = _applyViewFill = visualizePreferences.VisualizeEdges;
            VisualizeSettings.Current.Gradient.DefaultColorRamp = visualizePreferences.SelectedEdgeColorRamp;
            // The whole preferences object is stored too, so the next tab instance starts from it.
            VisualizeSettings.Current.Preferences = visualizePreferences;

            // Standard colours are re-applied directly; in gradient mode the ramp is re-applied
            // first, and the colorizer is refreshed only when saturation or lightness moved.
            if (!GradientColorsChecked)
            {
                colorizer.ApplyLastRandomColorSet(Collections, _pushOrchPropBackup);
                return;
            }

            GradientColorsClicked();

            if (_pushOrchPropBackup)
            {
                colorizer.UpdateLightness();
            }
        }

        /// <summary>
        /// Selects the elements of the selected collections in the model.
        /// </summary>
        public void Select()
        {
            // Collects ids from every selected, visible row; group elements are taken as they are,
            // not expanded as in isolate.
            var elementIdsToSelect = new List<ElementId>();

            foreach (var collection in Collections.Where(c => c.IsSelected && c.IsVisible))
            {
                elementIdsToSelect.AddRange(collection.ContainedElements.Select(e => e.Id));
            }

            try
            {
                // With no ids, the tooltip is shown and the current model selection is left
                // untouched; API errors are reported instead of thrown.
                if (elementIdsToSelect.Count > 0)
                {
                    _uidocument.Selection.SetElementIds(elementIdsToSelect);
                }
                else
                {
                    ShowMessage.Show(Resources.EmptyCollectionIsolateError, Owner, 250);
                }
            }
            catch (Exception ex)
            {
                SelectionLabels.ShowException(ex);
            }
        }

        /// <summary>
        /// Gets the preferences window.
        /// </summary>
        private void ExecutePreferences()
        {
            // Tells OnOwnerActivated that the coming re-activation comes from this dialog and
            // should not trigger a scope refresh.
            _onRefreshingTab = true;

            // Current row colours are applied before the dialog opens; changes made in it come
            // back through PreferencesChanged.
            colorizer.UpdateAppliedColorSet(Collections);

            var preferencesDialog = new PreferencesWindow();

            preferencesDialog.Owner = Owner;
            preferencesDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The owner stops being topmost while the dialog is open; nothing here restores it.
            Owner.Topmost = false;

            _ = preferencesDialog.ShowDialog();
        }

        /// <summary>
        /// ColorRampChanged command & logic.
        /// </summary>
        private void ExecuteColorRampChanged()
        {
            // Without a ramp, the rows get the default gradient instead of a named one.
            if (SelectedColorRamp == null)
            {
                colorizer.ApplyDefaultGradient(Collections);
                return;
            }

            colorizer.ApplyColorRamp(SelectedColorRamp, Collections);
        }

        /// <summary>
        /// Apply color command & logic.
        /// </summary>
        /// <param name="wnd"></param>
        private void ExecuteApplyColors(Window wnd)
        {
            // Lazy query passed on as it stands; the dialog receives selected, visible rows, the
            // view-fill choice and the ramp captured in the constructor.
            var visualizeableCategories = Collections.Where(c => c.IsSelected && c.IsVisible);

            if (visualizeableCategories.Any())
            {
                var applyColorsDialog = new ApplyingColorProgressWindow(_uidocument, false);

                applyColorsDialog.Collections = visualizeableCategories;
                applyColorsDialog.Owner = wnd;
                applyColorsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                applyColorsDialog.VisualizeEdges = _applyViewFill;
                applyColorsDialog.SelectedEdgeColorRamp = _defaultColorRamp;

                _ = applyColorsDialog.ShowDialog();

                return;
            }

            ShowMessage.Show(Resources.NothingSelectedToApplyColorError, 250);
        }

        /// <summary>
        /// Apply colors to other views command & logic
        /// </summary>
        /// <param name="wnd"></param>
        private void ExecuteApplyToViews(Window wnd)
        {
            // Same selection rule as ExecuteApplyColors; the rows go to the multi-view dialog in
            // apply mode (false).
            var visualizeableCategories = Collections.Where(c => c.IsSelected && c.IsVisible);

            if (visualizeableCategories.Any())
            {
                var applyToViewsDialog = new ApplyToViewsWindow(_uidocument, visualizeableCategories, false);

                applyToViewsDialog.Owner = wnd;
                applyToViewsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                _ = applyToViewsDialog.ShowDialog();

                return;
            }

            ShowMessage.Show(Resources.NothingSelectedToApplyColorError, 250);
        }

        /// <summary>
        /// Enables the selection controls when there are visible collections.
        /// </summary>
        protected void ToggleSelectionControls()
        {
            // All five toolbar flags follow one rule: on only when at least one row is selected
            // and visible.
            if (Collections == null || !Collections.Any(c => c.IsSelected && c.IsVisible))
            {
                IsStatusCountActive = false;
                RandomizeEnabled = false;
                IsSearchBoxActive = false;
                SectionBoxEnabled = false;
                IsSelectionControlActive = false;
            }
            else
            {
                IsStatusCountActive = true;
                RandomizeEnabled = true;
                IsSearchBoxActive = true;
                SectionBoxEnabled = true;
                IsSelectionControlActive = true;
            }

            // Section box is also limited to 3D views, whatever the rows say.
            if (!SelectionLabels.IsActiveView3D(_uidocument))
            {
                SectionBoxEnabled = false;
            }
        }

        /// <summary>
        /// Handles section box command.
        /// </summary>
        /// <param name="wnd"></param>
        [BindableMethod("SectionBox")]
        public void SectionBox(Window wnd)
        {
            // Flattens the selected, visible rows into elements and hands them to the section box
            // external event with this window as owner.
            var elements = Collections.Where(c => c.IsSelected && c.IsVisible).SelectMany(e => e.ContainedElements).ToList();

            SectionBoxManager.ShowSectionBox("OneFilter", _uidocument, SectionBoxPluginOpened.FromPlugin, Log.Instance, elements, wnd);
        }

        /// <summary>
        /// Handles Isolate Highlighted Items Command
        /// </summary>
        /// <param name="owner"></param>
        [BindableMethod("Isolate")]
        public void Isolate(Window owner)
        {
            // The view is marked as isolated by this control before the ids are gathered.
            SelectionInfo.HasAlreadyApplied(ControlType.Visualize);

            List<ElementId> elementsToIsolate = GetElementsToIsolate();

            Isolate(owner, elementsToIsolate, ControlType.Visualize);
        }

        public List<ElementId> GetElementsToIsolate()
        {
            // Non-group elements give their own ids; groups are replaced by their member ids,
            // through nested groups as well (see GetGroupElementsIds).
            var elementIdsToSelect = Collections.Where(e => e.IsSelected && e.IsVisible).SelectMany(ele => ele.ContainedElements.Where(e => e is not Group).Select(e => e.Id)).ToList();

            elementIdsToSelect.AddRange(Collections.Where(e => e.IsSelected && e.IsVisible).SelectMany(ele => ele.ContainedElements.Where(e => e is Group).Cast<Group>().SelectMany(GetGroupElementsIds)));

            return elementIdsToSelect;
        }

        /// <summary>
        /// Isolate Menu flow operation
        /// </summary>
        public override void IsolationFinished()
        {
            // Called by the base class when isolation completes, so the isolate and section box
            // flags and the category list follow the new view state.
            ToggleIsolation();
        }

        /// <summary>
        /// Toggle between Isolate and Reset isolate.
        /// </summary>
        protected void ToggleIsolation()
        {
            // Outside 3D views, isolate and section box are off. In 3D with selected rows, the
            // isolate flag mirrors whether temporary hide/isolate is active. Otherwise the flag
            // keeps its value.
            if (!SelectionLabels.IsActiveView3D(_uidocument))
            {
                SectionBoxEnabled = false;
                IsolateChecked = false;
            }
            else if (Collections.Any(c => c.IsSelected && c.IsVisible))
            {
                if (_uidocument.ActiveView.IsTemporaryHideIsolateActive())
                {
                    IsolateChecked = true;
                }
                else
                {
                    IsolateChecked = false;
                }
            }

            // In active-view scope, the categories are rebuilt from the view (argument true) while
            // keeping checks by name. Example: Walls checked before stays checked; a newly listed
            // category starts unchecked.
            if (ElementsOption == 2)
            {
                var catsReset = categoryBuilder.GetCategoriesInActiveView(true);

                foreach (var catItem in catsReset)
                {
                    var currentCat = Categories.FirstOrDefault(c => c.Name == catItem.Name);

                    catItem.IsSelected = currentCat != null && currentCat.IsSelected;
                }

                Categories = new ObservableCollection<ICategoryViewModel>(catsReset.OrderBy(c => c.Name));
                CategoriesView = CollectionViewSource.GetDefaultView(Categories);
                CategoriesView.Filter += CategoriesFilter;
                CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Gives the base class the ids of the selected, visible rows; when there are none, a
        /// tooltip is shown and an empty list is returned.
        /// </summary>
        protected override List<ElementId> GetSelectedElements(Window wnd)
        {
            var elementsCollected = Collections.Where(c => c.IsSelected && c.IsVisible).SelectMany(ele => ele.ContainedElements.Select(e => e.Id)).ToList();

            if (elementsCollected.Count == 0)
            {
                ShowMessage.Show(Resources.EmptyCollectionIsolateError, Owner, 250);
                return elementsCollected;
            }

            // The model selection is cleared before the ids are returned.
            _uidocument.Selection.SetElementIds(new List<ElementId>());

            return elementsCollected;
        }

        /// <summary>
        /// Exports the visible collections with the selected export action.
        /// </summary>
        private void ExecuteExportActionChanged()
        {
            var visualizeableCategories = Collections.Where(c => c.IsSelected && c.IsVisible);

            // The two flags pick the format: Excel (false, false), CSV (true, false) and Google
            // Drive (false, true).
            switch (SelectedExportAction.Action)
            {
                case ExportAction.Excel:

                    _document.ExportToExcelWorkbook(visualizeableCategories, false, false);
                    break;

                case ExportAction.Csv:

                    _document.ExportToExcelWorkbook(visualizeableCategories, true, false);
                    break;

                case ExportAction.GoogleDrive:

                    _document.ExportToExcelWorkbook(visualizeableCategories, false, true);
                    break;

                case ExportAction.None:

                    break;
            }

            // Returning to the first entry lets the same export be chosen again as a new change.
            SelectedExportAction = ExportActions.First();
        }

        /// <summary>
        /// Handles random color command.
        /// </summary>
        [BindableMethod("Randomize")]
        public void Randomize(bool fromCommand = false)
        {
            // Without rows there is nothing to colour; saturation and lightness come from the
            // shared settings, and fromCommand is passed through.
            if (Collections == null)
            {
                return;
            }

            colorizer.Randomize(Collections, VisualizeSettings.Current.Saturation, VisualizeSettings.Current.Lightness, fromCommand);
        }

        /// <summary>
        /// Loads the categories of the elements passed from another tab.
        /// </summary>
        /// <param name="elements"></param>
        private void GetElementsFromOtherTab(IEnumerable<Element> elements)
        {
            // Switches to the handed-over scope (4) and builds categories only from the given
            // elements.
            ElementsOption = 4;
            var categories = categoryBuilder.GetCategoriesOfElements(elements);

            Categories = new ObservableCollection<ICategoryViewModel>(categories.OrderBy(vm => vm.Name));
            CategoriesView = CollectionViewSource.GetDefaultView(Categories);
            CategoriesView.Filter += CategoriesFilter;
            CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // Clears the existing rows and parameter, and expects Collections and
            // ElementsCollections to exist already.
            Collections.Clear();
            ElementsCollections.Refresh();
            SelectedParameter = null;

            // Every handed-over category starts checked and is announced as all selected.
            foreach (var category in Categories)
            {
                category.IsSelected = true;
            }

            AllCategoriesSelected = true;

            EventAggregator.Instance.Publish(Categories, Context.VisualizeAllCatsSelected);

            // Categories the builder could not resolve are listed in a reports dialog, one line
            // per name.
            if (categoryBuilder.UnsupportedCategories != null && categoryBuilder.UnsupportedCategories.Any())
            {
                var reportsDialog = new ReportsWindow(categoryBuilder.UnsupportedCategories.Select(category => new Report(category.Name, category.Name + Resources.NoElementWithCatMessage)));

                reportsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                reportsDialog.Owner = Owner;

                _ = reportsDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the standard discipline filter.
        /// </summary>
        internal void GetStandardFilter()
        {
            // Maps display names to filter values: "All" holds the string marker and each
            // discipline holds its enum number. A repeated display name would make Add throw.
            var elementsCollections = new Dictionary<string, object>();

            elementsCollections.Add(ElementsOptionResource.All, "All");

            foreach (var discipline in Enum.GetValues(typeof(Disciplines)).Cast<Disciplines>().ToList())
            {
                switch (discipline)
                {
                    case Disciplines.Architecture:
                        elementsCollections.Add(DisciplinesResource.Architectural, (int)discipline);
                        break;
                    case Disciplines.Structure:
                        elementsCollections.Add(DisciplinesResource.Structural, (int)discipline);
                        break;
                    case Disciplines.Electrical:
                        elementsCollections.Add(DisciplinesResource.Electrical, (int)discipline);
                        break;
                    case Disciplines.Mechanical:
                        elementsCollections.Add(DisciplinesResource.Mechanical, (int)discipline);
                        break;
                    case Disciplines.MEP:
                        elementsCollections.Add(ParametersResource.MEP, (int)discipline);
                        break;
                    case Disciplines.HVAC:
                        elementsCollections.Add(DisciplinesResource.HVAC, (int)discipline);
                        break;
                    case Disciplines.StructuralReinforcement:
                        elementsCollections.Add(DisciplinesResource.RebarDis, (int)discipline);
                        break;
                }
            }

            CategoriesFilterSource = elementsCollections;

            // The selected items start as a copy of the whole source, so every discipline passes
            // CategoriesFilter at first.
            CategoriesFilterSelectedItems = new Dictionary<string, object>(elementsCollections);
        }

        /// <summary>
        /// Category View filter
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        protected bool CategoriesFilter(object o)
        {
            var oc = o as ICategoryViewModel;

            if (oc == null)
            {
                return false;
            }

            // Turns the selected discipline numbers into strings and drops the "All" marker, which
            // is not numeric. Example: {All, 1, 3} gives {"1", "3"}, and a category listing "3"
            // passes. With only "All" selected the set is empty and every category fails.
            var childId = new List<string>();

            var selectedDisciplines = CategoriesFilterSelectedItems.Values.ToList();

            if (selectedDisciplines.Contains("All"))
            {
                selectedDisciplines.Remove("All");
            }

            foreach (var discipline in selectedDisciplines)
            {
                int disciplineId = Convert.ToInt32(discipline);
                childId.Add(disciplineId.ToString());
            }

            bool isVisible = oc.CategoryType.Any(d => childId.Contains(d));

            // Search text and the hide-unchecked option can only narrow what the discipline test
            // let through.
            if (isVisible && !string.IsNullOrEmpty(CategoriesSearchText))
            {
                isVisible = ContainsText(oc.Name, CategoriesSearchText);
            }

            if (isVisible && HideUncheckedCatsChecked)
            {
                isVisible = oc.IsSelected;
            }

            // Writes the result onto the category, because SelectAllCategories and other code read
            // FilterPassed instead of the view.
            oc.FilterPassed = isVisible;

            return isVisible;
        }

        [BindableMethod("ElementsOptionChanged")]
        public void ElementsOptionChanged()
        {
            // Clears the rows through this instance's own EmptyCategories subscription before the
            // categories change.
            EventAggregator.Instance.Publish<object>(new object(), Context.EmptyCategories);

            // Refreshes the selection snapshot and unchecks everything, so a new scope always
            // starts empty.
            elements = ViewElementQueries.GetSelectedElements(_uidocument).ToList();
            AllCategoriesSelected = false;

            foreach (var category in Categories)
            {
                category.IsSelected = false;
            }

            IEnumerable<Element> filter = null;

            // Only the selection scope passes elements on; RebuildCategories ignores the argument
            // for other options.
            if (ElementsOption == 3)
            {
                filter = ViewElementQueries.GetSelectedElements(_uidocument);
            }

            RebuildCategories(filter);

            ToggleSelectionControls();
            SetStatusCount(0);

            // Lets other listeners reset for the new scope after the categories have been rebuilt.
            EventAggregator.Instance.Publish<object>(new object(), Context.ResetCategoriesElementOptionChanged);
        }

        /// <summary>
        /// Clears the collections when there are no categories.
        /// </summary>
        private void ClearStatusMode(object parameter)
        {
            // Replaces the rows with an empty list and a new view; the new view has no filter or
            // sort until BuildCollections runs.
            Collections = new ObservableCollection<ElementsCollection>();
            ElementsCollections = CollectionViewSource.GetDefaultView(Collections);
            RandomizeEnabled = false;
        }

        /// <summary>
        /// Reset logic (the main window's reset on this tab)
        /// </summary>
        public void ResetVisualizeSettings(bool resetViewMode = true)
        {
            // Returns the tab to its initial state: no checks, all disciplines, empty search, no
            // rows or parameter, preview on and randomize off.
            foreach (var category in Categories)
            {
                category.IsSelected = false;
            }

            GetStandardFilter();

            CategoriesSearchText = "";

            Collections?.Clear();

            AllCategoriesSelected = false;
            SelectedParameter = null;

            ElementsCollections?.Refresh();

            PreviewColorsChecked = true;
            HideUncheckedCatsChecked = false;
            RandomizeEnabled = false;

            // With resetViewMode the scope becomes active view (2) by property only; the
            // categories are not rebuilt here.
            if (resetViewMode)
            {
                ElementsOption = 2;
            }

            // Tells the parameter side to clear its choice and filter as well.
            EventAggregator.Instance.Publish<object>(new object(), Context.ClearParameters);

            EventAggregator.Instance.Publish<object>(new object(), Context.ResetParamsFilter);
        }

        /// <summary>
        /// Handles parameter changed event
        /// </summary>
        /// <param name="parameter"></param>
        public void NotifyParmeterChange(ParameterViewModel parameter)
        {
            // A non-null parameter rebuilds the rows; randomizing is then allowed exactly when
            // rows exist, without checking gradient mode.
            SelectedParameter = parameter;

            if (SelectedParameter != null)
            {
                BuildCollections();

                if (Collections != null && Collections.Count > 0)
                {
                    RandomizeEnabled = true;
                }
                else
                {
                    RandomizeEnabled = false;
                }
            }
            else
            {
                // A null parameter leaves an empty, unfiltered row list.
                Collections = new ObservableCollection<ElementsCollection>();
                ElementsCollections = CollectionViewSource.GetDefaultView(Collections);
                RandomizeEnabled = false;
            }

            // Toolbar flags are always recomputed, whichever branch ran.
            ToggleSelectionControls();
        }

        /// <summary>
        /// Groups the elements of the selected categories by the value of the selected parameter.
        /// </summary>
        private void BuildCollections()
        {
            if (SelectedParameter == null)
            {
                return;
            }

            // Elements from all checked categories share one dictionary, so equal keys from
            // different types or categories end up in one row.
            var groupedElements = new Dictionary<CollectionKey, List<Element>>();

            foreach (var category in Categories.Where(c => c.IsSelected).OfType<CategoryViewModel>())
            {
                // Elements are handled per type id so that the type and its parameter list are
                // looked up once per type.
                var elementsByType = category.Elements.GroupBy(e => e.GetTypeId()).ToDictionary(g => g.Key, g => g.ToList());

                foreach (var typeElements in elementsByType)
                {
                    ElementType elementType = _document.GetElement(typeElements.Key) as ElementType;
                    // The first element's parameter list is searched for a definition matching the
                    // chosen one; the last match wins, and the chosen definition is kept when none
                    // matches.
                    List<Parameter> parameters = typeElements.Value.First().GetParameterList(false);
                    Definition definition = SelectedParameter.ParamDefiniton;

                    foreach (var parameter in parameters)
                    {
                        if (ParameterValues.IsSameDefinition(parameter.Definition, SelectedParameter.ParamDefiniton))
                        {
                            definition = parameter.Definition;
                        }
                    }

                    GroupElementsByValue(groupedElements, typeElements, elementType, definition, SelectedParameter.ParameterTypes);
                }
            }

            // Each distinct key becomes one row, holding all elements gathered under it.
            var collections = groupedElements.Select(g => new ElementsCollection(g.Key, g.Value)).ToList();

            Collections = new ObservableCollection<ElementsCollection>(collections);
            ElementsCollections = CollectionViewSource.GetDefaultView(Collections);
            ((ListCollectionView)ElementsCollections).CustomSort = new ElementsCollectionComparer(true);
            ElementsCollections.Filter = ApplyElementsFilter;

            // Re-applies the ramp when gradient mode is on, then refreshes the toolbar and status
            // count.
            ProcessColorStatus();
            ToggleSelectionControls();
            SetStatusCount(0);
        }

        internal static void GroupElementsByValue(Dictionary<CollectionKey, List<Element>> groupedElements, KeyValuePair<ElementId, List<Element>> typeElements, ElementType elementType, Definition definition, ParameterEnum parameterKind)
        {
            foreach (var element in typeElements.Value)
            {
                Parameter parameter;

                // Instance parameters are read from each element; type parameters from the element
                // type, or none when the type is null.
                if (parameterKind == ParameterEnum.Instance)
                {
                    parameter = element.get_Parameter(definition);
                }
                else
                {
                    parameter = elementType != null ? elementType.get_Parameter(definition) : null;
                }

                // The key holds category, type, family, value text, numeric value, parameter type
                // id and storage type. Example: two walls of one type with value "Level 1" share a
                // key, while a third with "Level 2" gets its own.
                var key = new CollectionKey();
                // The element's Category is dereferenced, so every element reaching here must have
                // a category.
                key.CategoryId = element.Category.Id.GetIdValue();
                key.TypeName = elementType?.Name ?? "N/A";
                key.FamilyName = elementType?.FamilyName ?? "N/A";
                // A missing parameter or empty text becomes "N/A", with numeric value 0 and
                // storage type None.
                key.ParameterValue = (parameter != null ? ParameterValues.GetValueText(parameter) : null) ?? "N/A";
                key.DoubleValue = parameter != null ? ParameterValues.GetNumericValue(parameter) : 0d;
                key.ParameterName = parameter?.GetTypeId().TypeId ?? "N/A";
                key.ParameterType = parameter != null ? parameter.StorageType : StorageType.None;

                // The first element with a key creates its list; later ones append to it.
                if (!groupedElements.ContainsKey(key))
                {
                    groupedElements.Add(key, new List<Element>());
                }

                groupedElements[key].Add(element);
            }
        }

        /// <summary>
        /// Rebuilds the categories for the current elements option.
        /// </summary>
        internal void RebuildCategories(IEnumerable<Element> elements = null)
        {
            IList<ICategoryViewModel> categories = null;

            // Option 1 lists project categories, 2 active-view categories (argument false), 3 the
            // categories of the given elements; other values leave the list null.
            switch (ElementsOption)
            {
                case 1:
                    categories = categoryBuilder.GetCategoriesInWholeModel();
                    break;
                case 2:
                    categories = categoryBuilder.GetCategoriesInActiveView(false);
                    break;
                case 3:
                    categories = categoryBuilder.GetCategoriesOfElements(elements);
                    break;
            }

            // The list is pre-sorted by Name and the view sorts by Name again.
            Categories = new ObservableCollection<ICategoryViewModel>(categories.OrderBy(c => c.Name));
            CategoriesView = CollectionViewSource.GetDefaultView(Categories);
            CategoriesView.Filter += CategoriesFilter;
            CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Elements collections view filter.
        /// </summary>
        internal bool ApplyElementsFilter(object o)
        {
            var collection = o as ElementsCollection;

            if (collection == null)
            {
                return false;
            }

            // With no search text every row is visible; otherwise a row stays visible when family,
            // value, type or category name contains the text.
            bool isVisible = true;

            if (!string.IsNullOrEmpty(ElementsSearchText))
            {
                isVisible = false;

                if (ContainsText(collection.FamilyName, ElementsSearchText) || ContainsText(collection.ParameterValue, ElementsSearchText) || ContainsText(collection.TypeName, ElementsSearchText) || ContainsText(collection.CategoryName, ElementsSearchText))
                {
                    isVisible = true;
                }
            }

            // The result is stored on the row, because selection, counts and actions all test
            // IsVisible.
            collection.IsVisible = isVisible;

            return isVisible;
        }

        /// <summary>
        /// Selects all elements in scene
        /// </summary>
        /// <param name="isSelected"></param>
        public void SelectAllElements(bool isSelected)
        {
            var totalElements = 0;

            // Only visible rows change state; the total passed on counts the elements of every
            // visible row, selected or not.
            foreach (var collection in Collections.Where(c => c.IsVisible))
            {
                collection.IsSelected = isSelected;
                totalElements += collection.InstanceCount;
            }

            ToggleSelectionControls();
            SetStatusCount(totalElements);
        }

        /// <summary>
        /// Handles search box serach text changed event.
        /// </summary>
        /// <param name="searchBox"></param>
        /// <param name="dg"></param>
        [BindableMethod("SearchTextChanged")]
        public void SearchTextChanged(WatermarkTextBox searchBox, DataGrid dg)
        {
            if (dg.ItemsSource == null) return;
            // Stores the text first, because the refresh re-runs ApplyElementsFilter, which reads
            // ElementsSearchText.
            ElementsSearchText = searchBox.Text;
            CollectionViewSource.GetDefaultView(dg.ItemsSource).Refresh();
            ToggleSelectionControls();
            SetStatusCount(0);
        }

        [BindableMethod("GradientColorsClicked")]
        public void GradientColorsClicked()
        {
            // Gradient mode re-applies the ramp; otherwise standard colours are applied without
            // the saturation or lightness refresh.
            if (GradientColorsChecked)
            {
                ExecuteColorRampChanged();
                return;
            }

            colorizer.ApplyLastRandomColorSet(Collections, false);
        }

        public void ProcessColorStatus()
        {
            if (GradientColorsChecked)
            {
                ExecuteColorRampChanged();
                return;
            }

            // Setting the property to false with rows present re-enables randomizing through its
            // setter.
            GradientColorsChecked = false;
        }

        [BindableMethod("MouseRightButtonDown")]
        public void MouseRightButtonDown(MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;

            // Walks up the visual tree from the clicked element; the flag is set only when a
            // DataGridRow is found.
            while (element != null)
            {
                if (element is DataGridRow)
                {
                    _isContextualRightButtonDown = true;
                    return;
                }

                element = VisualTreeHelper.GetParent(element);
            }
        }

        [BindableMethod("ContextMenuOpening")]
        public void ContextMenuOpening(ContextMenuEventArgs e, int count)
        {
            // The menu is suppressed when the right click was on a row and count is zero; the flag
            // is always cleared afterwards.
            if (_isContextualRightButtonDown && count == 0)
            {
                e.Handled = true;
            }

            _isContextualRightButtonDown = false;

            // When the view is no longer in temporary hide/isolate but the label still says reset,
            // both go back to isolate mode.
            if (!_document.ActiveView.IsTemporaryHideIsolateActive() && !_canIsolate)
            {
                _canIsolate = true;
                IsolateMenuItemLabel = Resources.IsolateMenuItem;
            }
        }

        /// <summary>
        /// Handles the CollectionSelected event.
        /// </summary>
        /// <param name="sender"></param>
        [BindableMethod("CollectionSelected")]
        public void CollectionSelected(object sender)
        {
            // The sender is the row checkbox; its row's state is copied onto every highlighted
            // row, so a multi-row check works as one click.
            var eCollection = ((CheckBox)sender).DataContext as ElementsCollection;

            foreach (var elementsCollection in SelectedCollections)
            {
                elementsCollection.IsSelected = eCollection.IsSelected;
            }

            int total = 0;

            // ApplyElementsFilter is used as the predicate, so it also refreshes each row's
            // IsVisible; the total sums every visible row.
            foreach (var collection in Collections.Where(c => ApplyElementsFilter(c)))
            {
                total += collection.InstanceCount;
            }

            ToggleSelectionControls();
            SetStatusCount(total);
        }

        /// <summary>
        /// Sets the status count text.
        /// </summary>
        public void SetStatusCount(int total = 0)
        {
            // Counts the elements of visible rows that are selected.
            int selected = 0;

            var visibleCollections = Collections.Where(c => c.IsVisible);

            foreach (var collection in visibleCollections)
            {
                if (collection.IsSelected)
                {
                    selected += collection.InstanceCount;
                }
            }

            // Zero means the caller gave no total, so it is summed from the visible rows. Example:
            // visible rows of 3, 5 and 2 elements with the 5 selected format as total 10, selected
            // 5.
            if (total == 0)
            {
                foreach (var collection in visibleCollections)
                {
                    total += collection.InstanceCount;
                }
            }

            StatusText = string.Format(Resources.StatusCountFormat, total, selected);
        }

        /// <summary>
        /// Refreshes current tab (the main window calls it on each visit to the tab).
        /// </summary>
        public void ShowOnStartup()
        {
            // Does nothing once the document is no longer valid.
            if (!_document.IsValidObject)
            {
                return;
            }

            View activeView = _uidocument.ActiveGraphicalView;

            // In selection scope, categories are rebuilt only when the selected ids differ as a
            // set from the snapshot, so the same selection in a new order changes nothing.
            if (ElementsOption == 3)
            {
                IList<Element> selElements = ViewElementQueries.GetSelectedElements(_uidocument).ToList();

                if (elements == null || !EnumerableExtensions.SetEquals(elements.Select(e => e.Id), selElements.Select(e => e.Id), new ElementIdEqualityComparer()))
                {
                    EventAggregator.Instance.Publish<object>(new object(), Context.ResetCategoriesElementOptionChanged);

                    elements = selElements;
                    AllCategoriesSelected = false;
                    Categories = new ObservableCollection<ICategoryViewModel>(categoryBuilder.GetCategoriesOfElements(selElements));
                    CategoriesView = CollectionViewSource.GetDefaultView(Categories);
                    CategoriesView.Filter += CategoriesFilter;
                    CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                    ToggleSelectionControls();
                    SetStatusCount(0);
                }

                // An empty selection clears the rows through EmptyCategories, whether or not it
                // changed.
                if (!selElements.Any())
                {
                    EventAggregator.Instance.Publish<object>(new object(), Context.EmptyCategories);
                }
            }
            else if (ElementsOption == 2)
            {
                // In active-view scope, a different view id triggers a full scope change.
                if (activeView.Id.GetIdValue() != viewId)
                {
                    ElementsOptionChanged();
                }
            }

            if (!SelectionLabels.IsActiveView3D(_uidocument))
            {
                SectionBoxEnabled = false;
            }

            // Stores the view id last, so the next call compares against this view.
            viewId = activeView.Id.GetIdValue();
        }

        /// <summary>
        /// Refreshes the tab when the owner window is activated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnOwnerActivated(object sender, EventArgs args)
        {
            try
            {
                var view = _document?.ActiveView;

                // Runs the scope checks only while the tab at index 3 is the selected one.
                if (view != null && CurrentTab == 3)
                {
                    View activeView;

                    // The UIDocument's active view can throw here, so the document's active view
                    // is used instead.
                    try
                    {
                        activeView = _uidocument.ActiveView;
                    }

                    catch (Exception)
                    {
                        activeView = _document.ActiveView;
                    }

                    // The selection check is skipped once after the preferences or legend dialogs;
                    // the later branches then clear the matching flag. Example: after a legend,
                    // isLegendCreated is true, this branch is skipped, and the last branch resets
                    // it.
                    if (ElementsOption == 3 && !_onRefreshingTab && !isLegendCreated)
                    {
                        IList<Element> elemnts = ViewElementQueries.GetSelectedElements(_uidocument).ToList();

                        if (elements == null || !EnumerableExtensions.SetEquals(elements.Select(e => e.Id), elemnts.Select(e => e.Id), new ElementIdEqualityComparer()))
                        {
                            EventAggregator.Instance.Publish<object>(new object(), Context.ResetCategoriesElementOptionChanged);

                            elements = elemnts;
                            AllCategoriesSelected = false;
                            Categories = new ObservableCollection<ICategoryViewModel>(categoryBuilder.GetCategoriesOfElements(elemnts));
                            CategoriesView = CollectionViewSource.GetDefaultView(Categories);
                            CategoriesView.Filter += CategoriesFilter;
                            CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                            ToggleSelectionControls();
                            SetStatusCount(0);
                        }

                        if (!elemnts.Any())
                        {
                            EventAggregator.Instance.Publish<object>(new object(), Context.EmptyCategories);
                        }
                    }
                    else if (ElementsOption == 2 && activeView.Id.GetIdValue() != viewId)
                    {
                        ElementsOptionChanged();
                        viewId = activeView.Id.GetIdValue();
                    }
                    else if (_onRefreshingTab)
                    {
                        _onRefreshingTab = false;
                    }
                    else if (isLegendCreated)
                    {
                        isLegendCreated = false;
                    }
                }

                if (!SelectionLabels.IsActiveView3D(_uidocument))
                {
                    SectionBoxEnabled = false;
                }
            }

            catch (Exception)
            {
                // Any failure detaches this handler, so activations stop refreshing until
                // ProfileChanged attaches it again.
                Owner.Activated -= OnOwnerActivated;
            }
        }

        /// <summary>
        /// Applies the colors of the current collections.
        /// </summary>
        internal void ApplyVisualizeSettings()
        {
            // Re-applies the current row colours.
            colorizer.UpdateAppliedColorSet(Collections);
        }

        private void OnOwnerClosed(object sender, EventArgs args)
        {
            // The category builder's cached lists are emptied when the owner window closes, which
            // ends its use by this instance.
            categoryBuilder.Reset();
        }

        [BindableMethod("ColorizeHighlightedItems")]
        public void ColorizeHighlightedItems(object selectedItems)
        {
            var rowCollections = new List<ElementsCollection>();

            // selectedItems is expected to be an IList of rows, such as a grid's SelectedItems.
            foreach (var item in selectedItems as System.Collections.IList)
            {
                var rowCollection = item as ElementsCollection;
                rowCollections.Add(rowCollection);
            }

            // With no rows at all the dialog is not opened.
            if (!_collections.Any())
            {
                return;
            }

            var colorizeDialog = new ColorizeRowWindow(rowCollections);

            colorizeDialog.Owner = Owner;

            _ = colorizeDialog.ShowDialog();

            // Colours are applied again after the dialog closes, whatever the user chose in it.
            colorizer.UpdateAppliedColorSet(Collections);
        }

        /// <summary>
        /// Show selected elements highlighted.
        /// </summary>
        [BindableMethod("ShowHighlightedItems")]
        public void ShowHighlightedItems(object selectedItems)
        {
            List<ElementId> elementIdsToSelect = new List<ElementId>();

            // Highlighted rows are selected in the model and brought into view.
            foreach (var item in selectedItems as System.Collections.IList)
            {
                var rowCollection = item as ElementsCollection;
                elementIdsToSelect.AddRange(rowCollection.ContainedElements.Select(e => e.Id));
            }

            try
            {
                if (elementIdsToSelect.Count > 0)
                {
                    _uidocument.Selection.SetElementIds(elementIdsToSelect);
                    _uidocument.ShowElements(elementIdsToSelect);
                }
            }
            catch (Exception ex)
            {
                SelectionLabels.ShowException(ex);
            }
        }

        /// <summary>
        /// Isolate selected elements.
        /// </summary>
        [BindableMethod("IsolateHighlightedItems")]
        public void IsolateHighlightedItems(object selectedItems)
        {
            // While _canIsolate is true the action isolates; otherwise it resets the temporary
            // isolation.
            if (_canIsolate)
            {
                // An existing temporary hide/isolate is switched off first, so the new isolation
                // starts from a full view.
                if (_document.ActiveView.IsTemporaryHideIsolateActive())
                {
                    _document.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                }

                var collection = selectedItems as System.Collections.IList;
                var elementIdsToSelect = new List<ElementId>();

                foreach (var item in collection)
                {
                    // Group ids are expanded into members and the ids of other elements are added
                    // directly, for each highlighted row.
                    elementIdsToSelect.AddRange((item as ElementsCollection).ContainedElements.Where(e => e is Group).Cast<Group>().SelectMany(GetGroupElementsIds));
                    elementIdsToSelect.AddRange((item as ElementsCollection).ContainedElements.Where(e => e is not Group).Select(e => e.Id));
                }

                // Unsupported ids are removed and announced; when nothing else is left, the list
                // is set to null and only the error is shown.
                var elementsInvisibleIds = elementIdsToSelect.Where(IsUnsupportedElement).ToList();
                elementIdsToSelect = elementIdsToSelect.Except(elementsInvisibleIds).ToList();
                var header_msg = "";

                if (elementsInvisibleIds.Count > 0)
                {
                    header_msg = string.Concat(header_msg, Resources.UnsupportedOneFilterElements, " ");

                    if (elementIdsToSelect.Count == 0)
                    {
                        elementIdsToSelect = null;
                    }
                }

                if (elementIdsToSelect != null && elementIdsToSelect.Count > 0)
                {
                    if (elementsInvisibleIds.Count > 0)
                    {
                        ShowMessage.Show(header_msg, Owner, 250);
                    }

                    // Isolation runs through the external event; TaskFinished is subscribed before
                    // Raise, and on completion it flips _canIsolate and the menu label.
                    var isolateCommand = new IsolateViewCommand();
                    isolateCommand.Elements = elementIdsToSelect;
                    GeneralFunction.RaiseEvent(RevitApplication.EventHandler, isolateCommand);
                    isolateCommand.TaskFinished += OnIsolationToggled;
                    RevitApplication.EventHandler.Raise();

                    return;
                }

                header_msg = string.Concat(header_msg, Resources.IsolateErrorMsg);
                ShowMessage.Show(header_msg, Owner, 250);

                return;
            }

            // Reset path: sends a disable-isolate command through the same external event and
            // handler.
            var disableCommand = new DisableTemporaryIsolateCommand();
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, disableCommand);
            disableCommand.TaskFinished += OnIsolationToggled;
            RevitApplication.EventHandler.Raise();
        }

        /// <summary>
        /// Gets the elements given group id.
        /// </summary>
        /// <param name="modelGroup"></param>
        protected List<ElementId> GetGroupElementsIds(Group modelGroup)
        {
            // Recursive: ids from nested groups come first, then the ids of direct members that
            // exist and have a category. Members that no longer resolve give null and are skipped
            // by both filters.
            List<ElementId> groupedElements = new List<ElementId>();
            var elementIdsGroup = modelGroup.GetMemberIds();

            groupedElements.AddRange(elementIdsGroup.Select(eId => _document.GetElement(eId)).Where(e => e is Group).Cast<Group>().SelectMany(GetGroupElementsIds));
            groupedElements.AddRange(elementIdsGroup.Select(eId => _document.GetElement(eId)).Where(element => element?.Category != null).Select(e => e.Id));

            return groupedElements;
        }

        private void OnIsolationToggled()
        {
            // Flips the mode after each finished isolate or reset, and the menu label follows it.
            _canIsolate = !_canIsolate;

            if (_canIsolate)
            {
                IsolateMenuItemLabel = Resources.IsolateMenuItem;
                return;
            }

            IsolateMenuItemLabel = Resources.ResetIsolateMenuItem;
        }

        [BindableMethod("SelectHighlightedItems")]
        public void SelectHighlightedItems(object selectedItems)
        {
            // Highlighted rows are selected in the model without changing the view.
            List<ElementId> elementIdsToSelect = new List<ElementId>();

            foreach (var item in selectedItems as System.Collections.IList)
            {
                var rowCollection = item as ElementsCollection;
                elementIdsToSelect.AddRange(rowCollection.ContainedElements.Select(e => e.Id));
            }

            try
            {
                if (elementIdsToSelect.Count > 0)
                {
                    _uidocument.Selection.SetElementIds(elementIdsToSelect);
                }
            }
            catch (Exception ex)
            {
                SelectionLabels.ShowException(ex);
            }
        }

        /// <summary>
        /// Applies a saved profile to the tab.
        /// </summary>
        public void ProfileChanged(ProfileTemplate profileInfo)
        {
            // Tracking wraps the profile application; the activation handler is detached so the
            // view and selection changes made here do not trigger a refresh.
            AlneNex.One.Utility.Tracker.ModuleTracker.PushMethodStart("OneFilter");
            Owner.Activated -= OnOwnerActivated;

            var templateInfo = profileInfo as VisualizeTemplateInfo;

            if (templateInfo != null)
            {
                int elementsOption = templateInfo.ElementsOption;
                // The scope control stays disabled while a Visualize profile is applied; only the
                // non-Visualize branch enables it again.
                IsElementsOptionEnabled = false;
                bool hasElements = false;
                var missingCategoryIds = new List<long>();

                // Handed-over scope: the saved elements are reloaded by id and passed through
                // GetElementsFromOtherTab; missing ids are reported.
                if (elementsOption == 4)
                {
                    var profileElements = GetElementsByIds(templateInfo.Elements);
                    GetElementsFromOtherTab(profileElements);
                    hasElements = profileElements.Any();
                }
                else
                {
                    bool switchView = false;

                    // Active-view scope asks the user when the saved view is missing or differs. A
                    // None result aborts (the activation handler is attached again and tracking
                    // ends), Yes switches views, and No keeps the current view.
                    if (elementsOption == 2)
                    {
                        View activeView = _uidocument.ActiveView;
                        Element profileView = _document.GetElement(new ElementId(templateInfo.ViewId));

                        if (profileView == null || activeView.Id.GetIdValue() != profileView.Id.GetIdValue())
                        {
                            var message = new ShowMessage(Resources.ProfileViewMismatchMessage, MessageBoxButtons.YesNo);
                            message.Owner = Owner;
                            _ = message.ShowDialog();

                            if (message.MessageResult == MessageBoxResult.None)
                            {
                                Owner.Activated += OnOwnerActivated;
                                AlneNex.One.Utility.Tracker.ModuleTracker.PushMethodEnd("OneFilter");
                                return;
                            }

                            if (message.MessageResult == MessageBoxResult.Yes)
                            {
                                switchView = true;
                            }
                        }
                    }

                    var categoryIds = templateInfo.SelectedCategories;

                    if (elementsOption == 2 & switchView)
                    {
                        var view = _document.GetElement(new ElementId(templateInfo.ViewId)) as View;

                        // When the saved view is gone, a warning is reported and hasElements stays
                        // false, so no categories or colours are restored.
                        if (view != null)
                        {
                            _uidocument.ActiveView = view;
                            hasElements = true;
                        }
                        else
                        {
                            ReportViewModel.Instance.Reports.Add(new OFReport { State = ReportStates.Warning, Message = string.Format(Resources.ProfileViewNotFound, templateInfo.ViewName) });
                        }
                    }
                    else if (elementsOption == 3)
                    {
                        // Selection scope restores the saved elements as the model selection, so
                        // ElementsOptionChanged below builds categories from them.
                        var profileElements = GetElementsByIds(templateInfo.Elements);
                        hasElements = profileElements.Any();
                        _uidocument.Selection.SetElementIds(profileElements.Select(e => e.Id).ToList());
                    }
                    else
                    {
                        // Project scope, and active view without a switch, always count as having
                        // elements.
                        hasElements = true;
                    }

                    // Sets 4 and then the saved option, which raises two change notifications
                    // before ElementsOptionChanged rebuilds the categories.
                    ElementsOption = 4;
                    ElementsOption = elementsOption;
                    ElementsOptionChanged();

                    if (hasElements)
                    {
                        // Saved categories found in the new list are checked; missing ones are
                        // reported and remembered so that their group colours are skipped.
                        Categories.Cast<CategoryViewModel>().Where(c => categoryIds.Contains(c.CategoryId)).ToList().ForEach(c => c.IsSelected = true);

                        foreach (long categoryId in categoryIds)
                        {
                            if (!Categories.Cast<CategoryViewModel>().Any(c => c.CategoryId == categoryId))
                            {
                                // The category id is cast to BuiltInCategory for the message text.
                                ReportViewModel.Instance.Reports.Add(new OFReport { State = ReportStates.Warning, Message = string.Format(Resources.ProfileCategoryNotFound, (BuiltInCategory)categoryId) });
                                missingCategoryIds.Add(categoryId);
                            }
                        }

                        var selectedCategories = Categories.Where(c => c.IsSelected);
                        // hasElements now means that at least one saved category was found and
                        // checked.
                        EventAggregator.Instance.Publish(new ObservableCollection<ICategoryViewModel>(selectedCategories), Context.VisualizeAllCatsSelected);
                        hasElements = selectedCategories.Any();
                    }
                }

                // SelectedParameter is read right after this message, so any parameter change it
                // causes must already have happened by then.
                EventAggregator.Instance.Publish<string>(templateInfo.SelectedParameter, Context.SetSelectedParameter);

                if (hasElements && SelectedParameter == null)
                {
                    if (templateInfo.SelectedParameter != null)
                    {
                        // The warning reads Colors[0], so a profile with a parameter name
                        // needs at least one group colour here.
                        ReportViewModel.Instance.Reports.Add(new OFReport { State = ReportStates.Warning, Message = string.Format(Resources.ProfileParameterNotFound, templateInfo.SelectedParameter, templateInfo.Colors[0].ParameterType) });
                    }
                }
                else if (hasElements)
                {
                    // Saved groups are matched by category, family and type name. Double values
                    // then match by number (row Value parsed from text, null as 0) and other types
                    // by text. Example: a saved 3.5 matches a row whose Value is "3.5".
                    foreach (var groupColor in templateInfo.Colors)
                    {
                        if (missingCategoryIds.Contains(groupColor.CategoryId))
                        {
                            continue;
                        }

                        var matchingCollections = Collections.Where(c => c.CategoryName == groupColor.CategoryName && c.FamilyName == groupColor.FamilyName && c.TypeName == groupColor.TypeName).ToList();

                        if (groupColor.ParameterType == StorageType.Double)
                        {
                            matchingCollections = matchingCollections.Where(c => (c.SortingValue == null ? 0d : double.Parse(c.SortingValue.ToString())) == groupColor.DoubleValue).ToList();
                        }
                        else
                        {
                            matchingCollections = matchingCollections.Where(c => c.ParameterValue == groupColor.ParameterValue).ToList();
                        }

                        if (matchingCollections.Count > 0)
                        {
                            // Matching rows take the saved colour and are recoloured at once; a
                            // group with no match is reported.
                            matchingCollections.ForEach(c => c.Color = groupColor.Color);
                            colorizer.UpdateAppliedColorSet(matchingCollections);
                        }
                        else
                        {
                            ReportViewModel.Instance.Reports.Add(new OFReport { State = ReportStates.Warning, Message = string.Format(Resources.ProfileGroupNotFound, $"{groupColor.CategoryName} {groupColor.FamilyName} {groupColor.TypeName} {groupColor.ParameterValue}") });
                        }
                    }
                }

                // Reports gathered during the whole call (missing elements, view, categories,
                // parameter or groups) are shown together and cleared when the window closes.
                var reports = ReportViewModel.Instance.Reports;

                if (reports != null && reports.Count > 0)
                {
                    string title = GetElementsOptionName(templateInfo.ElementsOption);

                    if (templateInfo.ElementsOption == 2)
                    {
                        // The active-view title also names the saved view.
                        title = string.Concat(title + Resources.ProfileReportTitleSuffix, ", ", templateInfo.ViewName + Resources.ProfileViewSuffix);
                    }
                    else
                    {
                        title = title + Resources.ProfileReportTitleSuffix;
                    }

                    var reportsDialog = new ProfileReportsWindow(ReportViewModel.Instance, title);
                    reportsDialog.Owner = Owner;
                    reportsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    reportsDialog.Closed += (sender, args) => ReportViewModel.Instance.Reports.Clear();

                    _ = reportsDialog.ShowDialog();
                }
            }
            else
            {
                // For other profile kinds the scope control is enabled again, and the handed-over
                // scope falls back to active view.
                int currentOption = ElementsOption;
                IsElementsOptionEnabled = true;
                ElementsOption = currentOption == 4 ? 2 : currentOption;
            }

            // Storing the current view id keeps the next activation from treating the profile's
            // view switch as a change.
            viewId = _uidocument.ActiveGraphicalView.Id.GetIdValue();
            Owner.Activated += OnOwnerActivated;
            AlneNex.One.Utility.Tracker.ModuleTracker.PushMethodEnd("OneFilter");
        }

        private string GetElementsOptionName(int elementsOption)
        {
            // Maps 1, 2 and 3 to their scope names; any other value is treated as elements from
            // other tabs.
            string name = "";

            if (elementsOption == 1)
            {
                name = Resources.EntireProjectOption;
            }
            else if (elementsOption == 2)
            {
                name = Resources.ActiveViewOption;
            }
            else if (elementsOption == 3)
            {
                name = Resources.SelectedElementsOption;
            }
            else
            {
                name = Resources.OtherTabsOption;
            }

            return name;
        }

        private List<Element> GetElementsByIds(List<long> elementIds)
        {
            var foundElements = new List<Element>();

            // Ids that no longer resolve are left out and reported as warnings.
            foreach (long elementId in elementIds)
            {
                Element element = _document.GetElement(new ElementId(elementId));

                if (element != null)
                {
                    foundElements.Add(element);
                }
                else
                {
                    ReportViewModel.Instance.Reports.Add(new OFReport { State = ReportStates.Warning, Message = string.Format(Resources.ProfileElementNotFound, elementId) });
                }
            }

            return foundElements;
        }

        /// <summary>
        /// Adding and saving a profile take the same snapshot of the tab.
        /// </summary>
        public VisualizeTemplateInfo AddProfile()
        {
            return CreateTemplateInfo();
        }

        public VisualizeTemplateInfo SaveProfile()
        {
            return CreateTemplateInfo();
        }

        private VisualizeTemplateInfo CreateTemplateInfo()
        {
            var templateInfo = new VisualizeTemplateInfo();
            // The saved data depends on scope. Option 4 keeps element ids of the checked
            // categories; the others keep category ids, plus view id and name for option 2, or
            // element ids of every listed category for option 3.
            templateInfo.ElementsOption = ElementsOption;

            var selectedCategories = Categories.Cast<CategoryViewModel>().Where(c => c.IsSelected);

            if (ElementsOption == 4)
            {
                templateInfo.Elements = selectedCategories.SelectMany(c => c.Elements).Select(e => e.Id.GetIdValue()).ToList();
            }
            else
            {
                templateInfo.SelectedCategories = selectedCategories.Select(c => c.CategoryId).ToList();

                if (ElementsOption == 2)
                {
                    templateInfo.ViewId = _uidocument.ActiveView.Id.GetIdValue();
                    templateInfo.ViewName = _uidocument.ActiveView.Name;
                }
                else if (ElementsOption == 3)
                {
                    templateInfo.Elements = Categories.Cast<CategoryViewModel>().SelectMany(c => c.Elements).Select(e => e.Id.GetIdValue()).ToList();
                }
            }

            // Every row is saved, visible or not, with its colour; ProfileChanged matches rows on
            // the same fields.
            if (SelectedParameter != null)
            {
                templateInfo.SelectedParameter = SelectedParameter.Name;
                templateInfo.Colors = new List<GroupColor>();

                foreach (var collection in Collections)
                {
                    var groupColor = new GroupColor();
                    groupColor.CategoryId = collection.CategoryId;
                    groupColor.ParameterValue = collection.ParameterValue;
                    groupColor.FamilyName = collection.FamilyName;
                    groupColor.TypeName = collection.TypeName;
                    groupColor.CategoryName = collection.CategoryName;
                    groupColor.ParameterType = collection.ParameterType;

                    // Double values are stored as numbers parsed from the row's Value text (null
                    // as 0), which is the form ProfileChanged compares against.
                    if (groupColor.ParameterType == StorageType.Double)
                    {
                        groupColor.DoubleValue = double.Parse(collection.SortingValue == null ? "0" : collection.SortingValue.ToString());
                    }

                    groupColor.Color = collection.Color;
                    templateInfo.Colors.Add(groupColor);
                }
            }

            return templateInfo;
        }
    }
}
