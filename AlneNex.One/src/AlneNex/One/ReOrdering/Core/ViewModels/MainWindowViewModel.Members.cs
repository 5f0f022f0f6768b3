/*
 * The members the other parts of the main view model use and none of them declares: the window
 * and its enabled state, the parameter being numbered, the derived instance lists and button
 * flags, the handlers the navigators, the window and the Revit requests call back, and the load
 * that fills the lists for the current scope (whole model, active view or the selection the
 * window opened with).
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit;
using Support;
using GeometryLine = AlneNex.One.GeometryLibrary.Line;
using GeometryPoint = AlneNex.One.GeometryLibrary.Point.Point3D;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;
using ParameterInfo = AlneNex.One.ReOrdering.Core.Models.ParameterInfo;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public partial class MainWindowViewModel
{
    private bool isEnabled;
    private ObservableCollection<ParameterInfo> parameters = new ObservableCollection<ParameterInfo>();
    private ParameterInfo selectedParameter;
    private HashSet<long> scopeIds;

    /// <summary>
    /// The main window; it sets itself here.
    /// </summary>
    public Window Window { get; set; }

    /// <summary>
    /// False while an operation runs, which also disables the commands.
    /// </summary>
    public bool IsEnabled
    {
        get => isEnabled;
        set => SetProperty(ref isEnabled, value);
    }

    /// <summary>
    /// Switching the scope reloads the lists for it.
    /// </summary>
    public CurrentState CurrentState
    {
        get => ElementsOption;
        set
        {
            ElementsOption = value;
            _ = RunInitializationAsync();
        }
    }

    /// <summary>
    /// The numberable parameters all shown types share.
    /// </summary>
    public ObservableCollection<ParameterInfo> Parameters
    {
        get => parameters;
        set => SetProperty(ref parameters, value);
    }

    /// <summary>
    /// The parameter the numbering writes; choosing one selects the parameter of that name on
    /// every instance.
    /// </summary>
    public ParameterInfo SelectedParameter
    {
        get => selectedParameter;
        set
        {
            selectedParameter = value;
            foreach (var instance in Instances ?? new ObservableCollection<Instance>())
            {
                var parameter = instance.ParameterInfoCollection.FirstOrDefault(p => p.Name == value?.Name);
                if (parameter != null) instance.SelectedParameter = parameter;
            }

            OnPropertyChanged(nameof(SelectedParameter));
            OnPropertyChanged(nameof(ParamValue));
        }
    }

    /// <summary>
    /// The checked rows of the list, in list order.
    /// </summary>
    public List<Instance> SelectedInstances => FilteredInstances?.Where(i => i.IsSelected).ToList() ?? new List<Instance>();

    /// <summary>
    /// The instances in the order the last ordering gave them.
    /// </summary>
    public IList<Instance> OrderedInstances { get; set; } = new List<Instance>();

    public bool HasElements { get; set; }

    public bool IsOrderButtonEnabled { get; set; }

    public bool IsAnyCategorySelected { get; set; }

    public bool IsAnyFamilySelected { get; set; }

    public bool IsAnyTypeSelected { get; set; }

    public int NumberOfCategories { get; set; }

    /// <summary>
    /// Whether the numbering panel is open.
    /// </summary>
    public bool IsPanelCalled { get; set; } = true;

    public bool IsCalculationButtonInRulesEnabled { get; set; }

    public bool IsSaveButtonInRulesEnabled { get; set; }

    public bool CanCalculate { get; set; } = true;

    public bool CanApply { get; set; } = true;

    private Document ActiveDocument => AppState.ActiveUIDocument?.Document;

    private bool CanCommandExecute(object parameter) => IsEnabled;

    /// <summary>
    /// Closes the manual-ordering window when one is open.
    /// </summary>
    internal void CloseManualOrderer()
    {
        manualOrderer?.Close();
        manualOrderer = null;
    }


    /// <summary>
    /// Marks each instance as in or out of the current scope and reloads the category, family and
    /// type lists from the instances in scope.
    /// </summary>
    private Task RunInitializationAsync()
    {
        var uiDocument = AppState.ActiveUIDocument;
        if (uiDocument is null || InstanceCategories is null) return Task.CompletedTask;

        var inView = new HashSet<long>(new FilteredElementCollector(uiDocument.Document, uiDocument.ActiveView.Id)
            .ToElementIds().Select(id => id.Value));
        scopeIds = ElementsOption switch
        {
            CurrentState.ActiveView => inView,
            CurrentState.Selection => new HashSet<long>(uiDocument.Selection.GetElementIds().Select(id => id.Value)),
            _ => null,
        };
        foreach (var instance in InstanceCategories.SelectMany(c => c.Instances))
        {
            instance.IsInActiveView = inView.Contains(instance.Id);
        }

        ReloadCategories();
        OnTypeSelectionChangedAsync();
        ConfigureMenuItemVisibility();
        return Task.CompletedTask;
    }

    private bool IsInScope(Instance instance) => scopeIds is null || scopeIds.Contains(instance.Id);

    private void RefreshInstances() => _ = RunInitializationAsync();

    /// <summary>
    /// The list shows the instances in scope of the checked types, through a view that the search
    /// filters and that sorts by parameter value, as ResetParameters builds it.
    /// </summary>
    private void OnTypeSelectionChangedAsync()
    {
        FilteredInstances = FilterInstances(IsInScope);
        Instances = FilteredInstances;
        var view = new System.Windows.Data.ListCollectionView(FilteredInstances);
        view.Filter += MatchesSearch;
        view.CustomSort = new InstanceParameterComparer(true);
        InstancesView = view;
        UpdateExpanderStates();
        UpdateSelectedStatus();
    }

    private void OnFamiliesCheckBoxChanged(bool isChecked) => OnCategorySelectionChanged();

    private void OnTypesCheckBoxChanged(bool isChecked) => OnFamilySelectionChanged();

    /// <summary>
    /// Recounts the checked rows; the ordering buttons need at least one.
    /// </summary>
    private void OnDataEntryCheckBoxChanged(bool isChecked)
    {
        UpdateSelectedStatus();
        EnableBatchButtons = NoOfSelectedElements > 0;
        EnableOrderButton = NoOfSelectedElements > 0;
        EnableLineOrderButton = NoOfSelectedElements > 0;
    }

    /// <summary>
    /// Pushes the header check box to every row.
    /// </summary>
    public void CheckElements()
    {
        foreach (var instance in FilteredInstances ?? new ObservableCollection<Instance>())
        {
            instance.UpdateOrder(IsSelectAllChecked ?? false);
        }

        OnDataEntryCheckBoxChanged(IsSelectAllChecked ?? false);
    }

    /// <summary>
    /// Numbers the checked rows in the order the list shows them.
    /// </summary>
    public Task Apply()
    {
        var ordered = InstancesView?.Cast<Instance>().Where(i => i.IsSelected).ToList() ?? SelectedInstances;
        if (ordered.Count == 0)
        {
            Commons.UI.Windows.ShowMessage.Show(LangDictRO.PleaseSelectAtLeastOneElementApplyOrder, Window, 250);
            return Task.CompletedTask;
        }

        OrderedInstances = ordered;
        var request = new ApplyOrderingValueEvent
        {
            Instances = ordered,
            Window = Window,
            TransactionName = "ReOrdering_Apply",
            Numbering = CreateSequenceNumbering(),
        };
        request.TaskFinished += OnTaskFinished;
        request.FallbackTaskFinished += OnFallbackTaskFinished;
        request.ApplyFinished += OnApplyFinished;
        RevitController.Instance.ExternalEventManager.AddRequest(request);
        RevitController.Instance.ExternalEvent.Raise();
        return Task.CompletedTask;
    }

    private void OnTaskFinished()
    {
        Window?.Dispatcher.Invoke(new Action(RefreshView));
    }

    private void OnApplyFinished(List<Instance> instances)
    {
        UpdateSelectedStatus();
        UpdateButtonStates();
    }

    /// <summary>
    /// Gives the instance the parameter the numbering writes by default: its Mark when it has one,
    /// otherwise its first numberable parameter by name.
    /// </summary>
    private static void SetDefaultParameters(Instance instance)
    {
        instance.SelectedParameter = instance.ParameterInfoCollection.FirstOrDefault(p => p.Id == (long)BuiltInParameter.ALL_MODEL_MARK)
                                     ?? instance.ParameterInfoCollection.OrderBy(p => p.Name).FirstOrDefault();
    }

    private void ApplyPreferences(VisualizePreferences preferences)
    {
        ColorRamps = new ObservableCollection<Commons.VisualizeFeature.Models.ColorRamp>(preferences.ColorRamps);
    }

    /// <summary>
    /// The isolate menu item offers to end an isolation the active view shows, and to isolate
    /// otherwise.
    /// </summary>
    private void ConfigureMenuItemVisibility()
    {
        isIsolated = !CategorySorting.IsElementsIsolate();
        IsolateMenuItemLabel = isIsolated ? LangDictCommon.IsolateHighlightedElements : LangDictCommon.UnisolateHighlightedElements;
    }

    private static CustomValue CreateParameterCustomValue(ParameterInfo parameter)
    {
        return new CustomValue { Value = parameter.Name, Id = parameter.Id, Type = CustomValueType.Parameter };
    }

    private static Curve GetElementBoundaryCurve(ElementId elementId)
    {
        return (AppState.ActiveUIDocument.Document.GetElement(elementId)?.Location as LocationCurve)?.Curve;
    }

    private static GeometryLine ToGeometryLine(Autodesk.Revit.DB.Line line)
    {
        XYZ start = line.GetEndPoint(0), end = line.GetEndPoint(1);
        return new GeometryLine(new GeometryPoint(start.X, start.Y, start.Z), new GeometryPoint(end.X, end.Y, end.Z));
    }

    private Instance FindMatchingInstance(ElementPolygon polygon)
    {
        return Instances.First(instance => instance.Id == polygon.Id);
    }

    /// <summary>
    /// A polygon counts as reached only when the segment reaching it is one of the given lines.
    /// </summary>
    private static void CheckPolygonValidity(List<GeometryLine> lines, List<ElementPolygon> polygons)
    {
        foreach (var polygon in polygons)
        {
            polygon.IsIntersect &= polygon.IntersectIndex >= 0 && polygon.IntersectIndex < lines.Count;
        }
    }
}
