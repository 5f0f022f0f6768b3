/*
 * Backs the main add-in window: it loads saved visualization preferences, colors or clears
 * overrides on the chosen instances, and opens the legend, apply-to-views and reset dialogs. The
 * constructor subscribes to preference and rule broadcasts, copies the stored preferences into the
 * shared PreferencesManager, fills the reset dropdown and picks the starting state from the
 * current Revit selection. Legend creation and the apply actions first keep only instances whose
 * family color is not transparent; when none remain they show a message instead. Isolation
 * requests are queued on RevitTaskHandler and run when its external event is raised. A completion
 * callback then flips the isolate flag and label and refreshes the instance list.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.Utils;
using AlneNex.One.ReOrdering.Core.UserControls;
using AlneNex.Revit.SheetsAndViews;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;
using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;
using System.ComponentModel;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Windows;
using AlneNex.One.Commons.Utils;
using AlneNex.One.Commons.LegendUtil.Models;
using AlneNex.One.Commons.VisualizeFeature.UI.Windows;
using System;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using Support;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;
using ParameterInfo = AlneNex.One.ReOrdering.Core.Models.ParameterInfo;
using View = Autodesk.Revit.DB.View;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase
    {
        private bool previewColorsChecked;
        private readonly ColorHandler colorHandler;
        private ObservableCollection<ColorRamp> colorRamps;
        private ColorRamp selectedColorRamp;
        private ObservableCollection<DropDownItemViewModel> resetOverridesActions;
        private DropDownItemViewModel selectedResetOverrideAction;
        private string isolateMenuItemLabel;
        private bool familiesEnabled;
        private bool isSearchEnabled;
        private bool dataEntryEnabled;
        private bool isSortAscending;
        private bool isExpanded;
        private bool batchEnabled;
        private bool familyExpanded;
        private bool isGroupedByCategory;
        private bool isInstanceListVisible;
        private bool dataGridVisible;
        private IList selectedItems;
        private ObservableCollection<Instance> filteredInstancesList;
        private ObservableCollection<Instance> filteredInstances;
        private ObservableCollection<ParameterInfo> commonParametersList;
        private ParameterInfo selectedCommonParameter;
        private int selectedElementCount;
        private int elementCount;
        private bool isColorPreviewApplied;
        private bool isOverrideActive;
        private ICollectionView instancesView;
        private bool isDirty;
        private static ParameterInfo cachedParameter;
        private ObservableCollection<ParameterInfo> allCommonParameters;
        private NavigatorViewModel<InstanceCategory> categoryNavigator;
        private NavigatorViewModel<InstanceFamily> familyNavigator;
        private NavigatorViewModel<InstanceType> typeNavigator;
        private ObservableCollection<InstanceCategory> categories;
        private ObservableCollection<InstanceFamily> families;
        private ObservableCollection<InstanceType> types;
        private ObservableCollection<InstanceCategory> instanceCategories;
        private bool isLoading;
        private string lastSearchText;
        private string lastSelectedValue;
        /// <summary>
        /// True means the next isolate command will isolate the checked items; false means it will
        /// end the temporary isolation. MenuContextOpening and OnIsolateTaskFinished keep this in
        /// step with the active view.
        /// </summary>
        private bool isIsolated = true;
        private string expanderText = ">";
        private CurrentState currentState = CurrentState.WholeModel;
        private bool allowActiveView = true;
        private string defaultViewName = LangDictRO.Numbering;
        private bool? hasPendingChanges = false;
        /// <summary>
        /// Holds -1 until the constructor reads the active view's id.
        /// </summary>
        private long activeViewId = -1L;
        private bool canApply = true;
        private bool canReset = true;
        private string categoriesExpanderLabel = LangDictRO.SelectCategory;
        private string applyToViewsLabel = LangDictRO.SelectFamily;
        private string applyColorsLabel = LangDictRO.SelectType;


        /// <summary>
        /// The setup order matters: preferences and ramps are loaded before the navigators are
        /// built, and the selection check is read first so the later state choice uses the
        /// selection as it was when the window opened.
        /// </summary>
        public MainWindowViewModel(List<InstanceCategory> instanceCategories) : base()
        {
            EventAggregator.Instance.Subscribe<VisualizePreferences>(this, ApplyPreferences,
                Context.GlobalPreferencesChanged);
            EventAggregator.Instance.Subscribe<ObservableCollection<Rule>>(this, ApplyRules,
                Context.RulesUpdated);
            IsEnabled = true;
            colorHandler = new ColorHandler();
            // The active view id is captured once here; switching views later does not update this
            // field.
            activeViewId = AppState.ActiveUIDocument.ActiveView.Id.Value;
            var currentPreferences = PreferencesManager.Instance.LoadPreferences();
            PreferencesManager.Instance.MaterialColorsType = currentPreferences.MaterialColorsType;
            PreferencesManager.Instance.MaxLightness = currentPreferences.MaxLightness;
            // The chained assignment writes the same stored flag into both the shared
            // PreferencesManager and the local isColorPreviewApplied field.
            PreferencesManager.Instance.ApplyColorsToAllInstances =
                isColorPreviewApplied = currentPreferences.ApplyColorsToAllInstances;
            ColorRamps = new ObservableCollection<ColorRamp>(currentPreferences.ColorRamps);
            // With an empty ramp list, SelectedColorRamp stays null.
            if (ColorRamps.Any()) SelectedColorRamp = ColorRamps.First();
            InstanceCategories = new ObservableCollection<InstanceCategory>(instanceCategories);
            var anyElementSelected = AppState.ActiveUIDocument.Selection.GetElementIds().Count > 0;
            // Only the "this view" entry is explicitly enabled. The other two keep the
            // DropDownItemViewModel default.
            ResetOverridesActions = new ObservableCollection<DropDownItemViewModel>
            {
                new DropDownItemViewModel(LangDictRO.CurrentView) { IsEnabled = true },
                new DropDownItemViewModel(LangDictRO.ResetOverrides),
                new DropDownItemViewModel(LangDictRO.MultipleViews)
            };
            // Starting on the first entry means the dropdown opens on the action that
            // SelectedResetOverrideActionChanged treats as doing nothing.
            SelectedResetOverrideAction = ResetOverridesActions.First();
            BuildNavigators();
            ConfigureMenuItemVisibility();
            if (anyElementSelected)
            {
                // When elements are preselected, the category list is narrowed to the checked
                // categories, those holding the preselected elements.
                InstanceCategories = new ObservableCollection<InstanceCategory>(InstanceCategories?.Where(t => t.IsChecked));
                CurrentState = CurrentState.Selection;
            }
            else
            {
                CurrentState = CurrentState.ActiveView;
            }
        }

        private void OpenPreferences()
        {
            // Colors are loaded for the current instances before the modal dialog opens. The
            // dialog's result is not used afterwards.
            colorHandler.ApplyLastRandomColorSet(SelectedInstances);
            var preferencesWindow = new PreferencesWindow();
            preferencesWindow.Owner = Window;
            preferencesWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var doOnPreferencesSave = preferencesWindow.ShowDialog();
        }

        [BindableMethod("SelectedColorRampChanged")]
        public async Task SelectedColorRampChanged()
        {
            // All the work runs inside the Revit task helper so document changes happen in a valid
            // Revit context.
            GenericExternalEventInfo.Raise(async app =>
            {
                // Existing overrides are cleared on every selected instance first. Each ForEach
                // runs over a ToList snapshot of SelectedInstances.
                SelectedInstances.ToList().ForEach(t => t.ClearOverriddenGraphics(app.ActiveUIDocument.Document));
                if (PreviewColorsChecked)
                {
                    // The 300 ms pause separates the clear from the reapply. The reapply only
                    // happens when preview is checked; otherwise the instances are left uncolored.
                    await Task.Delay(300);
                    SelectedInstances.ToList().ForEach(t => t.ApplyOverride(app.ActiveUIDocument.Document));
                }

            });
        }

        public string IsolateMenuItemLabel
        {
            get { return isolateMenuItemLabel; }
            set
            {
                isolateMenuItemLabel = value;
                OnPropertyChanged(() => IsolateMenuItemLabel);
            }
        }

        #region private methods

        private void CreateLegend()
        {
            // An instance counts as colored only when its FamilyOverriddenColor is not
            // Transparent. Only those instances reach the legend.
            var instances = SelectedInstances.Where(t => t.Color != System.Windows.Media.Colors.Transparent).ToList();
            if (instances.Any())
            {
                // Sorting happens before the per-name de-duplication below, so each name keeps its
                // first entry in ColorableComparer order.
                instances.Sort(new ColorableComparer());
                var parameterName = "Name";

                // This query is deferred. It runs once for the names below and again if the Update
                // branch searches it by name.
                var legendViews = new FilteredElementCollector(AppState.ActiveUIDocument.Document)
                    .OfClass(typeof(View)).Cast<View>().Where(t => t.ViewType == ViewType.Legend);
                var legendNames = legendViews.Select(t => t.LookupParameter(parameterName).AsString()).ToList();
                // The existing legend names are handed to the dialog, which reports back a
                // creation mode, a legend name and its styling choices.
                var createLegendWindow = new CreateLegendWindow(legendNames, false, ReOrderingManager.Logger);
                createLegendWindow.Owner = Window;
                createLegendWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                var dialogResult = createLegendWindow.ShowDialog();
                if (dialogResult == true)
                {
                    ExcelEngine excelEngine = ExcelUtils.CreateExcelEngine();
                    // Only the dialog entries keyed "ExcelPseudonym" are copied into this list,
                    // and the list is what is passed on to the workbook.
                    var excelPseudonym = createLegendWindow.SelectedItems.Where(t => t.Key == "ExcelPseudonym").ToList();

                    List<Instance> sortedInstances = instances;
                    // Unless the dialog asks to itemize instances, only one instance per value is
                    // kept. For example, sorted instances A1, B1 and A2, where A1 and A2 share
                    // value "A", become A1 and B1, in that order, because GroupBy keeps
                    // first-occurrence order.
                    if (!createLegendWindow.ItemizeInstancesChecked)
                    {
                        var outPuts = new List<Instance>();
                        foreach (var item in instances.GroupBy(t => t.ParameterValue))
                        {
                            outPuts.Add(item.First());
                        }
                        sortedInstances = outPuts;
                    }

                    if (excelPseudonym.Any(t => t.Key == "CategoriesParameterValue"))
                    {
                        var item = excelPseudonym.FirstOrDefault(t => t.Key == "CategoriesParameterValue");
                        excelPseudonym.Remove(item);
                        excelPseudonym.Add(new KeyValuePair<string, object>("SortingValue", "SortingValue"));
                    }

                    TextStyleResult result = createLegendWindow.TextStyleResult;
                    // The workbook is built from the sorted instances, the header flag and the content
                    // and title font sizes of the dialog's text style result.
                    bool success = ExcelUtils.GetWorkbook(sortedInstances, excelPseudonym, excelEngine, createLegendWindow.IsCustomTextStyle, result.ContentFontSize, result.TitleFontSize, out var workbook);

                    ExcelImportOptions importOptions = ExcelUtils.ConstructImportOptions();
                    importOptions.ViewScaleFactor = createLegendWindow.ViewScale;

                    // Without a workbook there is nothing to draw. Otherwise the drawing inputs are
                    // built from the used range of the "Legend" worksheet.
                    List<DrawingInput> drawingInputs = null;
                    if (workbook != null)
                    {
                        drawingInputs = ProgressViewModel.PrepareExcelInput(workbook.Worksheets["Legend"].UsedRange, importOptions, AppState.ActiveUIDocument.Document);
                        // The workbook is closed before the engine that created it is disposed
                        // below.
                        workbook.Close();
                    }

                    excelEngine.Dispose();

                    if (drawingInputs != null)
                    {
                        foreach (DrawingInput item in drawingInputs)
                        {
                            if (item.CellFont != null)
                            {
                                // Each input with a font takes its text style from the dialog
                                // result: the title style in the first row, the content style
                                // below it.
                                item.TextStyleId = item.RowIndex == 1 ? result.TitleTextStyleId : result.ContentTextStyleId;
                            }
                        }

                        View view = AppState.ActiveUIDocument.ActiveView;
                        // Create draws into the active view. Update uses the legend whose Name
                        // matches the dialog's legend name, and gets null when none matches.
                        switch (createLegendWindow.Mode)
                        {
                            case CreationMode.Create:
                                view = AppState.ActiveUIDocument.ActiveView;
                                break;
                            case CreationMode.Update:
                                view = legendViews.FirstOrDefault(t => t.LookupParameter(parameterName).AsString() == createLegendWindow.NewName);
                                break;
                        }
                        var completeRibbonMode = createLegendWindow.IsCustomTextStyle;
                        // The progress window is shown modeless, unlike the other dialogs here, so
                        // the method returns while the legend is being drawn.
                        CreateLegendProgressWindow window = new CreateLegendProgressWindow(AppState.ActiveUIDocument, createLegendWindow.Mode,
                            view, createLegendWindow.ViewScale, "ReOrdering", completeRibbonMode, ReOrderingManager.Logger);
                        window.DrawingInputs = drawingInputs;
                        window.ViewName = createLegendWindow.NewName;
                        window.Owner = Window;
                        window.Show();
                    }
                }
            }
            else
            {
                // An empty selection asks the user to pick instances. A non-empty selection with
                // no colored instance reports that a legend cannot be made.
                ShowMessage.Show(
                    SelectedInstances?.Count == 0
                        ? LangDictRO.PleaseSelectAtLeastOneInstanceCreateLegend
                        : LangDictRO.PleaseSelectAtLeastOneElementCreateLegend, Window, 250);
            }
        }

        private void ApplyToViews()
        {
            // The filter is a deferred query, so Configure receives the lazily evaluated sequence,
            // not a copy.
            var instances = SelectedInstances.Where(t => t.Color != System.Windows.Media.Colors.Transparent);
            if (instances.Any())
            {
                // The window comes from the DI container, so each call gets whatever instance the
                // container provides.
                var applyToViewsWindow = ContainerHolder.Container.GetService<IApplyToViewsWindow>(false);
                applyToViewsWindow.Owner = Window;
                applyToViewsWindow.Instances = instances;
                applyToViewsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                var dialogResult = applyToViewsWindow.ShowDialog();
            }
            else
            {
                // Same message choice as the legend path, except a non-empty but uncolored
                // selection asks for colors to be set first.
                ShowMessage.Show(
                    SelectedInstances?.Count == 0
                        ? LangDictRO.PleaseSelectAtLeastOneInstanceApplyColors
                        : LangDictRO.PleaseSelectAtLeastOneElementApplyColors, Window, 250);
            }
        }

        private void ApplyColorsToViews()
        {
            var instances = SelectedInstances.Where(t => t.Color != System.Windows.Media.Colors.Transparent);
            if (instances.Any())
            {
                var window = ContainerHolder.Container.GetService<IApplyColorToViewsProgress>(false);
                window.Instances = instances;
                // The owner is the main window, the root of the owner window chain.
                window.Owner = Window;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Edges are coloured as the current preferences say.
                window.VisualizeEdges = PreferencesManager.Instance.VisualizeEdges;
                window.Apply();
            }
            else
            {
                ShowMessage.Show(
                    SelectedInstances?.Count == 0
                        ? LangDictRO.PleaseSelectAtLeastOneInstanceApplyColors
                        : LangDictRO.PleaseSelectAtLeastOneElementApplyColors, Window, 250);
            }
        }

        private void ResetOverrides()
        {
            // The same progress window as the apply path is reused in reset mode. It receives no
            // instances and runs immediately.
            var applyProgressWindow = ContainerHolder.Container.GetService<IApplyColorToViewsProgress>(false);
            applyProgressWindow.IsReset = true;
            applyProgressWindow.Owner = Window;
            applyProgressWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            applyProgressWindow.Apply();
        }

        private void ShowApplyToViewsWindow()
        {
            var applyToViewsWindow = ContainerHolder.Container.GetService<IApplyToViewsWindow>(false);
            applyToViewsWindow.Owner = Window;
            // The reset flag puts the dialog in reset mode instead of apply mode, and it is
            // shown modally.
            applyToViewsWindow.IsReset = true;
            applyToViewsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            applyToViewsWindow.ShowDialog();

        }

        [BindableMethod("SelectedResetOverrideActionChanged")]
        public void SelectedResetOverrideActionChanged()
        {
            // The choice is identified by comparing its Name with the localized labels. The "this
            // view" entry matches neither branch and does nothing.
            var action = SelectedResetOverrideAction.Name;
            if (action.Equals(LangDictRO.ResetOverrides))
            {
                ResetOverrides();
            }
            else if (action.Equals(LangDictRO.MultipleViews))
            {
                ShowApplyToViewsWindow();
            }
            // The selection always snaps back to the first entry, so the same action can be picked
            // again later.
            SelectedResetOverrideAction = ResetOverridesActions.First();
        }

        /// <summary>
        /// These expression-bodied properties build a new CommandBase on every read, all gated by
        /// Execute.CanExecute.
        /// </summary>
        public CommandBase ConfigureCommand => new CommandBase(OpenPreferences, CanCommandExecute);
        public CommandBase ApplyColorsCommand => new CommandBase(ApplyColorsToViews, CanCommandExecute);
        public CommandBase ApplyToViewsCommand => new CommandBase(ApplyToViews, CanCommandExecute);
        public CommandBase CreateLegendCommand => new CommandBase(CreateLegend, CanCommandExecute);
        public CommandBase ResetOverridesCommand => new CommandBase(ResetOverrides, CanCommandExecute);

        #endregion

        #region ViewProperties

        public ObservableCollection<DropDownItemViewModel> ResetOverridesActions
        {
            get { return resetOverridesActions; }
            set
            {
                resetOverridesActions = value;
                OnPropertyChanged(() => ResetOverridesActions);
            }
        }

        public DropDownItemViewModel SelectedResetOverrideAction
        {
            get { return selectedResetOverrideAction; }
            set
            {
                selectedResetOverrideAction = value;
                OnPropertyChanged(() => SelectedResetOverrideAction);
            }
        }

        public ObservableCollection<ColorRamp> ColorRamps
        {
            get
            { return colorRamps; }
            set
            {
                // Assigning the same collection reference raises no change notification; the same
                // reference check guards SelectedColorRamp and PreviewColorsChecked.
                if (colorRamps == value) return;
                colorRamps = value;
                OnPropertyChanged(() => ColorRamps);
            }
        }

        public ColorRamp SelectedColorRamp
        {
            get { return selectedColorRamp; }
            set
            {
                if (selectedColorRamp == value) return;
                selectedColorRamp = value;
                OnPropertyChanged(() => SelectedColorRamp);
            }
        }

        public bool PreviewColorsChecked
        {
            get { return previewColorsChecked; }
            set
            {
                if (previewColorsChecked == value) return;
                previewColorsChecked = value;
                OnPropertyChanged(() => PreviewColorsChecked);
            }
        }

        #endregion

        #region private methods

        [BindableMethod("MenuContextOpening")]
        public void MenuContextOpening(ContextMenuEventArgs e)
        {
            // Marking the event handled stops the WPF context menu from opening when no rows are
            // highlighted.
            if (SelectedItems == null || SelectedItems.Count == 0)
            {
                e.Handled = true;
                return;
            }
            // The label and flag follow the view's real temporary hide/isolate state each time the
            // menu opens, so changes made outside the add-in are picked up.
            if (AppState.ActiveUIDocument.ActiveView.IsTemporaryHideIsolateActive())
            {
                IsolateMenuItemLabel = LangDictCommon.UnisolateHighlightedElements;
                isIsolated = false;
            }
            else
            {
                IsolateMenuItemLabel = LangDictCommon.IsolateHighlightedElements;
                isIsolated = true;
            }

        }

        [BindableMethod("IsolateHighlightedItems")]
        public void IsolateHighlightedItems()
        {
            if (isIsolated)
            {
                // Only highlighted rows whose Checked flag is set are isolated. Highlighted but
                // unchecked rows are left out.
                var ids = SelectedItems.Cast<Instance>().Where(t => t.IsSelected).Select(t => t.Element.Id).ToList();
                var hideHighlightRequest = new TempIsolateEvent();
                hideHighlightRequest.lstEles = ids.ToList();
                hideHighlightRequest.isIsolate = true;
                hideHighlightRequest.TaskFinished += OnIsolateTaskFinished;
                // The request is queued first and then the external event is raised, so Revit runs
                // it later on its own thread; the completion handler fires only when the task
                // finishes.
                RevitController.Instance.ExternalEventManager.AddRequest(hideHighlightRequest);
                RevitController.Instance.ExternalEvent.Raise();
            }
            else
            {
                // Ending isolation needs no element ids; isIsolate set to false alone tells the task
                // to clear the temporary isolation.
                var hideHighlightRequest = new TempIsolateEvent();
                hideHighlightRequest.isIsolate = false;
                hideHighlightRequest.TaskFinished += OnIsolateTaskFinished;
                RevitController.Instance.ExternalEventManager.AddRequest(hideHighlightRequest);
                RevitController.Instance.ExternalEvent.Raise();
            }
        }

        private void OnIsolateTaskFinished()
        {
            // The flag flips only after Revit reports completion. For example, with no isolation
            // active, isIsolated is true, the command isolates, and this handler sets it to false
            // and shows the disable label.
            isIsolated = !isIsolated;
            if (isIsolated)
            {
                IsolateMenuItemLabel = LangDictCommon.IsolateHighlightedElements;
            }
            else
            {
                IsolateMenuItemLabel = LangDictCommon.UnisolateHighlightedElements;
            }

            // The instance list is refreshed after every isolate or restore so it matches what the
            // view now shows.
            RefreshInstances();
        }

        #endregion
    }
}
