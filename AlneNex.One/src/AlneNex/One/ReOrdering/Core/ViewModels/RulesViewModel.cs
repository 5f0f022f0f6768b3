/*
 * Drives the dialog in which a renumbering rule is assembled from two lists: available values (the
 * supplied items plus writable project information parameters) and used values, whose order
 * defines the rule. Both constructors fill these collections, wrap them in collection views, build
 * the reset-parameter options and then show the window modally, so construction blocks until the
 * dialog closes. Commands move values between the lists or reorder the used list, and custom text
 * or counters are added straight into the used list. Apply copies the used list, separator and
 * reset choice into OutputRule, editing the loaded rule in place or asking for a name through a
 * save dialog. When editing, values that match no available item are reported first, and the rule
 * dialog opens only after that reports window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ReOrdering.Core.Models.Reports;
using AlneNex.One.ReOrdering.Core.Services;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using Parameter = Autodesk.Revit.DB.Parameter;
using StorageType = Autodesk.Revit.DB.StorageType;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public partial class RulesViewModel : ViewModelBase, ICreateRuleViewModel
{
    #region Fields

    /// <summary>
    /// Warnings collected while restoring an edited rule; a non-empty list makes the edit
    /// constructor show the reports window before the rule dialog.
    /// </summary>
    private readonly ObservableCollection<Report> _reports = [];

    /// <summary>
    /// Selections bound from the used list control; may be null, and every command reading it
    /// returns early in that case.
    /// </summary>
    private IList<CustomValue> _selectedUsedParams;

    private IList<CustomValue> _selectedAvailableParams;

    /// <summary>
    /// Options for the reset-parameter picker: a none entry first, then recently used parameters,
    /// then the rest sorted by name.
    /// </summary>
    private List<ResetParameterOption> _resetParamsOptions;

    private ICollectionView _resetParamsView;

    private ResetParameterOption _selectedResetParam;

    /// <summary>
    /// Ordered values making up the rule; Apply copies this list into the rule exactly as ordered.
    /// </summary>
    private ObservableCollection<CustomValue> _usedParams;

    /// <summary>
    /// Values the user can still add; in the edit constructor it leaves out everything already
    /// used.
    /// </summary>
    private ObservableCollection<CustomValue> _availableParams;

    private ICollectionView _usedView;

    private ICollectionView _availableView;

    private bool _includeProjInfoChecked;

    private bool _resetCountOnParameterChange;

    private string _defaultFieldSeparator;

    private string _customField;

    private string _counterStartingNumber;

    /// <summary>
    /// Existing rule names, handed to the save dialog when a new rule is named.
    /// </summary>
    private readonly IEnumerable<string> _rulesNames;

    /// <summary>
    /// Cached by GetStepParameter, so every call returns the same instance and list removals and
    /// equality checks see one object.
    /// </summary>
    private CustomValue _stepParameter;

    /// <summary>
    /// Key under which recent reset parameters are read and stored; may be null.
    /// </summary>
    private readonly string _categoryKey;

    /// <summary>
    /// Cached by GetProjInfoParameters so the project information is read once per view model.
    /// </summary>
    private List<CustomValue> _projInfoParameters;

    /// <summary>
    /// Rule dialog resolved from the container in each constructor; its ShowDialog call blocks
    /// until the window closes.
    /// </summary>
    private readonly ICreateRule _window;

    private Rule _outputRule;

    /// <summary>
    /// Set by Apply: the edit mode for an edited rule, otherwise the mode reported by the save
    /// dialog.
    /// </summary>
    private string _mode;
    #endregion Fields

    #region ctor

    /// <summary>
    /// Create rule
    /// </summary>
    /// <param name="names">Rule names</param>
    /// <param name="items">Custom values</param>
    /// <param name="categoryKey">Category key</param>
    public RulesViewModel(IEnumerable<string> names, IEnumerable<CustomValue> items, string categoryKey = null)
    {
        this._rulesNames = names;
        _categoryKey = categoryKey;
        // The window is resolved and parented first, but DataContext is assigned only at the end,
        // once every bound collection exists.
        _window = ContainerHolder.Container.GetService<ICreateRule>(false);
        _window.Owner = AppState.MainWindow;
        _window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        // Project information values are appended after the supplied items; CustomValueFilter
        // hides them until IncludeProjInfoChecked is set.
        var itemsSource = items.ToList();
        itemsSource.AddRange(GetProjInfoParameters());

        var projInfoStep = GetStepParameter();

        AvailableParams = new ObservableCollection<CustomValue>(itemsSource);

        AvailableView = CollectionViewSource.GetDefaultView(AvailableParams);
        AvailableView.Filter += CustomValueFilter;
        // The view sorts by the Value property, independent of the order of the underlying
        // collection.
        AvailableView.SortDescriptions.Add(new SortDescription("Value", ListSortDirection.Ascending));

        // A new rule starts with only the start/step element in the used list.
        UsedParams = new ObservableCollection<CustomValue> { GetStepParameter() };

        UsedView = CollectionViewSource.GetDefaultView(UsedParams);
        DefaultFieldSeparator = "-";

        // Reset options are built from all available items, so any Parameter-type value can
        // restart the count.
        SetResetParameters(itemsSource, ResetParameterList.Items);

        _window.DataContext = this;

        // Blocks until the dialog closes; Apply sets OutputRule and Mode before closing it.
        var result = _window.ShowDialog();
    }

    /// <summary>
    /// Edit rule
    /// </summary>
    /// <param name="names">Rule names</param>
    /// <param name="items">Custom values</param>
    /// <param name="editedRule">Rule to edit</param>
    /// <param name="categoryKey">Category key</param>
    public RulesViewModel(IEnumerable<string> names, IEnumerable<CustomValue> items, Rule editedRule, string categoryKey = null)
    {
        // Working copy of the rule's values; entries that cannot be restored are removed from it
        // so indexes used below refer to the surviving sequence.
        var selectedParams = editedRule.CustomValues.ToList();

        _rulesNames = names;
        _categoryKey = categoryKey;

        OutputRule = editedRule;

        _window = ContainerHolder.Container.GetService<ICreateRule>(false);
        _window.Owner = AppState.MainWindow;
        _window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        var itemsSource = items.ToList();
        itemsSource.AddRange(GetProjInfoParameters());

        var newUsedParams = new List<CustomValue>();
        foreach (var usedParameter in selectedParams)
        {
            // Each stored value is replaced by the matching available item found through Equals,
            // so the used list holds the available instances; unmatched values are dropped here.
            var matchedItem = itemsSource.FirstOrDefault(x => x.Equals(usedParameter));

            if (matchedItem is not null)
                newUsedParams.Add(matchedItem);
        }

        UsedParams = new ObservableCollection<CustomValue>(newUsedParams);

        // Counters, custom text and start/step are never among the available items, so only the
        // remaining kinds are checked for loss.
        var pasteLaterParamsNames = selectedParams.Where(x => x.Type != CustomValueType.Counter
                                                              && x.Type != CustomValueType.CustomField
                                                              && x.Type != CustomValueType.StartStep);

        foreach (var pasteLaterName in pasteLaterParamsNames.ToList())
        {
            if (UsedParams.Any(x => x.Equals(pasteLaterName)))
                continue;

            // Each lost value yields a warning report carrying its name.
            Reports.Add(new FailedParameterReport
            {
                ParameterName = pasteLaterName.Value,
                Warning = LangDictRO.ParameterDoesNotExistsInCategories,
                ReportState = ReportStates.Warning
            });

            pasteLaterName.IsValid = false;
            selectedParams.Remove(pasteLaterName);
        }

        // Generated values are inserted at their index in the reduced working list, restoring
        // their place among matched values. Example: working list [P1, Counter, P2] gives
        // UsedParams [P1, P2] after matching; the counter's index 1 inserts it between them,
        // giving [P1, Counter, P2]. Inserting in list order keeps earlier indexes valid for later
        // ones.
        foreach (var customValue in selectedParams)
        {
            if (customValue.Type == CustomValueType.Counter
                || customValue.Type == CustomValueType.CustomField
                || customValue.Type == CustomValueType.StartStep
                )
            {
                UsedParams.Insert(selectedParams.IndexOf(customValue), customValue);
            }
        }

        UsedView = CollectionViewSource.GetDefaultView(UsedParams);

        // A rule lacking the start/step element gets one appended at the end.
        if (!UsedParams.Any(x => x.Type == CustomValueType.StartStep))
            UsedParams.Add(GetStepParameter());

        // Except uses the values' equality, so every used item is left out of the available list.
        AvailableParams = new ObservableCollection<CustomValue>(itemsSource.Except(UsedParams));

        AvailableView = CollectionViewSource.GetDefaultView(AvailableParams);
        AvailableView.Filter += CustomValueFilter;
        AvailableView.SortDescriptions.Add(new SortDescription("Value", ListSortDirection.Ascending));

        DefaultFieldSeparator = editedRule.Separator;
        ResetCountOnParameterChange = editedRule.ResetCountOnParameterChange;

        // The edited rule's reset parameters preselect the matching option.
        SetResetParameters(itemsSource, editedRule.ResetParameters);

        _window.DataContext = this;

        // With warnings pending, the reports window is shown non-modally and the constructor
        // returns at once; OnReportsWindowClosed then clears the reports and opens the rule
        // dialog.
        if (Reports.Count > 0)
        {
            // The reports are handed to the shared UI component, which the reports window is built
            // from.
            ReportingService.Instance.Reports = Reports;
            var reportWindow = new ReportsWindow(ReportingService.Instance, false);

            reportWindow.Owner = AppState.MainWindow;
            reportWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            reportWindow.Closed += OnReportsWindowClosed;

            reportWindow.Show();

            return;
        }

        // Reached only without warnings; blocks until the rule dialog closes.
        var code = _window.ShowDialog();
    }

    #endregion ctor

    #region Commands

    /// <summary>
    /// Each getter returns a new command instance per access; both double-click commands reuse the
    /// handlers of the arrow commands.
    /// </summary>
    public CommandBase AvailableToUsedCommand => new(AvailableToUsed, _ => true);
    public CommandBase AvailableDoubleClickCommand => new(AvailableToUsed, _ => true);
    public CommandBase UsedDoubleClickCommand => new(UsedToAvailable, _ => true);
    public CommandBase UsedToAvailableCommand => new(UsedToAvailable, _ => true);
    public CommandBase MoveToBeginningCommand => new(MoveToBeginning, _ => true);
    public CommandBase MoveUpCommand => new(MoveUp, _ => true);
    public CommandBase MoveDownCommand => new(MoveDown, _ => true);
    public CommandBase MoveToEndCommand => new(MoveToEnd, _ => true);
    /// <summary>
    /// Apply receives the window as its parameter and is enabled only while the used list is
    /// non-empty.
    /// </summary>
    public CommandBase<Window> ApplyCommand => new(Apply, CanExecuteApply);
    public CommandBase ReloadCommand => new(Reload, _ => true);

    #endregion Commands

    #region Properties

    public ObservableCollection<Report> Reports => _reports;

    public Rule OutputRule
    {
        get => _outputRule;
        set => _outputRule = value;
    }

    public string Mode
    {
        get => _mode;
        set => _mode = value;
    }

    public ObservableCollection<CustomValue> UsedParams
    {
        get => _usedParams;
        set
        {
            _usedParams = value;
            OnPropertyChanged(() => UsedParams);
        }
    }

    public ObservableCollection<CustomValue> AvailableParams
    {
        get => _availableParams;
        set
        {
            _availableParams = value;
            OnPropertyChanged(() => AvailableParams);
        }
    }

    public ICollectionView UsedView
    {
        get => _usedView;
        set
        {
            _usedView = value;
            OnPropertyChanged(() => UsedView);
        }
    }

    public ICollectionView AvailableView
    {
        get => _availableView;
        set
        {
            _availableView = value;
            OnPropertyChanged(() => AvailableView);
        }
    }

    public bool IncludeProjInfoChecked
    {
        get => _includeProjInfoChecked;
        set
        {
            _includeProjInfoChecked = value;
            OnPropertyChanged(() => IncludeProjInfoChecked);
        }
    }

    public bool ResetCountOnParameterChange
    {
        get => _resetCountOnParameterChange;
        // Uses SetProperty, while the other setters raise change notification on every assignment.
        set => SetProperty(ref _resetCountOnParameterChange, value);
    }

    public IList<CustomValue> SelectedUsedParams
    {
        get => _selectedUsedParams;
        set
        {
            _selectedUsedParams = value;
            OnPropertyChanged(() => SelectedUsedParams);
        }
    }

    public IList<CustomValue> SelectedAvailableParams
    {
        get => _selectedAvailableParams;
        set
        {
            _selectedAvailableParams = value;
            OnPropertyChanged(() => SelectedAvailableParams);
        }
    }

    public List<ResetParameterOption> ResetParamsOptions
    {
        get => _resetParamsOptions;
        set
        {
            _resetParamsOptions = value;
            OnPropertyChanged(() => ResetParamsOptions);
        }
    }

    public ICollectionView ResetParamsView
    {
        get => _resetParamsView;
        set
        {
            _resetParamsView = value;
            OnPropertyChanged(() => ResetParamsView);
        }
    }

    public ResetParameterOption SelectedResetParam
    {
        get => _selectedResetParam;
        set
        {
            _selectedResetParam = value;
            OnPropertyChanged(() => SelectedResetParam);
        }
    }

    public string DefaultFieldSeparator
    {
        get => _defaultFieldSeparator;
        set
        {
            _defaultFieldSeparator = value;
            OnPropertyChanged(() => DefaultFieldSeparator);
        }
    }

    public string CustomField
    {
        get => _customField;
        set
        {
            _customField = value;
            OnPropertyChanged(() => CustomField);
        }
    }

    public string CounterStartingNumber
    {
        get => _counterStartingNumber;
        set
        {
            _counterStartingNumber = value;
            OnPropertyChanged(() => CounterStartingNumber);
        }
    }

    public IEnumerable<string> RulesNames => _rulesNames;
    #endregion Properties

    #region Hotkeys

    /// <summary>
    /// Enter in a text box adds a custom field or a counter, chosen by the type argument; other
    /// keys are left unhandled.
    /// </summary>
    [BindableMethod("OnKeyDown")]
    public void OnKeyDown(object sender, KeyEventArgs args, string type, bool isEnabled)
    {
        if (!isEnabled)
            return;

        // Ignores events that bubbled up from child elements.
        if (args.Source != sender)
            return;

        var element = sender as TextBox;

        if (element is null)
            return;

        switch (args.Key)
        {
            case Key.Enter:
                {
                    // Enter is marked handled even when the type matches neither case.
                    args.Handled = true;

                    switch (type)
                    {
                        case "Field": AddCustomField(); break;
                        case "Counter": AddCounter(); break;
                    }

                    break;
                }
        }
    }
    #endregion Hotkeys

    #region Methods
    /// <summary>
    /// Builds the project information values once: read-only parameters and those stored as None or
    /// ElementId are skipped, and each remaining one becomes a ProjectInformation value named after
    /// its definition.
    /// </summary>
    private List<CustomValue> GetProjInfoParameters()
    {
        if (_projInfoParameters is not null)
            return _projInfoParameters;

        _projInfoParameters = new List<CustomValue>();

        var infoParameterNames = AppState.ActiveUIDocument.Document.ProjectInformation.Parameters.Cast<Parameter>().ToList();

        foreach (Parameter parameter in infoParameterNames.Where(x => !x.IsReadOnly && x.StorageType != StorageType.None && x.StorageType != StorageType.ElementId))
        {
            var item = new CustomValue
            {
                Value = parameter.Definition.Name
            };
            item.Type = CustomValueType.ProjectInformation;

            CustomValue value = item;

            _projInfoParameters.Add(value);
        }

        return _projInfoParameters;
    }

    /// <summary>
    /// Creates the start/step element on first use and returns that same instance afterwards.
    /// </summary>
    public CustomValue GetStepParameter()
    {
        _stepParameter ??= new CustomValue
        {
            Value = "{ Start | Step }",
            Type = CustomValueType.StartStep
        };

        return _stepParameter;
    }

    /// <summary>
    /// Builds reset options from Parameter-type values with a non-zero Id, keeping the first value
    /// per Id. Recent entries for _categoryKey come first in the store's order, then the others
    /// sorted by Value. Example: Ids 5 Mark, 7 Level and 9 Area with a recent list holding Id 7
    /// produce none, Level (Recent), Area, Mark (Parameters).
    /// </summary>
    private void SetResetParameters(IEnumerable<CustomValue> usedParameters, IEnumerable<ResetParameter> loadedResetParameters = null)
    {
        var matchedResetParameters = usedParameters.Where(x => x.Type == CustomValueType.Parameter && x.Id != 0).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        // Recent entries whose Id matches none of the current parameters are dropped.
        var recentResetParameters = RecentResetStore.GetResetParameterForProjInfo(_categoryKey)
            .Select(x => matchedResetParameters.FirstOrDefault(y => y.Id == x.Id))
            .Where(x => x is not null).ToList();

        var availableResetParameters =
            recentResetParameters.AsEnumerable()
            .Concat(
                matchedResetParameters.Where(x => !recentResetParameters.Contains(x)).OrderBy(x => x.Value)
            );

        var lrp = (loadedResetParameters ?? Enumerable.Empty<ResetParameter>()).ToList();

        // The none option carries Id 0, an Id that the matched parameters above exclude.
        var none = new ResetParameterOption
        {
            Id = 0,
            Name = null,
            DisplayName = LangDictCommon.None,
            GroupName = null
        };

        var options = availableResetParameters.Select(item => new ResetParameterOption
        {
            Id = item.Id,
            Name = item.Value,
            GroupName = recentResetParameters.Contains(item) ? "Recent" : "Parameters"
        });

        // None always heads the list, ahead of every group.
        ResetParamsOptions = new[] { none }.Concat(options).ToList();

        var viewResetParameters = CollectionViewSource.GetDefaultView(ResetParamsOptions);

        // Grouping by GroupName shows recent and other parameters under separate headings.
        viewResetParameters.GroupDescriptions.Clear();
        viewResetParameters.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
        ResetParamsView = viewResetParameters;

        // The first option, in list order, whose Id appears among the loaded reset parameters is
        // selected, so only one is ever chosen; with no match the none option is selected.
        SelectedResetParam = ResetParamsOptions.FirstOrDefault(x => lrp.Any(y => y.Id == x.Id)) ?? none;
    }

    /// <summary>
    /// Returns the dialog to its initial state: parameter values go back to the available list,
    /// while counters, custom text and start/step are discarded, and the used list then holds only
    /// the start/step element.
    /// </summary>
    public void Reload()
    {
        foreach (var customValue in UsedParams)
        {
            if (customValue.Type != CustomValueType.Counter
                && customValue.Type != CustomValueType.CustomField
                && customValue.Type != CustomValueType.StartStep
                )
            {
                AvailableParams.Add(customValue);
            }
        }

        UsedParams.Clear();
        UsedParams.Add(GetStepParameter());

        // The available list is rebuilt sorted by Value and a fresh view is obtained with the
        // filter attached again.
        var itemsSource = AvailableParams.OrderBy(x => x.Value).ToList();

        AvailableParams = new ObservableCollection<CustomValue>(itemsSource);
        AvailableView = CollectionViewSource.GetDefaultView(AvailableParams);
        AvailableView.Filter += CustomValueFilter;

        AvailableView.Refresh();
        UsedView.Refresh();

        // Text inputs, separator and reset flag return to the values a new rule starts with.
        CustomField = "";
        DefaultFieldSeparator = "-";
        ResetCountOnParameterChange = false;

        // Selects the none option; when no options exist it falls back to
        // ParameterResetState.ResetOption.
        SelectedResetParam = ResetParamsOptions is null
            ? null
            : ResetParamsOptions.FirstOrDefault(x => x.IsPlaceholder);
    }

    /// <summary>
    /// Refreshing the view reruns CustomValueFilter so the checkbox state takes effect.
    /// </summary>
    [BindableMethod("IncludeProjectInfo")]
    public void IncludeProjectInfo()
    {
        var view = AvailableView;

        if (view is null)
            return;

        view.Refresh();
    }

    /// <summary>
    /// Adds a counter with the typed starting number at the end of the used list; null or empty
    /// text adds nothing. Example: 10 gives a value shown as Counter (Starting Number: 10). The
    /// text is stored as typed, without parsing.
    /// </summary>
    [BindableMethod("AddCounter")]
    public void AddCounter()
    {
        if (CounterStartingNumber is null)
            return;

        if (!CounterStartingNumber.Equals(""))
        {
            var counter = new CounterCustomValue
            {
                Value = "Counter (Starting Number: " + CounterStartingNumber + ")",
                StartingNumber = CounterStartingNumber
            };
            counter.Type = CustomValueType.Counter;

            CustomValue value = counter;

            UsedParams.Add(value);
        }
    }

    /// <summary>
    /// Adds the typed text as a custom field at the end of the used list; null or empty text adds
    /// nothing, and the input is left as typed.
    /// </summary>
    [BindableMethod("AddCustomField")]
    public void AddCustomField()
    {
        if (CustomField is null)
            return;

        if (!CustomField.Equals(""))
        {
            var item = new CustomValue
            {
                Value = CustomField
            };
            item.Type = CustomValueType.CustomField;

            CustomValue value = item;

            UsedParams.Add(value);
        }
    }

    /// <summary>
    /// Filter for the available view: objects that are not CustomValue are hidden, and project
    /// information values show only while IncludeProjInfoChecked is set.
    /// </summary>
    public bool CustomValueFilter(object o)
    {
        var customValue = o as CustomValue;

        if (customValue is null)
            return false;

        var result = true;

        if (!IncludeProjInfoChecked)
        {
            if (customValue.Type == CustomValueType.ProjectInformation)
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Only a selected option other than none becomes a single ResetParameter; otherwise the list
    /// stays empty.
    /// </summary>
    public void Apply(Window wnd)
    {
        List<ResetParameter> selectedResetParameters;
        if (SelectedResetParam is null || SelectedResetParam.IsPlaceholder)
        {
            selectedResetParameters = [];
        }
        else
        {
            selectedResetParameters = [];

            var selectedParameter = new ResetParameter
            {
                Name = SelectedResetParam.Name,
                Id = SelectedResetParam.Id
            };

            selectedResetParameters.Add(selectedParameter);
        }

        // Editing: the loaded rule is updated in place and keeps its name.
        if (OutputRule is not null)
        {
            OutputRule.CustomValues = UsedParams.ToList();
            OutputRule.Separator = this.DefaultFieldSeparator;
            OutputRule.ResetCountOnParameterChange = ResetCountOnParameterChange;
            OutputRule.ResetParameters = selectedResetParameters;

            Mode = RuleModes.Edit;

            ManageResetParameters(selectedResetParameters);

            // Setting DialogResult on the modal window makes its ShowDialog return true.
            wnd.DialogResult = true;

            wnd.Close();

            return;
        }

        // New rule: a save dialog owned by the rule window asks for a name; cancelling or giving
        // an empty name leaves the rule dialog open and stores nothing.
        var dialogSaveRule = ContainerHolder.Container.GetService<ISaveRule>(false);

        dialogSaveRule.Owner = _window as Window;

        dialogSaveRule.Names = new ObservableCollection<string>(RulesNames.ToList());

        dialogSaveRule.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        var dialogSaveRuleResult = dialogSaveRule.ShowDialog();

        if (dialogSaveRuleResult is false or null)
            return;

        if (string.IsNullOrEmpty(dialogSaveRule.NewName))
            return;

        // The new rule takes the same settings as the edit path, plus the chosen name.
        var rule = new Rule();
        rule.CustomValues = UsedParams.ToList();
        rule.Name = dialogSaveRule.NewName;
        rule.Separator = DefaultFieldSeparator;
        rule.ResetCountOnParameterChange = ResetCountOnParameterChange;
        rule.ResetParameters = selectedResetParameters;

        OutputRule = rule;

        Mode = dialogSaveRule.Mode;

        ManageResetParameters(selectedResetParameters);

        wnd.DialogResult = true;

        wnd.Close();
    }

    /// <summary>
    /// Records the selection as recent for _categoryKey only when the count resets on parameter
    /// change and a parameter was selected.
    /// </summary>
    private void ManageResetParameters(List<ResetParameter> selectedResetParameters)
    {
        if (!ResetCountOnParameterChange)
            return;
        if (selectedResetParameters.Count <= 0)
            return;
        RecentResetStore.LoadResetParameterForProjInfo(_categoryKey, selectedResetParameters);
    }

    private bool CanExecuteApply(Window wnd)
    {
        return UsedParams.Count > 0;
    }

    /// <summary>
    /// Moves the selected available values to the end of the used list; the selection is copied
    /// first because removing items from the bound list can change it.
    /// </summary>
    private void AvailableToUsed()
    {
        if (SelectedAvailableParams is null)
            return;

        var selection = SelectedAvailableParams.ToList();

        foreach (var customValue in selection)
        {
            UsedParams.Add(customValue);
            AvailableParams.Remove(customValue);
        }
    }

    /// <summary>
    /// Counters and custom text are discarded, parameter values return to the available list, and
    /// the start/step element always stays.
    /// </summary>
    private void UsedToAvailable()
    {
        if (SelectedUsedParams is null)
            return;

        var selection = SelectedUsedParams.ToList();
        foreach (var customValue in selection)
        {
            if (customValue.Type == CustomValueType.CustomField || customValue.Type == CustomValueType.Counter)
            {
                UsedParams.Remove(customValue);
            }
            else if (customValue.Type != CustomValueType.StartStep)
            {
                AvailableParams.Add(customValue);
                UsedParams.Remove(customValue);
            }
        }
    }

    /// <summary>
    /// Selected values keep their relative order and take positions 0, 1 and so on. Example: used
    /// [A, B, C, D] with C and A selected gives [A, C, B, D].
    /// </summary>
    private void MoveToBeginning()
    {
        if (SelectedUsedParams is null)
            return;

        var items = SelectedUsedParams.OrderBy(x => UsedParams.IndexOf(x)).ToList();
        var iterator = 0;
        foreach (var customValue in items)
        {
            UsedParams.Move(UsedParams.IndexOf(customValue), iterator);
            iterator++;
        }
    }

    /// <summary>
    /// Works from the top down, moving each selected value up one place; once the topmost selected
    /// value is already at index 0 the loop stops and nothing below it moves. Example: [A, B, C]
    /// with B and C selected gives [B, C, A].
    /// </summary>
    private void MoveUp()
    {
        if (SelectedUsedParams == null) return;

        var items = SelectedUsedParams.OrderBy(x => UsedParams.IndexOf(x)).ToList();
        foreach (var customValue in items)
        {
            var index = UsedParams.IndexOf(customValue);
            var newIndex = index - 1;
            if (newIndex < 0)
                break;
            UsedParams.Move(index, newIndex);
        }
    }

    /// <summary>
    /// Mirrors MoveUp from the bottom: a selected value already last stops the loop. Example: [A,
    /// B, C] with A and B selected gives [C, A, B].
    /// </summary>
    private void MoveDown()
    {
        if (SelectedUsedParams == null) return;

        var items = SelectedUsedParams.OrderByDescending(x => UsedParams.IndexOf(x)).ToList();
        foreach (var customValue in items)
        {
            var index = UsedParams.IndexOf(customValue);
            var newIndex = index + 1;
            if (newIndex >= UsedParams.Count)
                break;
            UsedParams.Move(index, newIndex);
        }
    }

    /// <summary>
    /// Works from the bottom, filling positions from the last one down, so relative order is kept.
    /// Example: [A, B, C, D] with A and C selected gives [B, D, A, C].
    /// </summary>
    private void MoveToEnd()
    {
        if (SelectedUsedParams is null)
            return;

        var items = SelectedUsedParams.OrderByDescending(x => UsedParams.IndexOf(x)).ToList();
        var iterator = UsedParams.Count - 1;

        foreach (var customValue in items)
        {
            UsedParams.Move(UsedParams.IndexOf(customValue), iterator);
            iterator--;
        }
    }

    /// <summary>
    /// Clears the shown reports and only then opens the rule dialog modally, the step the edit
    /// constructor deferred.
    /// </summary>
    private void OnReportsWindowClosed(object sender, EventArgs e)
    {
        ReportingService.Instance.Reports.Clear();
        Reports.Clear();
        var result = _window.ShowDialog();
    }

    #endregion Methods
}
