/*
 * Keeps the chosen rule set as an XML file in the add-in's location folder, filters the instance
 * list by search text, writes original parameter values back to instances, and warns when no
 * instance qualifies. Most private methods are one-line accessors that hand a property of this
 * class to the window. The shared state is the rule and instance collections,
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
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UI.Windows;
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
    /// must come before SaveRules, which serializes Rules.
    /// </summary>
    private void ApplyRules(ObservableCollection<Rule> rules)
    {
        Rules = new ObservableCollection<Rule>(rules);
        SaveRules();
    }

    /// <summary>
    /// Builds the same path that LoadRules reads, so a set saved here is the one loaded next time.
    /// CreateDirectory makes any missing folders on that path and does nothing when they already
    /// exist. The serializer's result is not used.
    /// </summary>
    private void SaveRules()
    {
        var address = AlneNexApplication.LocalAppDataFolder;
        var fileAddress = Path.Combine(address, Configurations.SelectedRuleFileName);
        Directory.CreateDirectory(Path.GetDirectoryName(fileAddress)!);
        var result = XMLUtility.SerialiseInfo(Rules, fileAddress);
    }

    /// <summary>
    /// Reads the file that SaveRules writes, at the same location-folder path.
    /// </summary>
    private ObservableCollection<Rule> LoadRules()
    {
        var address = AlneNexApplication.LocalAppDataFolder;
        var fileAddress = Path.Combine(address, Configurations.SelectedRuleFileName);
        return XMLUtility.DeserialiseInfo<ObservableCollection<Rule>>(fileAddress);
    }

    #endregion

    #region Command

    public ICommand ClearSearchCommand => new ActionCommand(ClearSearch);
    public ICommand SearchCommand => new ActionCommand(Search);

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
        Search();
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
        if (Instances == null || Instances.Count <= 0) return;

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
            if (!entity.CategoryName.Contains(SearchText, StringComparison.OrdinalIgnoreCase) &&
                !entity.FamilyName.Contains(SearchText, StringComparison.OrdinalIgnoreCase) &&
                !entity.TypeName.Contains(SearchText, StringComparison.OrdinalIgnoreCase) &&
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
        return ResetOverridesActions;
    }

    private DropDownItemViewModel GetSelectedDropDownItem()
    {
        return SelectedResetOverrideAction;
    }

    private ObservableCollection<ColorRamp> GetColorRamps()
    {
        return ColorRamps;
    }

    private ColorRamp GetSelectedColorRamp()
    {
        return SelectedColorRamp;
    }

    private bool IsFilterActive()
    {
        return isLoading;
    }

    private string GetStatusText()
    {
        return isolateMenuItemLabel!;
    }

    private bool CanEdit()
    {
        return IsDataEntryEnabled;
    }

    private bool IsPanelOpen()
    {
        return IsPanelCalled;
    }

    private bool HasChanges()
    {
        return Instances?.Any(i => i.IsModified) ?? false;
    }

    private bool IsGroupingEnabled()
    {
        return IsTypeExpanded;
    }

    private bool CanMoveUp()
    {
        return EnableLineOrderButton;
    }

    private bool IsPending()
    {
        return !IsEnabled;
    }

    private bool IsLocked()
    {
        return !EnableOrderButton;
    }

    private bool IsExpanded()
    {
        return IsFamilyExpanded;
    }

    private bool IsDirty()
    {
        return IsolateChecked;
    }

    private bool IsSelectable()
    {
        return IsTypesSelectionEnabled;
    }

    private bool GetIsReady()
    {
        return dataGridVisible;
    }

    private int GetInstanceCount()
    {
        return NoOfElements;
    }

    private int GetRuleCount()
    {
        return Rules?.Count ?? 0;
    }

    private string GetDisplayName()
    {
        return NumberingHeaderName;
    }

    private CurrentState GetCurrentState()
    {
        return ElementsOption;
    }

    private ObservableCollection<ParameterInfo> GetParameters()
    {
        // Returns null when no instance is selected.
        return Parameters;
    }

    private ParameterInfo GetSelectedParameter()
    {
        return SelectedParameter;
    }

    private bool IsParameterFilterOn()
    {
        return SelectedParameter != null;
    }

    /// <summary>
    /// Null means either no locator or no answer from it, so callers must handle three states.
    /// </summary>
    private bool? GetTriStateFlag()
    {
        return IsSelectAllChecked;
    }

    private ObservableCollection<Instance> GetInstances()
    {
        return FilteredInstances;
    }

    private IList GetItems()
    {
        return SelectedItems;
    }

    private bool IsCollapsed()
    {
        return IsAnyTypeSelected;
    }

    private bool IsSorted()
    {
        return NoOfSelectedElements > 0;
    }

    private bool IsValid()
    {
        return IsAnyCategorySelected;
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
        return CategoryNavigatorViewModel;
    }

    private NavigatorViewModel<InstanceFamily> GetFamilyNavigator()
    {
        return FamilyNavigatorViewModel;
    }

    private NavigatorViewModel<InstanceType> GetTypeNavigator()
    {
        return TypeNavigatorViewModel;
    }

    private string GetNameFilter()
    {
        return CategoriesExpanderLabel;
    }

    private string OnSelectedInstanceFamilyFilter()
    {
        return FamiliesExpanderLabel;
    }

    private string OnSelectedInstanceTypeFilter()
    {
        return TypesExpanderLabel;
    }

    /// <summary>
    /// Caches the holder's current orderer each time the event fires, so manualOrderer follows the
    /// latest manual order.
    /// </summary>
    private void OnManualOrderChanged(object sender, EventArgs e)
    {
        manualOrderer = null;
    }

    /// <summary>
    /// Restores each free instance, one that is neither fixed nor tagged, to its selected
    /// parameter's OriginalValue. It then refreshes that instance's properties as an existing
    /// element. Fixed and tagged instances keep their current values.
    /// </summary>
    private void UpdateInstanceParameters()
    {
        foreach (var item in Instances)
        {
            if (item.Element.Pinned || item.HasError) continue;

            item.ResetValue();
            item.UpdateStates = UpdateStates.Existing;
        }
    }

    /// <summary>
    /// Refreshes the view first, then warns when no instance is fixed. All returns true on an empty
    /// list, so an empty list also shows the warning.
    /// </summary>
    private void ShowAllInstancesWarning()
    {
        InstancesView.Refresh();

        if (Instances.All(x => !x.Element.Pinned))
        {
            var myResult = ShowMessage.Show(TranslationKeys.ELEMENTSHAVEBASEDONTOPOGRAPHY, Window, 250d, MessageBoxButtons.OK);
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
        foreach (var item in FilteredInstances)
        {
            if (item.Element.Pinned || item.HasError) continue;

            item.ResetValue();
            item.UpdateStates = UpdateStates.Existing;
        }
    }

    /// <summary>
    /// Same pattern as ShowAllInstancesWarning with IsTagged as the test. The warning also shows
    /// when the list is empty.
    /// </summary>
    private void WarnIfAllDeselected()
    {
        InstancesView.Refresh();

        if (Instances.All(x => !x.HasError))
        {
            var myResult = ShowMessage.Show(TranslationKeys.ELEMENTSHAVEBASEDONTOPOGRAPHY, Window, 250d, MessageBoxButtons.OK);
        }
    }

    private string GetHeaderText()
    {
        return CategoriesExpanderLabel;
    }

    private string GetTooltipText()
    {
        return FamiliesExpanderLabel;
    }

    private string GetFooterText()
    {
        return TypesExpanderLabel;
    }

    private string GetErrorText()
    {
        return ExpanderLabel;
    }

    private bool IsEnabledForSearch()
    {
        return IsTypesEnabled;
    }

    private bool HasActiveRules()
    {
        return IsRulesChecked;
    }

    /// <summary>
    /// ApplyRules replaces this collection rather than changing it, so a caller that kept an
    /// earlier result will not see rules applied later.
    /// </summary>
    private ObservableCollection<Rule> GetRules()
    {
         return Rules;
    }

    private Rule GetSelectedRule()
    {
        return SelectedRule;
    }

    #endregion
}
