/*
 * Hosts the tabbed filter window and routes its shared buttons and profile bars to the control
 * behind each tab. The constructor builds the Filter and Rules & Sets controls at once, and the
 * Contains control too when the document check allows it. The Selections, Rule Filters, Visualize
 * and Levels controls are created only the first time their tab is selected. Apply and Reset
 * switch on MainTabControl.SelectedIndex, so the tab order in the markup must match those cases.
 * Window_Loaded wires four profile bars to their controls, activation flags refresh the filter
 * after the user returns from the model, and unloading clears the checked state held in static
 * lists.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Profiles;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using Document = Autodesk.Revit.DB.Document;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Controls;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using AlneNex.One.OneFilter.UI.Controls;
using TwoLevel;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using Autodesk.Revit.DB;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Controls;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Enums;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.ContainsFeature.UI.Controls;
using Support;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Utils.CommonUtils;

namespace AlneNex.One.OneFilter.UI.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
public partial class UI_MainWindow : AlneNexWindow
    {

        /// <summary>
        /// Process-wide slot for a window instance, read and written only through
        /// CurrentMainWindow.
        /// </summary>
        private static UI_MainWindow currentMainWindow;

        public static UI_MainWindow CurrentMainWindow
        {
            get { return currentMainWindow; }
            set { currentMainWindow = value ; }
        }

        private readonly Document doc;
        private readonly UIDocument uiDoc;
        /// <summary>
        /// Set on every Deactivated event and cleared by Window_Activated once the filter move has
        /// run again, so that work is redone only after focus has been elsewhere.
        /// </summary>
        private bool _isAppAffected = false;


        /// <summary>
        /// Rule Filters tab control, created the first time tab index 5 is selected.
        /// </summary>
        private SelectionsAndRuleFiltersControl selectionsRules;
        /// <summary>
        /// Selections tab control, created the first time tab index 4 is selected.
        /// </summary>
        internal SelectionsAndRuleFiltersControl SelectionsControl;
        /// <summary>
        /// Stays null when the constructor's document check skips it, until SetContains creates it.
        /// </summary>
        internal ContainsControl ContainsControl;
        /// <summary>
        /// Created by SetVisualize when tab 3 or tab 6 is first opened.
        /// </summary>
        internal VisualizeControl VisualizeControl;
        /// <summary>
        /// Levels tab control, created the first time tab index 6 is selected.
        /// </summary>
        internal TwoLevelUI LevelControl;
        internal readonly FilterControl FilterControl;
        internal RulesAndSetsControl RulesAndSetsControl;

        /// <summary>
        /// True until the first Activated event, so the activation that comes with opening the
        /// window does not trigger a filter refresh.
        /// </summary>
        private bool init = true;

        /// <summary>
        /// Logs the start and end of a step of the window (its type and method name) to the filter log.
        /// </summary>
        private void tracker(Type type, string methodName) => Logger.LogEvent($"{type?.Name}.{methodName}");


        /// <summary>
        /// The preselected elements reach FilterControl only when selectedTabIndex is 0. For
        /// example, with selectedTabIndex 2 the Filter tab starts with an empty list.
        /// </summary>
        public UI_MainWindow(UIDocument uiDoc, List<ElementId> elements , int selectedTabIndex = 0)
        {
            this.tracker(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            this.uiDoc = uiDoc;
            this.doc = uiDoc.Document;
            // Must run before the tab items and ProgressBar are used, because they are named
            // elements created by the markup.
            InitializeComponent();
            DataContext = new ViewModels.MainWindowViewModel(this,uiDoc);
            this.Resources.MergedDictionaries.Add(CommonResources.GetMergedDictionaryResource());
            this.Title = string.Concat(AlneNexApplication.GetVersion() ?? "");
            FilterControl = new FilterControl(uiDoc, selectedTabIndex==0?elements:new List<ElementId>(), this);
            FilterTab.Content = FilterControl;
            RulesAndSetsControl = new RulesAndSetsControl(uiDoc, this);
            RulesTab.Content = RulesAndSetsControl;
            // The Contains tab gets content only when doc.ContainsElectricalOrPlumbingElements()
            // returns false. Otherwise ContainsControl stays null and the tab is left empty and
            // hidden, so the Activated and Loaded steps that check the tab's visibility skip it.
            if (!doc.ContainsElectricalOrPlumbingElements())
            {
                ContainsControl = new ContainsControl(uiDoc, this);
                ContainsControl.ProgressBarInit(ProgressBar);
                ContainsTab.Content = ContainsControl;
            }
            else
            {
                ContainsTab.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The category and filter lists are static, so they are created empty only when the
            // category list has never been set. Later windows keep whatever the lists already
            // hold.
            if (FilterProfile.CategoriesForProfiles == null)
            {
                FilterProfile.FiltersForProfile = new System.Collections.Generic.List<TemPlateInfo>();
                FilterProfile.CategoriesForProfiles = new System.Collections.Generic.List<CategoryCollection>();
            }

            Title = $"{OneFilter.Core.Config.Application.Name} {AlneNexApplication.GetVersion()}";
            this.SetWindowIconAccordingToVersion();
            this.tracker(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Forwards to FilterControl.RefreshSelection (a forced view or selection change). The same
        /// call with (false, false) is how activation and tabs 0 and 1 refresh the Filter tab.
        /// </summary>
        internal void SetFilterFlags(bool isAddFilter , bool isContains)
        {
            FilterControl.RefreshSelection(isAddFilter,isContains);
        }



        /// <summary>
        /// Reads the element ids checked in the Rules &amp; Sets tab.
        /// </summary>
        internal List<ElementId> GetRuleElements()
        {
            return RulesAndSetsControl.GetCheckedElementIds();
            
        }

        /// <summary>
        /// When nothing is collected, it shows a message worded for saving or for applying and
        /// returns the empty list, so callers must check Count themselves. When applying, it clears
        /// the current model selection before returning the ids.
        /// </summary>
        internal List<ElementId> GetValidatedElements(bool isSaveFilter)
        {
            List<ElementId> elements = CollectCheckedElements();
            if(elements.Count == 0)
            {
                ShowMessage.Show(
                    isSaveFilter
                    ? "Please select at least one save filter."
                    : "Please select at least one element to apply Selection.", this, 250d);
                return elements;
            }
            
            if (!isSaveFilter)
            {
                uiDoc.Selection.SetElementIds(new List<ElementId>());
            }
            
           return elements;
        }
        /// <summary>
        /// Builds the list from every CustomItem row in the Filter grid, adding the ids
        /// FilterControl gives for that row. The scope passed is whether the Active View or the
        /// Current Selection radio is checked. Rows that are not CustomItem add nothing.
        /// </summary>
        internal List<ElementId> CollectCheckedElements()
        {
            List<ElementId> selectedElementIds = new List<ElementId>();
            foreach (var item in FilterControl.ElementsGrid.Items)
            {
                CustomItem _custom_item = item as CustomItem;
               

                if(_custom_item != null)
                    selectedElementIds.AddRange(
                        FilterControl.GetSelectedElementIdsFromCustomItem(_custom_item,FilterControl.ActiveViewRadio.IsChecked == true,FilterControl.CurrentSelectionRadio.IsChecked == true));

            }

            return selectedElementIds;
        }
        /// <summary>
        /// An index of -1 means no tab is selected. Tab 0 refreshes the Filter radios, and every
        /// other index refreshes the Rules &amp; Sets commands, each using one license check.
        /// </summary>
        internal void RefreshActiveTab()
        {
            if (MainTabControl.SelectedIndex == -1)
                return;

            var isLicenseValid = this.IsLicenseValid();
            switch (MainTabControl.SelectedIndex)
            {
                case 0:
                    FilterControl.ApplyRadioState(isLicenseValid);
                    break;
                default:
                    RulesAndSetsControl.SetCommands(isLicenseValid);
                    break;
            }
        }

        /// <summary>
        /// ContainsControl.UpdateMep runs only while the Contains tab is visible. After the first
        /// activation, a return from another window re-runs the filter move when an active view
        /// exists. With no active view the flag stays set, so the next activation tries again.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
          
            if (ContainsTab.Visibility == System.Windows.Visibility.Visible)
                ContainsControl.UpdateMep();
          

            if (!init)
            {
                if (_isAppAffected)
                {
                    if (uiDoc.ActiveView != null)
                    {
                        FilterControl.RefreshSelection(false, false);
                        _isAppAffected = false;
                    }
                }
            }
            init = false;
        }
        // Event handler for Window Deactivated
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Any loss of focus, such as clicking into the model, marks the Filter tab as needing
            // a refresh.
            _isAppAffected = true;
        }
        /// <summary>
        /// Loads the stored settings of each profile bar and then subscribes to its change, add and
        /// save events. The validator and events are attached after loading.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.tracker(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // Switches the shared design to dark mode before the profile bars are filled.
            DesignManager.OnDesignChanged(DesignMode.DarkMode);
            SelectionsProfile.LoadProfileSettings("SelectionsSettings");

            // Profiles that hold categories are rejected in this bar through
            // ValidateProfileSelection.
            this.SelectionsProfile.ValidationProfile = this.ValidateProfileSelection;

            SelectionsProfile.ProfileChanged += prfUserControl_ProfileChanged;
            SelectionsProfile.AddProfile += prfUserControl_AddProfile;
            SelectionsProfile.SaveProfile += prfUserControl_SaveProfile;

            // Brings the selected tab up to date and clears leftover Contains, Visualize and Rules
            // & Sets selections before the remaining bars load.
            RefreshActiveTab();
            if (ContainsTab.Visibility == System.Windows.Visibility.Visible)
                ContainsControl.ClearMepTree();
            if (VisualizeTab.Visibility == System.Windows.Visibility.Visible)
                (VisualizeControl?.DataContext as VisualizeControlViewModel)?.UpdateSelectionHighlightComponent(true);
            RulesAndSetsControl.SelectSets(new List<ElementId>());

            FiltersProfile.LoadProfileSettings("FiltersSettings");

            // The Rules & Sets control supplies the validator for this bar. The Visualize and
            // Levels bars get no validator.
            FiltersProfile.ValidationProfile = RulesAndSetsControl.IsValidProfile;

            FiltersProfile.ProfileChanged += prfFilterUserControl_ProfileChanged;
            FiltersProfile.AddProfile += prfFilterUserControl_AddProfile;
            FiltersProfile.SaveProfile += prfFilterUserControl_SaveProfile;


            // Visualize tab
            VisualizeProfile.LoadProfileSettings(VisualizeFeature.Settings.Settings.Instance.VisualizeControlViewModel.FilterName);

            // The Visualize bar's handlers all go through VisualizeControl, which exists only
            // after tab 3 or 6 has been opened.
            VisualizeProfile.ProfileChanged += prfVisualizeUserControl_ProfileChanged;
            VisualizeProfile.AddProfile += prfVisualizeUserControl_AddProfile;
            VisualizeProfile.SaveProfile += prfVisualizeUserControl_SaveProfile;



            // The Levels bar loads its settings under the fixed key "Default".
            LevelProfile.LoadProfileSettings("Default");

            LevelProfile.ProfileChanged += prfLevelUserControl_ProfileChanged;
            LevelProfile.AddProfile += prfLevelUserControl_AddProfile;
            LevelProfile.SaveProfile += prfLevelUserControl_SaveProfile;
            this.tracker(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Indexes follow the markup's tab order: 0 Filter, 1 Rules &amp; Sets, 2 Contains, 3
        /// Visualize, 4 Selections, 5 Rule Filters, 6 Levels. Tabs 3 to 6 use null-conditional
        /// calls because their controls exist only once the tab has been opened.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            switch (MainTabControl.SelectedIndex)
            {
                case 0:
                    FilterControl.SelectElementsInModel();
                    break;
                case 1:
                    RulesAndSetsControl.ApplyAllFeatures();
                    break;
                case 2:
                    ContainsControl.Apply();
                    break;
                case 3:
                    VisualizeControl?.Apply();
                    break;
                case 4:
                    SelectionsControl?.Apply();
                    break;
                case 5:
                    selectionsRules?.Apply();
                    break;
                case 6:
                    LevelControl?.Apply();
                    break;

            }
        }

        /// <summary>
        /// Passes ContainsControl and the document to the add-in's external event. The Reset,
        /// Calculate, Set Values and Apply buttons are disabled around the raise and enabled again
        /// as soon as Raise returns.
        /// </summary>
        private void btnCalc_Click(object sender, RoutedEventArgs e)
        {
            ResetButton.IsEnabled = CalcButton.IsEnabled = SetValueButton.IsEnabled = ApplyButton.IsEnabled = false;


            var ctIMHObj = new MappingEventHandler(ContainsControl, doc);
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, ctIMHObj);
            RevitApplication.EventHandler.Raise();
         

            ResetButton.IsEnabled = CalcButton.IsEnabled = SetValueButton.IsEnabled = ApplyButton.IsEnabled = true;
        }

        /// <summary>
        /// Passes the Contains control's Mep data to SetValues, with this window as owner.
        /// </summary>
        private void btnSetVal_Click(object sender, RoutedEventArgs e)
        {
            ContainsControl.Mep.SetValue(this);
        }

        /// <summary>
        /// The category lists are static, so every checked flag is cleared here. Without this, the
        /// next window would open with the old checks. Rules &amp; Sets is unselected twice, with
        /// false and then true.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            this.tracker(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            FlashMessageHandler.UnsubscribeFromAllSources();
            FilterProfile.CategoriesForProfiles.ForEach(categoryCollection => categoryCollection.IsChecked = false);
            RulesAndSetsControl.UnSelectAll(false);
            Categories.GetCategoryCollections().ForEach(categoryCollection => categoryCollection.IsChecked = false);
            RulesAndSetsControl.UnSelectAll(true);
            RulesAndSetsControl.UnSubscribe();
            FilterElementsHelper.SetAllSelectionSetHilghtHelper(false);

            // Stop all tracing
            FilterControl.StopAllTracing();

            // Tracing from the filter control and from the extra-features helper is stopped
            // together, before the tree views are detached.
            ExtraFeaturesHelper.StopAllTracing();

            // Setting ItemsSource to null detaches both category trees from the collections they
            // were bound to.
            RulesAndSetsControl.CategoryTreeView.ItemsSource = null;
            FilterControl.CategoryTree.ItemsSource = null;
            this.tracker(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Tabs 0, 1 and 3 reset only when their profile bar has no profile selected, so a loaded
        /// profile's state is kept. Contains clears its tree, tabs 4 and 5 reset directly, and
        /// Levels resets with true.
        /// </summary>
        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            switch (MainTabControl.SelectedIndex)
            {
                case 0:
                    if(!SelectionsProfile.IsProfileSelected())
                        FilterControl.ResetAll();
                    break;
                case 1:
                    if (!FiltersProfile.IsProfileSelected()) 
                        RulesAndSetsControl.ResetUI();
                    break;
                case 2:
                    ContainsControl.ClearMepTree();
                    break;
                case 3:
                    if (!VisualizeProfile.IsProfileSelected()) 
                        (VisualizeControl?.DataContext as VisualizeControlViewModel)?.ResetVisualizeSettings(true);
                    break;
                case 4:
                    SelectionsControl.Reset();
                    break;
                case 5:
                    selectionsRules.Reset();
                    break;
                case 6:
                    LevelControl?.Reset(true);
                    break;
            }
        }

        #region Selections Profile
        /// <summary>
        /// Looks up the selected profile name in FilterProfile.FiltersForProfile. On a match, it checks
        /// the stored categories, loads the profile, sets the scope radio, applies the filters and
        /// highlights every grid row. Without a match, the Filter tab is reset. Either way the
        /// element counts are recalculated, and any exception is shown in a message box.
        /// </summary>
        private void prfUserControl_ProfileChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                TemPlateInfo info = null;
                if (SelectionsProfile.GetCurrentSelectedProfile() != null)
                    info = FilterProfile.FiltersForProfile?.FirstOrDefault(t => t.FilterName == SelectionsProfile.GetCurrentSelectedProfile());
                if (info != null)
                {
                    // Clears every category first, so only the profile's categories end up
                    // checked.
                    FilterProfile.CategoriesForProfiles.ForEach(t => t.IsChecked = false);
                    // Each stored id is matched against CateGorieId as an int. For example, with
                    // stored ids A and B where only A is listed, A is checked and B adds one
                    // warning to the report collector.
                    foreach (var catId in info.SelectedCategories)
                    {
                        var catCol = FilterProfile.CategoriesForProfiles.FirstOrDefault(t => t.CateGorieId == (int)catId);
                        if (catCol != null)
                        {
                            catCol.IsChecked = true;
                            continue;
                        }

                        var reports = ReportCollector.Instance.Reports;
                        OFReport report = new OFReport();
                        report.State = ReportStates.Warning;
                        report.Message = string.Format(ReportMessages.CategoryNotFound, (BuiltInCategory)(int)catId);
                        reports.Add(report);
                    }

                    // The profile is loaded only after the category checks are set, and before the
                    // filter controls are refreshed from it.
                    SelectionProfile.Load(info);
                    FilterControl.RefreshCheckedAppFilterProfiles();
                    FilterCollectionCache.RefreshCategoryListView(FilterControl.CategoryFilterCombo);

                    switch (SelectionProfile.Current.SelectionType)
                    {
                        case SelectionTypes.WholeModel:
                            // In WPF, setting IsChecked to true on a radio that is already checked
                            // raises no Checked event. Unchecking it first forces its handler to
                            // run again even when the scope has not changed.
                            if (FilterControl.WholeModelRadio.IsChecked == true)
                            {
                                FilterControl.WholeModelRadio.IsChecked = false;
                            }
                            FilterControl.WholeModelRadio.IsChecked = true;
                            break;
                        case SelectionTypes.ActiveView:
                            if (FilterControl.ActiveViewRadio.IsChecked == true)
                            {
                                FilterControl.ActiveViewRadio.IsChecked = false;
                            }
                            FilterControl.ActiveViewRadio.IsChecked = true;
                            break;
                        case SelectionTypes.CurrentSelection:
                            if (FilterControl.CurrentSelectionRadio.IsChecked == true)
                            {
                                FilterControl.CurrentSelectionRadio.IsChecked = false;
                            }
                            FilterControl.CurrentSelectionRadio.IsChecked = true;
                            break;
                    }
                    // Filters are applied only after the categories and scope are both in place,
                    // and every resulting row is then highlighted.
                    FilterControl.ApplyFilters();

                    FilterControl.ElementsGrid.Items.Cast<CustomItem>().ToList()
                        .ForEach(customItem => customItem.Highlight(true));

                    // Loads an empty TemPlateInfo, so SelectionProfile no longer holds the loaded
                    // profile's data once it has been applied.
                    SelectionProfile.Load(new TemPlateInfo());

                    // The reports window opens modally only when at least one warning was
                    // collected.
                    var pendingReports = ReportCollector.Instance.Reports;
                    if (pendingReports != null && pendingReports.Count > 0)
                    {
                        ReportsWindow reportsWindow = new ReportsWindow(ReportCollector.Instance, false);
                        reportsWindow.Owner = this;
                        reportsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        // Reports are cleared only when the reports window closes, so each warning
                        // is shown once.
                        reportsWindow.Closed += (s, args) => ReportCollector.Instance.Reports.Clear();
                        reportsWindow.ShowDialog();
                    }
                }
                else
                {
                    FilterControl.ResetAll();
                }

                FilterControl.SetCountForCategory();
            }
            catch (Exception ex)
            {
                ShowMessage.Show(ex.Message, this, 250d);
            }
        }

        /// <summary>
        /// Adding and saving a selection profile both capture the same current UI state.
        /// </summary>
        private void prfUserControl_AddProfile(object sender, RoutedEventArgs e)
        {
            SaveUIStateIntoSelectionProfile();
        }

        private void prfUserControl_SaveProfile(object sender, RoutedEventArgs e)
        {
            SaveUIStateIntoSelectionProfile();
        }

        /// <summary>
        /// Returns the error text when the profile's name matches a stored entry that has at least
        /// one category id. It returns an empty string in every other case, including a null name
        /// or a name with no entry.
        /// </summary>
        private string ValidateProfileSelection(Profile profile)
        {
            TemPlateInfo info = FilterProfile.FiltersForProfile?.FirstOrDefault(t => t.FilterName == profile.FilterName);
            if (profile.FilterName != null && info?.SelectedCategories != null && info.SelectedCategories.Count > 0)
            {
                return "Filter Profile can't be used in selection.";
            }
            return "";
        }
        /// <summary>
        /// Writes the state into SelectionProfile.Current in this order: scope, parameter name,
        /// parameter value, search value, then the category ids. It serializes the result and hands
        /// it to the Selections bar. When no scope radio is checked, no scope is written.
        /// </summary>
        private void SaveUIStateIntoSelectionProfile()
        {
            if (FilterControl.WholeModelRadio.IsChecked == true)
            {
                SelectionProfile.SaveScopeData(SelectionProfile.Current, SelectionTypes.WholeModel);
            }
            else if (FilterControl.ActiveViewRadio.IsChecked == true)
            {
                SelectionProfile.SaveScopeData(SelectionProfile.Current, SelectionTypes.ActiveView);
            }
            else if (FilterControl.CurrentSelectionRadio.IsChecked == true)
            {
                SelectionProfile.SaveScopeData(SelectionProfile.Current, SelectionTypes.CurrentSelection);
            }

            if (FilterControl.ParameterNameCombo.SelectedItem != null)
                SelectionProfile.SaveCustomViewFilterData(SelectionProfile.Current, FilterControl.ParameterNameCombo.SelectedItem as string);

            // The value is stored as the combo's text, but only when an item is selected.
            if (FilterControl.ParameterValueCombo.SelectedItem != null)
                SelectionProfile.SaveUICategoryTagSelection(SelectionProfile.Current, FilterControl.ParameterValueCombo.Text);

            // The search box Tag takes precedence over its typed Text. When Tag is set, its string
            // is stored even if the Text differs.
            if (FilterControl.ValueSearchBox.Tag != null)
                SelectionProfile.SaveHealingFilterData(SelectionProfile.Current, FilterControl.ValueSearchBox.Tag.ToString());
            else
                SelectionProfile.SaveHealingFilterData(SelectionProfile.Current, FilterControl.ValueSearchBox.Text);

            // Only category tree rows whose enableDisable is true are stored, each id widened to
            // long.
            SelectionProfile.SaveTaggedFilterData(SelectionProfile.Current,
                FilterControl.CategoryTree.Items.Cast<CategoryCollection>().
                Where(categoryCollection => categoryCollection.enableDisable).
                Select(collection => (long)collection.CateGorieId).ToList());

            // The serialized profile is handed back to the Selections bar, which is how the add
            // and save events get their content.
            SelectionsProfile.LoadProfileSettings(SelectionProfile.Serialize(SelectionProfile.Current));
        }
        #endregion


        #region Rule Filter Profile

        /// <summary>
        /// All three rule-filter profile events are handled entirely by RulesAndSetsControl.
        /// </summary>
        private void prfFilterUserControl_ProfileChanged(object sender, RoutedEventArgs e)
        {                    RulesAndSetsControl.PrfFilterUserControl_ProfileChanged();

        }

        private void prfFilterUserControl_AddProfile(object sender, RoutedEventArgs e)
        {
            RulesAndSetsControl.PrfFilterUserControl_AddProfile();

        }

        private void prfFilterUserControl_SaveProfile(object sender, RoutedEventArgs e)
        {
            RulesAndSetsControl.PrfFilterUserControl_SaveProfile();
        }
        #endregion

        /// <summary>
        /// Runs the cleanup for closing: it removes the view activation behavior, resets the
        /// profile selection highlight and drops the last evaluation. The window is no longer the
        /// open one, so the next run of the command builds a new window and the Selections
        /// Manager keeps its picks for it (a pick this window already had is dropped).
        /// </summary>
        private void AlneNexWindow_Closed(object sender, EventArgs e)
        {
            BehaviorUtility.Remove(BehaviorUtility.ViewWindowActivationBehavior);
            HighlightProfileOnRbtnSelectionHelper.ResetSelectionOnClosingUI();
            FilterHelper.RemoveLastEvaluation();
            CurrentMainWindow = null;
            CommonLibrary.ViewModels.InitViewModel.IsInitialized = false;
            PendingSelection.Drop();
        }

        #region Visualize Feature

        /// <summary>
        /// A new Visualize profile is built from VisualizeControl.FilterState(), while saving uses
        /// VisualizeControl.Save().
        /// </summary>
        private void prfVisualizeUserControl_AddProfile(object sender, RoutedEventArgs e)
        {
            this.VisualizeProfile.LoadProfileSettings(VisualizeControl.FilterState());
        }

        /// <summary>
        /// The bar can change before tab 3 or 6 has created VisualizeControl, so the null check
        /// prevents a load with no control.
        /// </summary>
        private void prfVisualizeUserControl_ProfileChanged(object sender, RoutedEventArgs e)
        {
            if (VisualizeControl != null)
            {

                VisualizeControl.LoadSettings(this.VisualizeProfile.GetCurrentSelectedProfile());

            }
        }

        private void prfVisualizeUserControl_SaveProfile(object sender, RoutedEventArgs e)
        {
            this.VisualizeProfile.LoadProfileSettings(VisualizeControl.Save());
        }

        #endregion

        #region 2 Level feature
        /// <summary>
        /// A new Levels profile is built from LevelControl.FilterState(), while saving uses
        /// LevelControl.Save().
        /// </summary>
        private void prfLevelUserControl_AddProfile(object sender, RoutedEventArgs e)
        {
            LevelProfile.LoadProfileSettings(LevelControl.FilterState());
        }

        /// <summary>
        /// The Levels profile is loaded only once the Levels tab has created its control.
        /// </summary>
        private void prfLevelUserControl_ProfileChanged(object sender, RoutedEventArgs e)
        {
            if (LevelControl != null)
                LevelControl.LoadProfileSettings(LevelProfile.GetCurrentSelectedProfile());
        }

        private void prfLevelUserControl_SaveProfile(object sender, RoutedEventArgs e)
        {
            LevelProfile.LoadProfileSettings(LevelControl.Save());
        }


        #endregion

        /// <summary>
        /// SelectionChanged is a routed event, so selectors inside the tabs raise it here too. Only
        /// events whose source is a TabControl are handled.
        /// </summary>
        private void mainControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tb = e.Source as TabControl;
          
            
            if (tb != null)
            {
                switch (tb.SelectedIndex)
                {
                    case 5:
                        if (selectionsRules == null)
                        {
                            selectionsRules = new SelectionsAndRuleFiltersControl(uiDoc, ControlType.RuleFilters, this);
                            RuleFiltersTab.Content = selectionsRules;
                        }
                        break;
                    case 4:
                        if (SelectionsControl == null)
                        {
                            SelectionsControl = new SelectionsAndRuleFiltersControl(uiDoc, ControlType.Selections, this);
                            SelectionsTab.Content = SelectionsControl;
                        }
                        break;
                    // The Visualize control is created on the first visit, but ShowOnStartup runs
                    // on every visit to the tab.
                    case 3:
                        SetVisualize();
                        (VisualizeControl.DataContext as VisualizeControlViewModel)?.ShowOnStartup();

                        break;
                    // Opening Levels also creates the Visualize control. Available tags are
                    // refreshed on every visit, not only on the first.
                    case 6:
                        SetVisualize();
                        if (LevelControl == null)
                        {
                            LevelControl = new TwoLevelUI(uiDoc, this);
                            LevelTab.Content = LevelControl;
                        }

                        LevelControl.UpdateAvailableTags();
                        break;

                    // Each visit to the Filter or Rules & Sets tab re-runs the filter move.
                    case 1:
                    case 0:
                        FilterControl.RefreshSelection(false, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the Visualize control and places it in its tab only when none exists, so
        /// repeated calls are harmless.
        /// </summary>
        public void SetVisualize()
        {
            if (VisualizeControl == null)
            {
                VisualizeControl = new VisualizeControl(uiDoc, this);
                VisualizeTab.Content = VisualizeControl;
            }
        }

        /// <summary>
        /// Creates the Contains control only when the constructor did not, and places it in its
        /// tab.
        /// </summary>
        public void SetContains()
        {
            if (ContainsControl == null)
            {
                ContainsControl = new ContainsControl(uiDoc, this);
                ContainsTab.Content = ContainsControl;
            }
        }

        /// <summary>
        /// Readies the Visualize tab before the Visualize button passes it the checked elements:
        /// its control (and the view model that takes them) exists only once created.
        /// </summary>
        internal void UpdateSpinSettings()
        {
            SetVisualize();
        }

        /// <summary>
        /// Readies the Contains tab the same way before the Contains button switches to it.
        /// </summary>
        internal void UpdateContainsSettings()
        {
            SetContains();
        }

        /// <summary>
        /// Enables the Selections profile bar.
        /// </summary>
        internal void EnableSelectionsProfile()
        {
            SelectionsProfile.IsEnabled = true;
        }

        internal void EnableSelectionsProfileSave()
        {
            SelectionsProfile.IsEnabled = true;
        }

#region Overrides
        /// <summary>
        /// In this window the license controls only whether the Levels tab is enabled.
        /// </summary>
        protected override void ApplyLicense(bool isLicenseValid)
        {
            
            LevelTab.IsEnabled = isLicenseValid;
        }
        #endregion
    }
}

namespace AlneNex.One.OneFilter.ViewModels
{
    /// <summary>The filter window a tab's view model works for.</summary>
    internal static class MainWindowContext
    {
        internal static UI.Windows.UI_MainWindow AsMainWindow(this System.Windows.Window window) => window as UI.Windows.UI_MainWindow;
    }
}
