/*
 * Keeps the chosen rule set as an XML file in the add-in's location folder, filters the instance
 * list by search text, writes original parameter values back to instances, and warns when no
 * instance qualifies. Most private methods are one-line accessors that hand a property of this
 * class or of ViewModelLocator to the window. The shared state is ViewModelLocator's collections,
 * InstancesView, the search fields lastSelectedValue and lastSearchText, and manualOrderer.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.ViewModels;
using System.Collections;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.UserControls;
using AlneNex.One.UIBehaviours.Extensions;
using Support;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public partial class MainWindowViewModel : ViewModelBase
{
    #region Private Methods

    /// <summary>
    /// Wraps the rules in a new collection, so later adds or removes on the caller's collection
    /// leave the projected set unchanged; the Rule objects themselves are shared. The assignment
    /// must come before SaveRules, which serializes ProjectedRules.
    /// </summary>
    private void ApplyRules(ObservableCollection<Rule> rules)
    {
        ViewModelLocator!.ProjectedRules = new ObservableCollection<Rule>(rules);
        SaveRules();
    }

    /// <summary>
    /// Builds the same path that LoadRules reads, so a set saved here is the one loaded next time.
    /// CreateDirectory makes any missing folders on that path and does nothing when they already
    /// exist. The serializer's result is not used.
    /// </summary>
    private void SaveRules()
    {
        var address = AppLocationService.InitializeLocationData();
        var fileAddress = Path.Combine(address, Configurations.SelectedRuleFileName);
        Directory.CreateDirectory(Path.GetDirectoryName(fileAddress)!);
        var result = XMLUtility.SerialiseInfo(ViewModelLocator!.ProjectedRules, fileAddress);
    }

    /// <summary>
    /// Reads the file that SaveRules writes, at the same location-folder path.
    /// </summary>
    private ObservableCollection<Rule> LoadRules()
    {
        var address = AppLocationService.InitializeLocationData();
        var fileAddress = Path.Combine(address, Configurations.SelectedRuleFileName);
        return XMLUtility.DeserialiseInfo<ObservableCollection<Rule>>(fileAddress);
    }

    #endregion

    #region Command

    public ICommand ClearSearchCommand => DelegateCommand.ActionCommand(ClearSearch);
    public ICommand SearchCommand => DelegateCommand.ActionCommand(Search);

    /// <summary>
    /// Backed by lastSelectedValue. The equality check skips PropertyChanged when the text is
    /// unchanged, so re-setting the same value does not notify bound controls.
    /// </summary>
    public string SearchText
    {
        get => lastSelectedValue;
        set
        {
            if (lastSelectedValue == value) return;

            lastSelectedValue = value;
            OnPropertyChanged(nameof(SearchText));
        }
    }

    [BindableMethod(nameof(SearchTextChanged))]
    public void SearchTextChanged()
    {
        IsSearched(this);
    }

    /// <summary>
    /// Search by family instances related to Text Filter
    /// </summary>
    public void Search()
    {
        // Skips when there is no text now and none was applied before. Skips when the text differs
        // from the last search only in case: "door" after "DOOR" does nothing. Skips when there
        // are no instances.
        if (string.IsNullOrEmpty(SearchText) && string.IsNullOrEmpty(lastSearchText)) return;
        if (lastSearchText != null && lastSearchText.Equals(SearchText, StringComparison.OrdinalIgnoreCase)) return;
        if (ViewModelLocator?.ObservableInstances == null || ViewModelLocator.ObservableInstances.Count <= 0) return;

        InstancesView.Refresh();
        // Recorded only after a refresh, so a search that returned early because the list was
        // empty runs again once instances exist.
        lastSearchText = SearchText;
    }

    /// <summary>
    /// A non-Instance item never matches. Empty text keeps every instance. Otherwise an instance
    /// stays when its category name, family name, type name or selected parameter value contains
    /// the text, ignoring case. For example, "wal" keeps an instance of category "Walls". A missing
    /// parameter or value counts as no match.
    /// </summary>
    private bool MatchesSearch(object item)
    {
        if (!(item is Instance entity)) return false;

        if (!string.IsNullOrEmpty(SearchText))
        {
            if (!entity.Category.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase) &&
                !entity.FamilyType.Family.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase) &&
                !entity.FamilyType.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase) &&
                !(entity.SelectedParameter?.Value?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ?? false)) return false;
        }

        return true;
    }

    /// <summary>
    /// Clears only non-empty text, so the setter's change notification is not raised for nothing.
    /// It does not refresh the view itself.
    /// </summary>
    private void ClearSearch()
    {
        if (!string.IsNullOrEmpty(SearchText))
        {
            SearchText = string.Empty;
        }
    }

    private ObservableCollection<DropDownItemViewModel> GetDropDownItems()
    {
        return ViewModelLocator!.LoadDropdownItems();
    }

    private DropDownItemViewModel GetSelectedDropDownItem()
    {
        return ViewModelLocator!.SelectedDropdownItem;
    }

    private ObservableCollection<ColorRamp> GetColorRamps()
    {
        return ViewModelLocator!.LoadColorRamps();
    }

    private ColorRamp GetSelectedColorRamp()
    {
        return ViewModelLocator.CurrentColorRamp;
    }

    private bool IsFilterActive()
    {
        return IsProgressbarOperating;
    }

    private string GetStatusText()
    {
        return isolateMenuItemLabel!;
    }

    private bool CanEdit()
    {
        return IsEditingEnabled;
    }

    private bool IsPanelOpen()
    {
        return IsSidePanelOpen;
    }

    private bool HasChanges()
    {
        return HasPendingChanges;
    }

    private bool IsGroupingEnabled()
    {
        return GroupingEnabled;
    }

    private bool CanMoveUp()
    {
        return CanMoveSelectionUp;
    }

    private bool IsPending()
    {
        return IsOperationPending;
    }

    private bool IsLocked()
    {
        return IsOrderLocked;
    }

    private bool IsExpanded()
    {
        return IsTreeExpanded;
    }

    private bool IsDirty()
    {
        return HasUnsavedChanges;
    }

    private bool IsSelectable()
    {
        return SelectionEnabled;
    }

    private bool GetIsReady()
    {
        return dataGridVisible;
    }

    private int GetInstanceCount()
    {
        return TriangularsNumber;
    }

    private int GetRuleCount()
    {
        return TriangularsValuablePolygons;
    }

    private string GetDisplayName()
    {
        return TriangularsGeneralAnalysis;
    }

    private CurrentState GetCurrentState()
    {
        return ViewModelLocator!.CurrentLastState;
    }

    private ObservableCollection<ParameterInfo> GetParameters()
    {
        // Returns null when no instance is selected.
        return ViewModelLocator!.SelectedInstance?.Parameters;
    }

    private ParameterInfo GetSelectedParameter()
    {
        return ViewModelLocator!.SelectedInstance.SelectedParameter;
    }

    private bool IsParameterFilterOn()
    {
        return HasParameter;
    }

    /// <summary>
    /// Null means either no locator or no answer from it, so callers must handle three states.
    /// </summary>
    private bool? GetTriStateFlag()
    {
        return ViewModelLocator?.NeedsToSortParameters();
    }

    private ObservableCollection<Instance> GetInstances()
    {
        return ViewModelLocator!.SelectedInstanceFamilyType;
    }

    private IList GetItems()
    {
        return ViewModelLocator!.SelectedInstances;
    }

    private bool IsCollapsed()
    {
        return AnyInstanceSelected;
    }

    private bool IsSorted()
    {
        return IsInstanceSelected;
    }

    private bool IsValid()
    {
        return IsSelectionValid;
    }

    /// <summary>
    /// The task argument is not awaited or inspected; the returned task is a fresh
    /// RunInitializationAsync run.
    /// </summary>
    private Task ContinueWithRefresh(Task task)
    {
        return RunInitializationAsync();
    }

    private NavigatorViewModel<InstanceCategory> GetCategoryNavigator()
    {
        return ViewModelLocator!.SelectedInstanceSingleCategoryFilter;
    }

    private NavigatorViewModel<InstanceFamily> GetFamilyNavigator()
    {
        return ViewModelLocator!.SelectedInstanceSingleFamilyFilter;
    }

    private NavigatorViewModel<InstanceType> GetTypeNavigator()
    {
        return ViewModelLocator!.SelectedInstanceSingleTypeFilter;
    }

    private string GetNameFilter()
    {
        return ViewModelLocator!.SelectedCategoryFilter;
    }

    private string OnSelectedInstanceFamilyFilter()
    {
        return ViewModelLocator!.SelectedFamilyFilter;
    }

    private string OnSelectedInstanceTypeFilter()
    {
        return ViewModelLocator!.SelectedTypeFilter;
    }

    /// <summary>
    /// Caches the holder's current orderer each time the event fires, so manualOrderer follows the
    /// latest manual order.
    /// </summary>
    private void OnManualOrderChanged(object sender, EventArgs e)
    {
        manualOrderer = ManualOrderHolder.Orderer;
    }

    /// <summary>
    /// Restores each free instance, one that is neither fixed nor tagged, to its selected
    /// parameter's OriginalValue. It then refreshes that instance's properties as an existing
    /// element. Fixed and tagged instances keep their current values.
    /// </summary>
    private void UpdateInstanceParameters()
    {
        foreach (var item in ViewModelLocator!.ObservableInstances)
        {
            if (item.IsFixed || item.IsTagged) continue;

            SetElementProperty.SetParameterValue(item.SelectedParameter, item.SelectedParameter.OriginalValue);
            UpdateProperties(item, UpdateStates.Existing);
        }
    }

    /// <summary>
    /// Refreshes the view first, then warns when no instance is fixed. All returns true on an empty
    /// list, so an empty list also shows the warning.
    /// </summary>
    private void ShowAllInstancesWarning()
    {
        InstancesView.Refresh();

        var instance = ViewModelLocator!.ObservableInstances;
        if (instance.All(x => !x.IsFixed))
        {
            var myResult = MessageBox.Show(TranslationKeys.ELEMENTSHAVEBASEDONTOPOGRAPHY, WindowTitle, 250d, MessageBoxButtons.Ok);
        }
    }

    private void RefreshView()
    {
        InstancesView.Refresh();
    }

    /// <summary>
    /// Same restore as UpdateInstanceParameters, but over SelectedInstanceFamilyType instead of
    /// every observable instance.
    /// </summary>
    private void UpdateCollectionParameters()
    {
        foreach (var item in ViewModelLocator!.SelectedInstanceFamilyType)
        {
            if (item.IsFixed || item.IsTagged) continue;

            SetElementProperty.SetParameterValue(item.SelectedParameter, item.SelectedParameter.OriginalValue);
            UpdateProperties(item, UpdateStates.Existing);
        }
    }

    /// <summary>
    /// Same pattern as ShowAllInstancesWarning with IsTagged as the test. The warning also shows
    /// when the list is empty.
    /// </summary>
    private void WarnIfAllDeselected()
    {
        InstancesView.Refresh();

        var instance = ViewModelLocator!.ObservableInstances;
        if (instance.All(x => !x.IsTagged))
        {
            var myResult = MessageBox.Show(TranslationKeys.ELEMENTSHAVEBASEDONTOPOGRAPHY, WindowTitle, 250d, MessageBoxButtons.Ok);
        }
    }

    private string GetHeaderText()
    {
        return ButtonMainText;
    }

    private string GetTooltipText()
    {
        return ButtonAllText;
    }

    private string GetFooterText()
    {
        return ResultText;
    }

    private string GetErrorText()
    {
        return ErrorText;
    }

    private bool IsEnabledForSearch()
    {
        return IsSearchEnabled;
    }

    private bool HasActiveRules()
    {
        return HasRules;
    }

    /// <summary>
    /// ApplyRules replaces this collection rather than changing it, so a caller that kept an
    /// earlier result will not see rules applied later.
    /// </summary>
    private ObservableCollection<Rule> GetRules()
    {
         return ViewModelLocator.ProjectedRules;
    }

    private Rule GetSelectedRule()
    {
        return ViewModelLocator!.SelectedRule;
    }

    #endregion
}
