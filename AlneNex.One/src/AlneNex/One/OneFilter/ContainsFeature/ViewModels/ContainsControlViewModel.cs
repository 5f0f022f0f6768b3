/*
 * Drives the Contains panel: it builds the list of container elements of the chosen type, from the
 * current document or from linked models, and holds the computed ElementsContainer mappings that
 * other code fills through ClearMapping and PopulateMapping. Nearly every action (select, isolate,
 * section box, set value, export, visualize) works on the same set: mappings that are checked and
 * pass PassesElementFilter, turned into ElementIds from their Contained ids. Init,
 * ElementsOptionChanged, PostMessages, RefreshContainerList and the window-activation handler each
 * replace Containers and rebind ContainerCollection to a fresh default view filtered by
 * PassesContainerFilter. Grid isolation runs through an external event and flips isolateModeActive
 * when it finishes, so one menu item alternates between isolating and resetting.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.UI;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SectionBox.Helpers;
using AlneNex.One.SectionBox.Models.Enums;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Input;
using Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

public partial class ContainsControlViewModel : AlneNex.One.OneFilter.CommonLibrary.ViewModels.ControlViewModel
{
    #region Fields

    /// <summary>
    /// View over CalculatedMappings, filtered by PassesElementFilter; it is created once in Init
    /// and only refreshed afterwards.
    /// </summary>
    private ICollectionView mappingsCollection;
    /// <summary>
    /// View over Containers, filtered by PassesContainerFilter; it is replaced whenever Containers
    /// is replaced, because a default view is tied to one collection instance.
    /// </summary>
    private ICollectionView containerCollection;

    private IEnumerable<string> hiddenColumns;
    ObservableCollection<ElementsContainer> calculatedMapping = new();
    private ObservableCollection<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel> _categories;
    ObservableCollection<ContainerViewModel> containers;
    /// <summary>
    /// Supplies container types, categories and container elements for the current document and for
    /// links; it is initialized in the constructor and disposed when the window closes.
    /// </summary>
    private readonly CategoryCollector _ContainerTypeSelector;

    AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel selectedType;

    /// <summary>
    /// True means the next grid isolate request isolates the highlighted elements; false means it
    /// resets temporary isolation. OnIsolationToggled flips it after each completed command.
    /// </summary>
    internal bool isolateModeActive = true;

    bool hideUncheckedContainers;
    bool _useLinkedFiles;
    string categorySearchText;
    string containerSearchText;
    string elementsSearchText;

    Dictionary<string, object> disciplines;
    Dictionary<string, object> selectedDisciplines;

    private List<ParameterInfo> parameters;

    ParameterInfo selectedCustomParam;
    private string containerLabel;
    private string _isolateMenuItemLabel;

    /// <summary>
    /// 1 selects containers and categories from the current document, 2 from linked models; the
    /// list-building methods only handle these two values.
    /// </summary>
    int elementsOption = 0;
    bool allContinersSelected = false;

    #endregion

    #region Ctors

    public ContainsControlViewModel(UIDocument uiDoc, Window wnd) : base(uiDoc)
    {
        // The call order matters: the collector must be initialized and ElementsOption set to 1
        // before Init, because Init reads SelectedType from the collector and branches on
        // ElementsOption.
        Trace.WriteEnterMethod(nameof(ContainsControlViewModel));
        Container = wnd;

        // Closing the window disposes the collector, and every activation of the window re-reads
        // link data while in link mode.
        wnd.Closed += OnWindowClosed;
        Container.Activated += DatabaseLargeElementsCheckedChange;
        _ContainerTypeSelector = new CategoryCollector(uiDoc.Document);
        _ContainerTypeSelector.Initialize();

        ElementsOption = 1;

        Init();

        //Subscriptions
        EventAggregator.Instance.Subscribe<int>(this, OnReceiveVisualizeContext, AlneNex.One.OneFilter.CommonLibrary.Messaging.Context.VisualizeButtonClicked);
        // The Contains message carries a dictionary whose first key becomes the new ElementsOption
        // and whose values are the elements passed in from another tab.
        EventAggregator.Instance.Subscribe<Dictionary<int, IEnumerable<Element>>>(this, PostMessages, AlneNex.One.OneFilter.CommonLibrary.Messaging.Context.ContainsButtonClicked);
        Trace.WriteExitMethod(nameof(ContainsControlViewModel));
    }


    #endregion


    #region Properties
    public string IsolateMenuItemLabel
    {
        get { return _isolateMenuItemLabel; }
        set
        {
            _isolateMenuItemLabel = value;
            OnPropertyChanged(() => IsolateMenuItemLabel);
        }
    }
    public List<Element> ElementsPassFromLevelsTab { get => _elementsPassFromLevelsTab; set => _elementsPassFromLevelsTab = value; }
    private List<Element> _elementsPassFromLevelsTab = [];
    public int ElementsOption
    {
        get => elementsOption; set
        {
            elementsOption = value;
            OnPropertyChanged("ElementsOption");
        }
    }

    public ICollectionView MappingsCollection
    {
        get { return mappingsCollection; }
        set
        {
            mappingsCollection = value;
            OnPropertyChanged(() => MappingsCollection);
        }
    }


    public ICollectionView ContainerCollection
    {
        get { return containerCollection; }
        set
        {
            containerCollection = value;
            OnPropertyChanged(() => ContainerCollection);
        }
    }

    public ObservableCollection<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel> Categories
    {
        get { return _categories; }
        set
        {
            _categories = value;
            OnPropertyChanged(() => Categories);
        }
    }

    public ObservableCollection<ContainerViewModel> Containers
    {
        get { return containers; }
        set
        {
            containers = value;
            OnPropertyChanged(() => Containers);
        }
    }

    public List<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel> ContainerType
    {
        // Reads the collector on every access, so the bound list follows whatever the collector
        // currently returns.
        get { return _ContainerTypeSelector.ContainersCategories; }
    }

    public AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel SelectedType
    {
        get
        {
            // With nothing chosen yet, the first type from the collector is used; every list
            // builder casts its Id to BuiltInCategory, so the collection must not be empty.
            return selectedType ?? _ContainerTypeSelector.ContainersCategories.First();
        }
        set
        {
            selectedType = value;
            OnPropertyChanged(() => SelectedType);
            // The container view is announced together with the type so bindings that depend on it
            // re-read it when the type changes.
            OnPropertyChanged(() => ContainerCollection);
        }
    }

    public ObservableCollection<ElementsContainer> CalculatedMappings
    {
        get
        {
            return calculatedMapping;
        }
        set
        {
            calculatedMapping = value;
            OnPropertyChanged(() => CalculatedMappings);
        }
    }
    public bool HideUncheckedContainersChecked
    {
        get { return hideUncheckedContainers; }
        set
        {
            hideUncheckedContainers = value;
            OnPropertyChanged(() => HideUncheckedContainersChecked);
        }
    }

    public bool AllContinersSelected
    {
        get { return allContinersSelected; }
        set
        {
            allContinersSelected = value;
            OnPropertyChanged(() => AllContinersSelected);
        }
    }

    public bool UseLinkedFilesChecked
    {
        get { return _useLinkedFiles; }
        set
        {
            _useLinkedFiles = value;
            OnPropertyChanged(() => UseLinkedFilesChecked);
        }
    }

    public string CategoriesSearchText
    {
        get { return categorySearchText; }
        set
        {
            categorySearchText = value;
            OnPropertyChanged(() => CategoriesSearchText);
        }
    }

    public string ContainersSearchText
    {
        get { return containerSearchText; }
        set
        {
            containerSearchText = value;
            OnPropertyChanged(() => ContainersSearchText);
        }
    }
    public string ElementsSearchText
    {
        get { return elementsSearchText; }
        set
        {
            elementsSearchText = value;
            OnPropertyChanged(() => ElementsSearchText);
        }
    }

    public IEnumerable<string> HiddenColumns
    {
        get { return hiddenColumns; }
        private set
        {
            // Assigning the same list instance again raises no change notification; a new list
            // always does, even with equal content.
            if (ReferenceEquals(value, hiddenColumns))
                return;
            hiddenColumns = value;
            OnPropertyChanged(() => HiddenColumns);
        }
    }

    public List<ParameterInfo> Parameters
    {
        get { return parameters; }
        set
        {
            parameters = value;
            OnPropertyChanged(() => Parameters);
        }
    }

    public ParameterInfo SelectedCustomParam
    {
        get { return selectedCustomParam; }
        set
        {
            selectedCustomParam = value;
            OnPropertyChanged(() => SelectedCustomParam);
        }
    }


    public string ContainerLabel
    {
        get { return containerLabel; }
        set
        {
            containerLabel = value;
            OnPropertyChanged("ContainerLabel");
        }
    }

    /// <summary>
    /// Each command property creates a new DelegateCommand on every read, and all of them are
    /// always executable.
    /// </summary>
    public CommandBase HideUncheckedContsCommand
    {
        get { return new DelegateCommand(OnHideUncheckedConts, x => true); }
    }

    public Dictionary<string, object> Disciplines
    {
        get { return disciplines; }
        set
        {
            disciplines = value;
            OnPropertyChanged(() => Disciplines);
        }
    }
    public Dictionary<string, object> SelectedDisciplines
    {
        get { return selectedDisciplines; }
        set
        {
            selectedDisciplines = value;
            OnPropertyChanged(() => SelectedDisciplines);
        }
    }

    public CommandBase RefreshContainersCommand
    {
        get { return new DelegateCommand(RefreshContainerList, x => true); }
    }

    public CommandBase<CheckBox> UncheckAllContsCommand { get => new DelegateCommand<CheckBox>(OnUncheckAllContainers, x => true); }

    public CommandBase<object> SelectAndZoomToHighlightedItemsCommand
    {
        get { return new DelegateCommand<object>(OnSelectAndZoomToHighlightedItems, x => true); }
    }

    public CommandBase<object> SelectHighlightedItemsCommand
    {
        get { return new DelegateCommand<object>(OnSelectHighlightedItems, x => true); }
    }

    public CommandBase<object> IsolateHighlightedItemsCommand
    {
        get { return new DelegateCommand<object>(OnIsolateHighlightedItems, x => true); }
    }

    public CommandBase<object> SelectHighlightedContainersCommand
    {
        get { return new DelegateCommand<object>(OnSelectHighlightedContainers, x => true); }
    }

    public CommandBase<object> ShowHighlightedContainersCommand
    {
        get { return new DelegateCommand<object>(OnShowHighlightedContainers, x => true); }
    }

    public CommandBase UseLinkedFilesCommand
    {
        get { return new DelegateCommand(OnUseLinkedFilesAction, x => true); }
    }

    public CommandBase<Window> IsolateCommand
    {
        get { return new DelegateCommand<Window>(Isolate, v => true); }
    }

    public CommandBase<Window> SetValueCommand
    {
        get { return new DelegateCommand<Window>(SetValue, v => true); }
    }

    public CommandBase ExportActionChangedCommand
    {
        get { return new DelegateCommand(OnExportActionChanged, (o) => true); }
    }

    public CommandBase<Window> SectionBoxCommand
    {
        get { return new DelegateCommand<Window>(CreateSectionBox, (o) => true); }
    }
    #endregion

    /// <summary>
    /// Runs when the user switches between current document and links: it reloads the categories
    /// for that source, rebuilds the containers for the selected type, rebinds the filtered view,
    /// then calls RefreshContainerList, which builds the containers once more and applies column
    /// and label settings.
    /// </summary>
    [BindableMethod("ElementsOptionChanged")]
    public void ElementsOptionChanged()
    {
        List<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel> categories = null;
        IEnumerable<ContainerViewModel> containers = null;

        //In Current Document
        if (ElementsOption == 1)
        {
            categories = _ContainerTypeSelector.GetCategoriesInActiveDoc();
            // Containers built here are never marked as linked, even in link mode; only
            // OnUseLinkedFilesAction adds containers with the linked flag set.
            containers = _ContainerTypeSelector.GetElementsOfCategory((BuiltInCategory)SelectedType.CategoryId).Select(x => new ContainerViewModel(_document, x, false, ""));
        }
        //Within Link
        else if (ElementsOption == 2)
        {
            categories = _ContainerTypeSelector.GetCategoriesInActiveView();
            containers = _ContainerTypeSelector.GetElementsOfCategoryInActiveView((BuiltInCategory)SelectedType.CategoryId).Select(x => new ContainerViewModel(_document, x, false, ""));
        }
        Categories = new ObservableCollection<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel>(categories.OrderBy(x => x.Name));
        Containers = new ObservableCollection<ContainerViewModel>(containers);
        ContainerCollection = CollectionViewSource.GetDefaultView(Containers);
        ContainerCollection.Filter += PassesContainerFilter;
        RefreshContainerList();
    }

    [BindableMethod("CustomParameterSelectionChanged")]
    public void CustomParameterSelectionChanged()
    {
        // Each container reads the value of the newly chosen parameter from the current document,
        // so the custom column shows values for that parameter.
        Containers.ToList().ForEach(container =>
        {
            container.SetParameterValue(_document, SelectedCustomParam);
        });
    }

    /// <summary>
    /// Answers the visualize request only for context 2, by publishing the elements of the checked,
    /// visible mappings to the other tab.
    /// </summary>
    private void OnReceiveVisualizeContext(int context)
    {
        if (context == 2)
        {
            // The query is deferred: Any runs it once, and each consumer that enumerates the
            // published sequence calls GetElement again.
            var list = CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x)).SelectMany(x => x.ContainedElements.Select(y => _document.GetElement(new ElementId(y.ElementId))));
            if (list.Any()) { EventAggregator.Instance.Publish(list, AlneNex.One.OneFilter.CommonLibrary.Messaging.Context.ElementsPassedFromOtherTab); }
        }
    }

    /// <summary>
    /// Loads elements handed over from another tab: their categories are all checked, isolation
    /// options are reset, and the elements are kept in ElementsPassFromLevelsTab for later mapping.
    /// </summary>
    private void PostMessages(Dictionary<int, IEnumerable<Element>> passedElements)
    {
        // Only the first dictionary entry sets the source option and the categories, but the
        // stored elements are flattened from all entries.
        ElementsOption = passedElements.First().Key;

        List<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel> categories = new List<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel>(_ContainerTypeSelector.GetCategoriesOfElements(passedElements.First().Value));
        categories.ForEach(category => category.IsSelected = true);

        IEnumerable<ContainerViewModel> containers = null;
        // Containers are always taken from the current document here, whatever ElementsOption the
        // message set.
        containers = _ContainerTypeSelector.GetElementsOfCategory((BuiltInCategory)SelectedType.CategoryId).Select(x => new ContainerViewModel(_document, x, false, ""));

        Categories = new ObservableCollection<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel>(categories.OrderBy(x => x.Name));
        isolateModeActive = true;
        IsolateMenuItemLabel = Local.IsolateElements;
        IsolateChecked = false;
        ElementsPassFromLevelsTab = passedElements.Values.SelectMany(x => x).ToList();

        Containers = new ObservableCollection<ContainerViewModel>(containers);
        ContainerCollection = CollectionViewSource.GetDefaultView(Containers);
        ContainerCollection.Filter += PassesContainerFilter;
        // Refreshing the mappings view reapplies the element search to whatever mappings are
        // already present.
        MappingsCollection.Refresh();
    }

    private void Init()
    {
        Trace.WriteEnterMethod(nameof(ContainsControlViewModel));
        // The current selection and any linked selections are registered before the lists are
        // built, so the panel starts from what the user already had selected.
        SelectionInfo.SaveCurrentSelection();
        foreach (SelectionInfo item in SelectionLabels.GetLinkedSelections(_document))
        {
            ActiveSelectionRegistry.Instance.Register(item);
        }
        List<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel> categories = null;
        IEnumerable<ContainerViewModel> containers = null;
        //In Current Document
        if (ElementsOption == 1)
        {
            categories = _ContainerTypeSelector.GetCategoriesInActiveDoc();
            containers = _ContainerTypeSelector.GetElementsOfCategory((BuiltInCategory)SelectedType.CategoryId).Select(x => new ContainerViewModel(_document, x, false, ""));
        }
        //Within Link
        else if (ElementsOption == 2)
        {
            categories = _ContainerTypeSelector.GetCategoriesInActiveView();
            containers = _ContainerTypeSelector.GetElementsOfCategoryInActiveView((BuiltInCategory)SelectedType.CategoryId).Select(x => new ContainerViewModel(_document, x, false, ""));
        }
        Categories = new ObservableCollection<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel>(categories.OrderBy(x => x.Name));
        Containers = new ObservableCollection<ContainerViewModel>(containers);
        ContainerCollection = CollectionViewSource.GetDefaultView(Containers);
        ContainerCollection.Filter += PassesContainerFilter;

        // Only Init creates the mappings view; later rebuilds of the mapping list Clear and Add to
        // the same collection so that this view stays valid.
        MappingsCollection = CollectionViewSource.GetDefaultView(CalculatedMappings);
        MappingsCollection.Filter += PassesElementFilter;

        IsolateMenuItemLabel = Local.IsolateElements;
        // The isolate toggle starts unchecked; EnableIsolateElements and IsolationFinished later
        // set it from the real state of the active view.
        IsolateChecked = false;
        Trace.WriteExitMethod(nameof(ContainsControlViewModel));
    }

    /// <summary>
    /// Returns the panel to its empty state: categories and containers are unchecked, mappings
    /// cleared and all action buttons disabled.
    /// </summary>
    internal void ResetControls()
    {
        foreach (AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel category in Categories)
        {
            category.IsSelected = false;
        }
        foreach (ContainerViewModel container in Containers)
        {
            container.IsSelected = false;
        }
        CollectionViewSource.GetDefaultView(ContainerCollection).Refresh();
        CalculatedMappings?.Clear();

        SectionBoxEnabled = false;
        IsSetValueEnabled = false;
        IsolateEnabled = false;
        IsSelectEnabled = false;
        ExportToExcelEnabled = false;
        IsZoomEnabled = false;

        // Reapplies the linked-files checkbox: listed linked containers are removed, then appended
        // again when it is checked, and the container view is rebound.
        foreach (ContainerViewModel container in Containers.Where(x => x.IsLinked).ToList())
        {
            Containers.Remove(container);
        }
        OnUseLinkedFilesAction();

        if (MappingsCollection != null)
        {
            CollectionViewSource.GetDefaultView(MappingsCollection).Refresh();
        }
        if (ContainerCollection != null)
        {
            CollectionViewSource.GetDefaultView(ContainerCollection).Refresh();
        }
    }

    public void ClearMapping()
    {
        CalculatedMappings.Clear();
    }

    /// <summary>
    /// Appends every computed container to the existing mappings without clearing them, so callers
    /// run ClearMapping first when they want a fresh result.
    /// </summary>
    public void PopulateMapping(Dictionary<ContainerKey, ElementsContainer> containers)
    {
        containers.Values.ToList().ForEach(d =>
        {
            CalculatedMappings.Add(d);
        });
    }
    /// <summary>
    /// Counts elements over the mappings that pass the text filter. Example: visible mappings
    /// holding 3 and 5 elements with only the first checked give 8 in total and 3 checked,
    /// formatted in that order into the status text.
    /// </summary>
    public void InitializeContainersView()
    {
        int NumberOfAllElements = 0;
        int NumberOfCheckedElements = 0;

        foreach (ElementsContainer list in CalculatedMappings.Where(x => PassesElementFilter(x)))
        {
            NumberOfAllElements += list.InstanceCount;
            if (list.IsSelected)
            {
                NumberOfCheckedElements += list.InstanceCount;
            }
        }

        RaiseSelectedContainersChanged();
        RaiseCheckedElementsChanged();
        FilterStatus = string.Format(Local.ElementsChecked, NumberOfAllElements, NumberOfCheckedElements);

    }

    /// <summary>
    /// Sets the isolate button from the view state. With an active view and at least one checked,
    /// visible mapping the button is enabled; if the view already has temporary hide/isolate on,
    /// the toggle is also marked checked.
    /// </summary>
    public void EnableIsolateElements()
    {
        var isolate = false;
        var selected = false;

        if (!SelectionLabels.HasActiveView(_uidocument))
        {
            IsolateEnabled = false;
        }
        else if (CalculatedMappings.Any(x => x.IsSelected && PassesElementFilter(x)))
        {
            if (_uidocument.ActiveView.IsTemporaryHideIsolateActive())
            {
                isolate = true;
                selected = true;
            }
            else
            {
                isolate = true;
            }
        }
        else
        {
            isolate = false;
        }

        IsolateEnabled = isolate;

        // The toggle is synced only while Contains is the active control type, so this panel does
        // not overwrite another panel's isolation state.
        if (IsolationSource == ControlType.Contains)
        {
            if (selected)
            {
                if (!IsolateChecked)
                {
                    IsolateChecked = true;
                    // Returning here skips the uncheck branch below once the toggle has just been
                    // set.
                    return;
                }
            }
            if (!selected)
            {
                if (IsolateChecked)
                {
                    IsolateChecked = false;
                }
            }
        }
    }

    /// <summary>
    /// Select, set value, export and isolate are enabled together, and only when at least one
    /// checked mapping passes the element search.
    /// </summary>
    public void EnableDisableSelectionControls()
    {
        if (!CalculatedMappings.Any(x => x.IsSelected && PassesElementFilter(x)))
        {
            IsSelectEnabled = false;
            IsSetValueEnabled = false;
            ExportToExcelEnabled = false;
            IsolateEnabled = false;
            return;
        }

        IsSelectEnabled = true;
        IsSetValueEnabled = true;
        ExportToExcelEnabled = true;
        IsolateEnabled = true;
    }

    /// <summary>
    /// Filter callback for the mappings view. Non-ElementsContainer items are rejected, an empty
    /// search accepts everything, and otherwise a match in container, category, family or type name
    /// is enough.
    /// </summary>
    internal bool PassesElementFilter(object usedCategory)
    {
        ElementsContainer container = usedCategory as ElementsContainer;
        if (container is null) return false;
        if (string.IsNullOrEmpty(ElementsSearchText)) return true;

        if (ContainsText(container.ContainerElementName, ElementsSearchText)
            || ContainsText(container.CategoryName, ElementsSearchText)
            || ContainsText(container.FamilyName, ElementsSearchText))
            return true;

        return ContainsText(container.TypeName, ElementsSearchText);
    }

    /// <summary>
    /// Filter callback for the container view. The search text must match the name or the number;
    /// after that, with hide-unchecked on only checked containers remain. Example: search "10" with
    /// hide-unchecked on keeps a checked container numbered "101" and drops an unchecked one.
    /// </summary>
    internal bool PassesContainerFilter(object usedCategory)
    {
        ContainerViewModel container = usedCategory as ContainerViewModel;

        if (container is null) return false;

        bool isContent = false;
        if (!string.IsNullOrEmpty(ContainersSearchText))
        {
            isContent = ContainsText(container.Name, ContainersSearchText) || ContainsText(container.Number, ContainersSearchText);
        }
        else
        {
            isContent = true;
        }

        if (isContent)
        {
            if (HideUncheckedContainersChecked)
            {
                isContent = container.IsSelected;
            }
            else
            {
                isContent = true;
            }
        }

        return isContent;
    }

    private void CreateSectionBox(Window wnd)
    {
        // Elements are resolved by id in the current document, so the list holds whatever
        // GetElement returns for each contained id.
        List<Element> Elements = CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x)).SelectMany(x => x.ContainedElements.Select(y => _document.GetElement(new ElementId(y.ElementId)))).ToList();

        SectionBoxManager.ShowSectionBox("OneFilter", _uidocument, SectionBoxPluginOpened.FromPlugin, Log.Instance, Elements, wnd);
    }

    /// <summary>
    /// Supplies the ids the base class acts on. With none it shows a notice and returns the empty
    /// list; otherwise it clears the current selection first and then returns the ids.
    /// </summary>
    protected override List<ElementId> GetSelectedElements(Window wnd)
    {
        var elementsId = CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x)).SelectMany(x => x.ContainedElements.Select(y => new ElementId(y.ElementId))).ToList();
        if (elementsId.Count == 0)
        {
            ShowMessage.Show(Local.NoElementsSelected, wnd, 250);
            return elementsId;
        }
        _uidocument.Selection.SetElementIds(new List<ElementId>());
        return elementsId;
    }

    /// <summary>
    /// Adds or removes linked containers of the selected type in the existing Containers collection
    /// instead of rebuilding it, so current-document containers keep their checked state.
    /// </summary>
    private void OnUseLinkedFilesAction()
    {
        if (UseLinkedFilesChecked)
        {
            ElementFilter filter = null;
            BuiltInCategory category = (BuiltInCategory)SelectedType.CategoryId;
            // The filter is chosen once from the selected type; a type not listed here leaves it
            // null, and then no linked elements are collected.
            if (category == BuiltInCategory.OST_Rooms)
            {
                filter = new RoomFilter();
            }
            else if (category == BuiltInCategory.OST_Areas)
            {
                filter = new AreaFilter();
            }
            else if (category == BuiltInCategory.OST_MEPSpaces)
            {
                filter = new SpaceFilter();
            }
            else if (SelectedType.CategoryId == ContainerCategories.ZoneId)
            {
                filter = new ElementCategoryFilter(ContainerCategories.Zone);
            }
            else if (category == BuiltInCategory.OST_Mass)
            {
                filter = new ElementCategoryFilter(BuiltInCategory.OST_Mass);
            }
            else if (category == BuiltInCategory.OST_VolumeOfInterest)
            {
                filter = new ElementCategoryFilter(BuiltInCategory.OST_VolumeOfInterest);
            }

            FilteredElementCollector linkTypes = new FilteredElementCollector(_document)
                .OfCategory(BuiltInCategory.OST_RvtLinks)
                .OfClass(typeof(RevitLinkType));
            List<Element> elements = null;
            Dictionary<string, bool> loadedDocuments = new Dictionary<string, bool>();

            foreach (RevitLinkType linkType in linkTypes)
            {
                // Each link type is matched against open documents by title. Example: a link type
                // named "Tower.rvt" matches a document titled "Tower".
                foreach (Document linkedDocument in _document.Application.Documents)
                {
                    string linkName = linkType.Name.EndsWith(".rvt") ? linkType.Name.Substring(0, linkType.Name.Length - 4) : linkType.Name;
                    if (linkedDocument.Title == linkName)
                    {
                        // Keying by PathName makes sure each linked document is collected only
                        // once, even when several link types resolve to it.
                        if (!loadedDocuments.TryGetValue(linkedDocument.PathName, out bool _))
                        {
                            loadedDocuments.Add(linkedDocument.PathName, true);
                            FilteredElementCollector collector = new FilteredElementCollector(linkedDocument);
                            if (filter != null)
                            {
                                // Only instances are taken; WhereElementIsNotElementType leaves
                                // out type elements.
                                elements = collector.WherePasses(filter).WhereElementIsNotElementType().ToElements().ToList();
                            }
                            if (elements != null)
                            {
                                foreach (Element element in elements)
                                {
                                    // Linked containers keep their own linked document and the
                                    // link type name so later code can tell them apart through
                                    // IsLinked.
                                    Containers.Add(new ContainerViewModel(linkedDocument, element, true, linkType.Name));
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // ToList takes a snapshot first, because removing from Containers while enumerating it
            // directly would throw.
            foreach (ContainerViewModel container in Containers.Where(x => x.IsLinked).ToList())
            {
                Containers.Remove(container);
            }
        }

        // The view is rebound and the filter attached again in both branches, so search and
        // hide-unchecked apply to the changed list.
        ContainerCollection = CollectionViewSource.GetDefaultView(Containers);
        ContainerCollection.Filter += PassesContainerFilter;
    }

    /// <summary>
    /// Toolbar isolate: collects the checked, visible mappings and passes their element ids to the
    /// shared IsolateElements routine under the Contains control type.
    /// </summary>
    private void Isolate(Window wnd)
    {
        IsolationSource = ControlType.Contains;

        var elements = CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x))
            .SelectMany(y => y.ContainedElements.Select(z => new ElementId(z.ElementId))).ToList();

        Isolate(wnd, elements, ControlType.Contains);
    }

    /// <summary>
    /// Opens the set-value dialog over only the checked mappings that pass the search, and shows a
    /// notice instead when there are none.
    /// </summary>
    public void SetValue(Window owner)
    {
        if (CalculatedMappings.Any(x => x.IsSelected && PassesElementFilter(x)))
        {
            var dialog = new SetValueWindow(_uidocument, CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x)), owner);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _ = dialog.ShowDialog();
            return;
        }
        ShowMessage.Show(Local.NoContentToSetParameter, Container, 250);
    }

    /// <summary>
    /// Replaces the document selection with every contained element of the checked, visible
    /// mappings; an empty result leaves the selection as it was and shows a notice.
    /// </summary>
    public void Select()
    {
        List<ElementId> elementIdCache = new List<ElementId>();

        foreach (ElementsContainer container in CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x)))
        {
            elementIdCache.AddRange(container.ContainedElements.Select(x => new ElementId(x.ElementId)));
        }

        try
        {
            if (elementIdCache.Count > 0)
            {
                _uidocument.Selection.SetElementIds(elementIdCache);
            }
            else
            {
                ShowMessage.Show(Local.NoElementsSelected, Container, 250);
            }
        }
        catch (Exception ex)
        {
            // Any failure from the selection call is reported instead of being thrown to the UI.
            SelectionLabels.ReportError(ex);
        }
    }

    /// <summary>
    /// The two flags passed to Export pick the output: Excel uses false, false; CSV true, false;
    /// Google Drive false, true. None exports nothing.
    /// </summary>
    private void OnExportActionChanged()
    {
        IEnumerable<ElementsContainer> containers = CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x));
        switch (SelectedExportAction.Action)
        {
            case ExportAction.Excel:
                ContainedElementLabels.Export(_document, containers, false, false);
                break;
            case ExportAction.Csv:
                ContainedElementLabels.Export(_document, containers, true, false);
                break;

            case ExportAction.GoogleDrive:

                ContainedElementLabels.Export(_document, containers, false, true);
                break;
            case ExportAction.None:
                break;
        }
        // The selector always returns to its first entry afterwards, so picking the same action
        // again raises a new change.
        SelectedExportAction = ExportActions.First();
    }

    #region "Button Commands"
    /// <summary>
    /// Acts on the rows highlighted in the grid, which arrive as an IList of ElementsContainer, not
    /// on the checked mappings.
    /// </summary>
    private void OnSelectAndZoomToHighlightedItems(object e)
    {
        List<ElementId> Elements = new List<ElementId>();

        foreach (ElementsContainer container in (IList)e)
        {
            Elements.AddRange(container.ContainedElements.Select(x => new ElementId(x.ElementId)));
        }

        try
        {
            if (Elements.Count > 0)
            {
                _uidocument.Selection.SetElementIds(Elements);
                // Selection is set before zooming so the shown elements are also the selected
                // ones.
                _uidocument.ShowElements(Elements);
            }
        }
        catch (Exception exc)
        {
            SelectionLabels.ReportError(exc);
        }
    }

    /// <summary>
    /// Toggles isolation from the grid context menu. In isolate mode it clears any temporary
    /// isolation on the active view, then isolates the highlighted rows' elements; otherwise it
    /// queues a command that ends temporary isolation.
    /// </summary>
    private void OnIsolateHighlightedItems(object e)
    {
        if (isolateModeActive)
        {
            if (_document.ActiveView.IsTemporaryHideIsolateActive())
            {
                _document.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
            }

            IList items = (IList)e;
            List<ElementId> Elements = new List<ElementId>();
            foreach (object item in items)
            {
                Elements.AddRange((item as ElementsContainer).ContainedElements.Select(x => new ElementId(x.ElementId)));
            }

            // Ids that IsNotIsolatable flags are removed before isolating and counted so the user
            // can be told some were left out.
            List<ElementId> excluded = Elements.Where(IsNotIsolatable).ToList();
            Elements = Elements.Except(excluded).ToList();

            string message = "";
            if (excluded.Count > 0)
            {
                message += Local.SomeElementsCannotBeIsolated + " ";
                if (Elements.Count == 0)
                {
                    // When every id was excluded the list is set to null, so the code below
                    // combines both notices into one message.
                    Elements = null;
                }
            }

            if (Elements != null && Elements.Count > 0)
            {
                if (excluded.Count > 0)
                {
                    ShowMessage.Show(message, Container, 250);
                }

                IsolateViewCommand isolateCommand = new IsolateViewCommand { Elements = Elements };
                // The isolate runs through an external event; OnIsolationToggled is hooked to
                // TaskFinished so the mode flag flips only after the command has completed.
                ExternalEventHandlerProvider.Handler.SetCommand(isolateCommand);
                isolateCommand.TaskFinished += OnIsolationToggled;
                ExternalEventHandlerProvider.Event.Raise();
                return;
            }

            message += Local.NoElementsToIsolate;
            ShowMessage.Show(message, Container, 250);
            return;
        }

        DisableTemporaryIsolateCommand resetCommand = new DisableTemporaryIsolateCommand();
        ExternalEventHandlerProvider.Handler.SetCommand(resetCommand);
        resetCommand.TaskFinished += OnIsolationToggled;
        ExternalEventHandlerProvider.Event.Raise();
    }

    /// <summary>
    /// Called when either isolate or reset finishes: the flag is inverted and the menu label set to
    /// the action the next click will perform.
    /// </summary>
    private void OnIsolationToggled()
    {
        isolateModeActive = !isolateModeActive;
        if (isolateModeActive)
        {
            IsolateMenuItemLabel = Local.IsolateElements;
            return;
        }
        IsolateMenuItemLabel = Local.ResetTemporaryIsolation;
    }

    private void OnSelectHighlightedItems(object e)
    {
        List<ElementId> Elements = new List<ElementId>();

        foreach (ElementsContainer container in (IList)e)
        {
            Elements.AddRange(container.ContainedElements.Select(x => new ElementId(x.ElementId)));
        }
        try
        {
            if (Elements.Count > 0)
            {
                _uidocument.Selection.SetElementIds(Elements);
            }
        }
        catch (Exception exc)
        {
            SelectionLabels.ReportError(exc);
        }
    }

    /// <summary>
    /// Selects the highlighted containers themselves; as soon as any highlighted container is
    /// linked, the method returns without changing the selection.
    /// </summary>
    private void OnSelectHighlightedContainers(object e)
    {
        List<ElementId> Elements = new List<ElementId>();
        foreach (ContainerViewModel container in (IList)e)
        {
            if (container.IsLinked)
            {
                return;
            }
            Elements.Add(container.ContainerElement.Id);
        }
        try
        {
            if (Elements.Count > 0)
            {
                _uidocument.Selection.SetElementIds(Elements);
            }
        }
        catch (Exception exc)
        {
            SelectionLabels.ReportError(exc);
        }
    }

    /// <summary>
    /// Selects and zooms to the highlighted containers, and returns without doing anything as soon
    /// as one of them is linked.
    /// </summary>
    private void OnShowHighlightedContainers(object e)
    {
        List<ElementId> Elements = new List<ElementId>();

        foreach (ContainerViewModel container in (IList)e)
        {
            if (container.IsLinked)
            {
                return;
            }
            Elements.Add(container.ContainerElement.Id);
        }
        try
        {
            if (Elements.Count > 0)
            {
                _uidocument.Selection.SetElementIds(Elements);

                _uidocument.ShowElements(Elements);
            }
        }
        catch (Exception exc)
        {
            SelectionLabels.ReportError(exc);
        }
    }

    /// <summary>
    /// Reapplies PassesContainerFilter so a change of the hide-unchecked box takes effect right
    /// away.
    /// </summary>
    private void OnHideUncheckedConts()
    {
        CollectionViewSource.GetDefaultView(ContainerCollection).Refresh();
    }

    /// <summary>
    /// Rebuilds the container list for the current type and source with every container unchecked,
    /// then sets the hidden grid columns, appends linked containers if requested, and updates
    /// labels and the custom parameter.
    /// </summary>
    internal void RefreshContainerList()
    {
        if (ElementsOption == 1)
        {
            Containers = new ObservableCollection<ContainerViewModel>(_ContainerTypeSelector.GetElementsOfCategory((BuiltInCategory)SelectedType.CategoryId).Select(x =>
            {
                ContainerViewModel container = new ContainerViewModel(_document, x, false, "");
                container.IsSelected = false;
                return container;
            }));
        }
        else if (ElementsOption == 2)
        {
            Containers = new ObservableCollection<ContainerViewModel>(_ContainerTypeSelector.GetElementsOfCategoryInActiveView((BuiltInCategory)SelectedType.CategoryId).Select(x =>
            {
                ContainerViewModel container = new ContainerViewModel(_document, x, false, "");
                container.IsSelected = false;
                return container;
            }));
        }

        // Zones and masses hide the sheet-format column set; every other type hides the general
        // format set.
        if (SelectedType.CategoryId == ContainerCategories.ZoneId || SelectedType.CategoryId == (long)BuiltInCategory.OST_Mass)
        {
            var columns = new List<string>();
            columns.AddRange(Formats.GetSheetFormats());
            HiddenColumns = columns;
        }
        else
        {
            var columns = new List<string>();
            columns.AddRange(Formats.GetFormats());
            HiddenColumns = columns;
        }

        if (UseLinkedFilesChecked)
        {
            // OnUseLinkedFilesAction rebinds the view itself, so only the else branch rebinds
            // here.
            OnUseLinkedFilesAction();
        }
        else
        {
            ContainerCollection = CollectionViewSource.GetDefaultView(Containers);
            ContainerCollection.Filter += PassesContainerFilter;
        }

        string typeName = SelectedType.Name;

        AllContainersLabel = Local.All + " " + typeName;

        ContainerLabel = Local.Containers;
        // Label and custom parameter are reset first, so an empty list shows the generic label
        // with no parameter chosen.
        SelectedCustomParam = null;

        if (Containers.Count > 0)
        {
            ContainerLabel = Containers.First().ContainerElement.Category?.Name;

            // The parameters are read from the first container only, and the default among them is
            // used for the whole list.
            Parameters = Containers.First().GetParameter();
            SelectedCustomParam = Containers.First().GetDefaultParameter(Parameters);
        }
    }

    private void OnUncheckAllContainers(CheckBox x)
    {
        if (x != null)
        {
            x.IsChecked = false;
        }
    }
    #endregion

    /// <summary>
    /// After an isolation run the toggle follows the view: with no active view it is disabled and
    /// unchecked; with checked, visible mappings it is checked only while temporary hide/isolate is
    /// active. With no such mappings it is left unchanged.
    /// </summary>
    public override void IsolationFinished()
    {
        if (!SelectionLabels.HasActiveView(_uidocument))
        {
            IsolateEnabled = false;
            IsolateChecked = false;
            return;
        }

        if (CalculatedMappings.Any(x => x.IsSelected && PassesElementFilter(x)))
        {
            if (_uidocument.ActiveView.IsTemporaryHideIsolateActive())
            {
                IsolateChecked = true;
                return;
            }
            IsolateChecked = false;
        }

    }

    private void OnWindowClosed(object sender, EventArgs e)
    {
        _ContainerTypeSelector.Dispose();
    }

    /// <summary>
    /// Runs on every window activation but works only in link mode: link categories are reloaded,
    /// and containers are rebuilt only when the collector reports linked elements of the selected
    /// type.
    /// </summary>
    private void DatabaseLargeElementsCheckedChange(object sender, EventArgs e)
    {
        if (ElementsOption == 2)
        {
            var categories = _ContainerTypeSelector.GetCategoriesInActiveView();
            Categories = new ObservableCollection<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel>(categories.OrderBy(x => x.Name).ToList());

            if (_ContainerTypeSelector.IsActiveViewEligibleForChange((BuiltInCategory)SelectedType.CategoryId))
            {
                Containers = new ObservableCollection<ContainerViewModel>(_ContainerTypeSelector.GetElementsOfCategoryInActiveView((BuiltInCategory)SelectedType.CategoryId).Select(x => new ContainerViewModel(_document, x, false, "")));
                ContainerCollection = CollectionViewSource.GetDefaultView(Containers);
                ContainerCollection.Filter += PassesContainerFilter;
                // The rebuilt containers start unchecked, so the select-all flag is cleared to
                // match.
                AllContinersSelected = false;
            }
        }
    }

    #region Written from the callers

    private bool _isSelectEnabled;
    private bool _isSetValueEnabled;
    private bool _isZoomEnabled;
    private string _filterStatus;
    private string _allContainersLabel;

    /// <summary>
    /// The window the tab lives in; notices are shown over it.
    /// </summary>
    public Window Container { get; set; }

    public bool IsSelectEnabled
    {
        get => _isSelectEnabled;
        set { _isSelectEnabled = value; OnPropertyChanged(() => IsSelectEnabled); }
    }

    public bool IsSetValueEnabled
    {
        get => _isSetValueEnabled;
        set { _isSetValueEnabled = value; OnPropertyChanged(() => IsSetValueEnabled); }
    }

    public bool IsZoomEnabled
    {
        get => _isZoomEnabled;
        set { _isZoomEnabled = value; OnPropertyChanged(() => IsZoomEnabled); }
    }

    /// <summary>
    /// The status line: all and checked elements of the mappings shown.
    /// </summary>
    public string FilterStatus
    {
        get => _filterStatus;
        set { _filterStatus = value; OnPropertyChanged(() => FilterStatus); }
    }

    /// <summary>
    /// The header of the select-all box of the containers, after the chosen container type.
    /// </summary>
    public string AllContainersLabel
    {
        get => _allContainersLabel;
        set { _allContainersLabel = value; OnPropertyChanged(() => AllContainersLabel); }
    }

    /// <summary>
    /// The categories shown with each category, by its id (the collector's table).
    /// </summary>
    internal Dictionary<long, List<AlneNex.One.OneFilter.CommonLibrary.UI.Controls.ICategoryViewModel>> RelatedCategories => _ContainerTypeSelector.SubCategories;

    /// <summary>
    /// The checked mappings that pass the search, for the value builder.
    /// </summary>
    internal IEnumerable<ElementsContainer> GetCheckedContainers() => CalculatedMappings.Where(x => x.IsSelected && PassesElementFilter(x));

    /// <summary>
    /// The rows' checks changed: the status line and the buttons follow.
    /// </summary>
    internal void ResetContainerSelection()
    {
        InitializeContainersView();
        EnableDisableSelectionControls();
        EnableIsolateElements();
    }

    private void RaiseSelectedContainersChanged() => OnPropertyChanged(() => Containers);

    private void RaiseCheckedElementsChanged() => OnPropertyChanged(() => CalculatedMappings);

    /// <summary>
    /// Whether the text holds the searched text, whatever the case.
    /// </summary>
    private static bool ContainsText(string text, string search) =>
        text != null && text.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;

    /// <summary>
    /// An element that can't be hidden in the active view, so temporary isolation can't take it.
    /// </summary>
    private bool IsNotIsolatable(ElementId id) => !(_document.GetElement(id)?.CanBeHidden(_document.ActiveView) ?? false);

    #endregion
}
