/*
 * Edits one filter rule row: a parameter, a comparison drawn from the conditions allowed for that
 * parameter's filter type, and a value that is either typed with auto-complete or picked as
 * yes/no. Each edit is written straight into CurrentCondition, which UIFilterSet later collects.
 * All rows share static state: ControlCache holds every live row and CurrentParameters holds the
 * parameter list they all offer, so UpdateParameterList can refresh every row at once when the
 * element selection changes. Picking a parameter drives the rest in order: the condition list is
 * rebuilt, the value is cleared, and then SetSourceAndSelectedItem chooses the value editor and
 * reloads its suggestions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using System.Windows.Data;
using AlneNex.One.Revit;
using AlneNex.One.Commons.Helpers.Localization;
using AlneNex.One.Commons.UI.Windows;
using Support;

namespace AlneNex.One.OneFilter.UI.Controls
{
    /// <summary>
    /// Interaction logic for UICondition.xaml
    /// </summary>
    public partial class UICondition : UserControl
    {
        #region

        /// <summary>
        /// Elements whose values feed the auto-complete suggestions; ResetFilter replaces this list
        /// when the selection changes.
        /// </summary>
        private List<CustomItem> _customItems;
        private readonly StackPanel _parentControl;
        /// <summary>
        /// False only while ResetFilter reloads the parameter list, so a selection event raised
        /// during the reload neither restores the saved value nor overwrites
        /// CurrentCondition.FilterValue in SetSourceAndSelectedItem.
        /// </summary>
        private bool _filterEnabled = true;

        /// <summary>
        /// Every row created through AddCondition or RestoreConditions, across all filter sets;
        /// UpdateParameterList walks this list, so a row must leave it as well as its panel when
        /// removed.
        /// </summary>
        static readonly List<UICondition> ControlCache = new List<UICondition>();
        /// <summary>
        /// Parameters offered by every row's combo box; because it is shared, one
        /// UpdateParameterList call changes the list for all rows, while NewParameters holds the
        /// freshly collected list compared against it.
        /// </summary>
        static List<ParameterInfo> CurrentParameters = new List<ParameterInfo>();
        static List<ParameterInfo> NewParameters = new List<ParameterInfo>();

        #endregion

        #region Object creation

        /// <summary>
        /// Builds an empty rule row and loads the shared parameter list straight away.
        /// </summary>
        public UICondition(List<CustomItem> customItems, StackPanel parentControl)
        {
            InitializeComponent();
            _customItems = customItems;
            _parentControl = parentControl;

            var yesOrNo = ValueConditions.FillYesOrNoListTypes();
            YesOrNoComboBox.ItemsSource = yesOrNo;
            LoadParameters();
        }

        /// <summary>
        /// Builds a row around a saved condition without loading parameters; RestoreConditions
        /// refreshes the rows afterwards through UpdateParameterList.
        /// </summary>
        public UICondition(List<CustomItem> customItems, StackPanel parentControl, FilterCondition condition)
        {
            InitializeComponent();
            _customItems = customItems;
            _parentControl = parentControl;

            this.CurrentCondition = condition;

            var yesOrNo = ValueConditions.FillYesOrNoListTypes();
            YesOrNoComboBox.ItemsSource = yesOrNo;
        }

        #endregion

        #region Native methods and properties

        /// <summary>
        /// The rule this row edits; every handler below writes into this same object, and
        /// GetFilterSets collects it by reference.
        /// </summary>
        public FilterCondition CurrentCondition { get; set; } = new FilterCondition();

        internal static bool IsActiveView { get; set; }

        private ListCollectionView _parameterSource;

        /// <summary>
        /// Loads parameters to combo-box list
        /// </summary>
        void LoadParameters()
        {
            // Wraps the shared list in a new view grouped by ParameterFilterType, so the combo
            // shows parameters under their type headings and ResetFilter can find an item's index
            // in this view.
            _parameterSource = new ListCollectionView(CurrentParameters);
            _parameterSource.GroupDescriptions.Add(new PropertyGroupDescription("ParameterFilterType"));

            // Clearing first drops the old selection; the selection handler then sees a null item
            // and returns, leaving the stored condition untouched.
            ParameterComboBox.ItemsSource = null;
            ParameterComboBox.ItemsSource = _parameterSource;
        }

        private void cmbParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ParameterComboBox.SelectedItem == null) return;

            // Saved before the condition list is replaced, so the comparison survives a parameter
            // change when the new type offers it; for example, moving between two text parameters
            // keeps the comparison, while a type without it falls back to the first entry.
            var previousFilter = CurrentCondition.LogicalCondition;
            var parameter = ParameterComboBox.SelectedItem as ParameterInfo;

            FilterConditionComboBox.IsEnabled = true;
            FilterConditionComboBox.ItemsSource = null;

            var filterSource = ValueConditions.FillParameterValueFilter(parameter.FilterType);
            FilterConditionComboBox.ItemsSource = filterSource;

            if (filterSource.ContainsValue(previousFilter))
                FilterConditionComboBox.SelectedItem = filterSource.First(i => i.Value == previousFilter);
            else
                FilterConditionComboBox.SelectedIndex = 0;

            if (ParameterComboBox.SelectedItem != null)
                CurrentCondition.FilterParam = ParameterComboBox.SelectedItem as ParameterInfo;

            // The handler is detached while the text is emptied so the blank string is not written
            // into CurrentCondition.FilterValue before SetSourceAndSelectedItem restores the saved
            // value.
            ValueTextBox.TextChanged -= WMTextSearch2_TextChanged;
            ValueTextBox.Text = "";
            ValueTextBox.TextChanged += WMTextSearch2_TextChanged;

            SetSourceAndSelectedItem(parameter.FilterType);
        }

        private void CmbFilterCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue yields the dictionary value because SelectedValuePath is Value.
            if (FilterConditionComboBox.SelectedItem != null)
                CurrentCondition.LogicalCondition = (ParamValueFilters)FilterConditionComboBox.SelectedValue;
        }

        /// <summary>
        /// Creates a blank row, registers it in the shared cache and appends it to the given set's
        /// panel.
        /// </summary>
        internal static UICondition AddCondition(List<CustomItem> customItems, StackPanel panel)
        {
            var control = new UICondition(customItems, panel);
            ControlCache.Add(control);
            var index = panel.Children.Add(control);
            return control;
        }

        /// <summary>
        /// Adds one row per saved condition, then refreshes every cached row against the current
        /// elements.
        /// </summary>
        internal static void RestoreConditions(List<CustomItem> customItems, StackPanel panel, List<FilterCondition> conditions)
        {
            foreach (var condition in conditions)
            {
                var control = new UICondition(customItems, panel, condition);
                ControlCache.Add(control);
                var index = panel.Children.Add(control);
            }
            var parameterExist = UpdateParameterList(customItems);
        }

        private void remove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row leaves both the panel and the cache, so later parameter refreshes no
                // longer touch it.
                _parentControl.Children.Remove(this);
                ControlCache.Remove(this);
            }
            catch (Exception ex)
            {
                CustomExceptionManager.TaskDialogShow(LangDictShared.Error, ex, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\OneFilter\\OneFilter\\UI\\Controls\\UICondition.xaml.cs", "remove_Click");
            }
        }

        /// <summary>
        /// Empties one set's panel but clears the whole shared cache, dropping the rows of every
        /// set from it.
        /// </summary>
        internal static void ClearControls(StackPanel panel)
        {
            panel.Children.Clear();
            ControlCache.Clear();
        }
        #region Private Methods

        /// <summary>
        /// This function retrieves the values of the parameter chosen by user
        /// </summary>
        /// <returns>List of values of the chosen parameter</returns>
        public List<string> GetValues()
        {
            // Requires a selected parameter; its filter type (type or instance) is passed with the
            // matching elements to FilterCollectionCache to gather the suggestion values.
            var parameter = ParameterComboBox.SelectedItem as ParameterInfo;
            var parameterType = parameter.ParameterFilterType;

            // Only elements in scope (the active view when IsActiveView is set) contribute
            // suggestions.
            var allItems = _customItems.Where(p => p.IsPassFilter(IsActiveView, false)).ToList();
            var values = FilterCollectionCache.GetValues(allItems, parameter, parameterType);

            return values;
        }

        #endregion


        /// <summary>
        /// This function resets the filter-control parameters after change in settings
        /// </summary>
        /// <param name="customItems">Items retrieved from search</param>
        /// <param name="isParamExist">Whether the selected parameter is still available</param>
        public void ResetFilter(List<CustomItem> customItems, bool isParamExist)
        {
            // Adopts the new element list and rebuilds the parameter combo; with isParamExist true
            // the previous parameter, comparison and value are reselected, otherwise the row is
            // left with no parameter selected.
            _customItems = customItems;

            ParameterInfo selectedParameter = null;
            if (isParamExist)
                selectedParameter = CurrentCondition.FilterParam;

            _filterEnabled = false;
            // Read before the reload because reselecting the parameter runs the selection handler,
            // which may replace the comparison with the first entry.
            var parameterCondition = CurrentCondition.LogicalCondition;

            LoadParameters();
            _filterEnabled = true;

            if (selectedParameter != null)
            {
                // Looked up by index in the new view, which depends on ParameterInfo equality,
                // since the view holds objects from the newly collected list.
                var selectedItemIndex = _parameterSource.IndexOf(selectedParameter);
                if (selectedItemIndex > -1)
                {
                    // Setting the index raises cmbParameters_SelectionChanged, which rebuilds the
                    // condition list and value editor before the saved comparison is put back
                    // below.
                    ParameterComboBox.SelectedIndex = selectedItemIndex;

                    if (FilterConditionComboBox.ItemsSource != null)
                    {
                        // Falls back to the first comparison when the parameter's type no longer
                        // offers the saved one.
                        var condDict = (Dictionary<string, ParamValueFilters>)FilterConditionComboBox.ItemsSource;
                        if (condDict.ContainsValue(parameterCondition))
                            FilterConditionComboBox.SelectedItem = condDict.First(i => i.Value == parameterCondition);
                        else
                            FilterConditionComboBox.SelectedIndex = 0;
                    }

                    SetSourceAndSelectedItem(selectedParameter.FilterType);
                }
            }
        }

        public void SetSourceAndSelectedItem(FilterTypes filterType)
        {
            // Captured before the editors change, since their change handlers write back into
            // CurrentCondition.FilterValue.
            var filterValue = CurrentCondition.Value;

            // Yes/no parameters use the fixed combo; every other type gets the auto-complete box,
            // filled with values collected from the elements.
            if (filterType == FilterTypes.YesOrNo)
            {
                YesOrNoComboBox.Visibility = Visibility.Visible;
                ValueTextBox.Visibility = Visibility.Hidden;
            }
            else
            {
                var parameters = (List<string>)this.GetValues();
                YesOrNoComboBox.Visibility = Visibility.Hidden;
                ValueTextBox.Visibility = Visibility.Visible;
                ParamFilterValue.ApplyFilterValues(ValueTextBox, parameters, filterType);
            }

            if (_filterEnabled == true)
            {
                // An empty saved value leaves the editor as it is; a yes/no value missing from the
                // dictionary selects the first entry instead.
                if (!string.IsNullOrEmpty(filterValue))
                {
                    if (filterType == FilterTypes.YesOrNo)
                    {
                        var yesOrNo = ValueConditions.FillYesOrNoListTypes();
                        if (yesOrNo.ContainsValue(filterValue))
                            YesOrNoComboBox.SelectedItem = yesOrNo.First(i => i.Value == filterValue);
                        else
                            YesOrNoComboBox.SelectedIndex = 0;
                    }
                    else
                        ValueTextBox.SetContent(filterValue);
                }
            }

            // Copies whatever the visible editor now shows back into the condition, so the stored
            // value matches the screen.
            if (_filterEnabled == true)
                FilterValue_TextChanged();

        }

        /// <summary>
        /// Recollects the parameters common to allItems; on the first call that list is simply
        /// adopted. Otherwise, rows whose chosen parameter is missing from the new list raise a
        /// yes/no prompt: yes adopts the list and clears those rows, while no returns false with
        /// the list and rows unchanged. After adoption, rows with no parameter type are reset empty
        /// and rows whose parameter still exists are reloaded keeping their choices.
        /// </summary>
        internal static bool UpdateParameterList(List<CustomItem> allItems)
        {
            NewParameters = CustomItem.CollectCommonParameters(allItems);

            if (CurrentParameters.Count == 0)
                CurrentParameters = NewParameters;
            else
            {
                // Rows whose FilterType is None have no real parameter chosen, so they are
                // excluded from the lost-parameter check.
                var unavailableParameters = ControlCache.Where(a => a.CurrentCondition.FilterParam.FilterType != FilterTypes.None).ToList();
                unavailableParameters = unavailableParameters.Where(a => !NewParameters.Contains(a.CurrentCondition.FilterParam)).ToList();

                // if unavailable parameters exist in new setted elements
                if (unavailableParameters.Count > 0)
                {
                    var result = new ShowMessage(ParameterMessages.GetChangedParametersMessage(), 250, MessageBoxButtons.YesNo)
                        { Title = AlneNex.One.Commons.Helpers.Localization.Localization.ProductName }.ShowDialog() == true;

                    // if clicked yes remove parameters from changed controls
                    if (result)
                    {
                        CurrentParameters = NewParameters;

                        foreach (var output in unavailableParameters)
                            output.ResetFilter(allItems, false);
                    }
                    else // if clicked no return to previous controls and parameters
                        return false;
                }
                else
                {
                    CurrentParameters = NewParameters;
                }

                // reset controls whose parameter has no filter type
                foreach (var output in ControlCache.Where(a => a.CurrentCondition.FilterParam.FilterType == FilterTypes.None).ToList())
                    output.ResetFilter(allItems, false);

                // refresh controls whose parameters are still available
                var availableParams = ControlCache.Where(a => a.CurrentCondition.FilterParam.FilterType != FilterTypes.None).ToList();
                // Contains compares ParameterInfo objects from the old list with those in the new
                // one, so this relies on their equality.
                availableParams = availableParams.Where(a => NewParameters.Contains(a.CurrentCondition.FilterParam)).ToList();

                if (availableParams.Count > 0)
                {
                    foreach (var output in availableParams)
                        output.ResetFilter(allItems, true);
                }
            }

            return true;
        }

        private void WMTextSearch2_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterValue_TextChanged();
        }

        /// <summary>
        /// A picked suggestion takes precedence over the raw text; the yes/no combo stores its
        /// selected value, or an empty string when that value is null. Nothing is stored while no
        /// parameter is chosen.
        /// </summary>
        void FilterValue_TextChanged()
        {
            if (ParameterComboBox.SelectedItem == null) return;

            if (ValueTextBox.Visibility == Visibility.Visible)
            {
                if (ValueTextBox.SelectedItem != null)
                    CurrentCondition.Value = ValueTextBox.SelectedItem.ToString();
                else
                    CurrentCondition.Value = ValueTextBox.Text;
            }
            else
            {
                if (YesOrNoComboBox.SelectedItem != null)
                    CurrentCondition.Value = YesOrNoComboBox.SelectedValue == null ? "" : YesOrNoComboBox.SelectedValue.ToString();
            }
        }

        private void cmbYesOrNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FilterValue_TextChanged();
        }

        internal static void ClearCache()
        {
            ControlCache.Clear();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }

        #endregion
    }
}
