/*
 * Drives the levels tab: it builds the category list for the current view mode and groups the
 * elements of checked categories into collections. Each group is keyed by category, family, type
 * and the value of the first parameter named after a document level. Category checks and button
 * clicks arrive as event-aggregator messages subscribed in the constructor. Filtering runs through
 * a Revit external event that calls back to regroup only the ids in FilteredElementIds. Selections
 * are published to other tabs or isolated in the view, and the checked categories, view mode and
 * filter schemes can be captured into, or restored from, a LevelControlTemplateInfo profile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.Profiles;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Input;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.CommonLibrary.ViewModels;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using Support;

namespace AlneNex.One.OneFilter.LevelsFeature.ViewModels;

public class LevelsFeatureViewModel : VisualizeControlViewModel
{
    /// <summary>
    /// Backing field for StackPanelEnabled; the setter raises a change notification so bindings
    /// refresh.
    /// </summary>
    private bool _stackPanelEnabled;

    public LevelsFeatureViewModel(UIDocument uiDoc,Window wnd,
        StackPanel mControlPanel) : base(uiDoc, wnd, false)
    {
        // Kept so ProfileChanged can rebuild the filter-set controls inside this panel.
        ControlPanel = mControlPanel;

        // The checked and unchecked category messages both go to the same regrouping method, which
        // rereads every category's state instead of using the payload.
        EventAggregator.Instance.Subscribe<int>(this, SetProfileForVisualizeButton, Context.VisualizeButtonClicked);
        EventAggregator.Instance.Subscribe<int>(this, SetProfileForContainsButton, Context.ContainsButtonClicked);
        EventAggregator.Instance.Subscribe<CategoryViewModel>(this, GettingSelectedCategoryElementInfo, Context.LevelsCategoryChecked);
        EventAggregator.Instance.Subscribe<CategoryViewModel>(this, GettingSelectedCategoryElementInfo, Context.LevelsCategoryUnhecked);
        EventAggregator.Instance.Subscribe<bool>(AllCategoriesSelected, GettingAllCategory, Context.LevelsAllCategoryChecked);
        // Builds Categories and its filtered view for the initial SelectedMode before any category
        // message can arrive.
        SetLevelFamilyType();
        FilteredElementIds = new List<ElementId>();
        SelectedCategories = new List<ICategoryViewModel>();
    }


    public StackPanel ControlPanel { get; set; }
    public List<ICategoryViewModel> SelectedCategories { get; set; }
    /// <summary>
    /// Element ids that LevelFilterContent intersects each type group with; started empty so that
    /// intersection never sees null.
    /// </summary>
    public List<ElementId> FilteredElementIds { get; set; }

    public bool StackPanelEnabled
    {
        get => _stackPanelEnabled;
        set
        {
            _stackPanelEnabled = value;
            this.NotifyPropertyChanged();
        }
    }


    public CommandBase FilterElements => new DelegateCommand(FilterLevelsElements, x => true);
    public CommandBase ClearFilters => new DelegateCommand(ClearLevelsFilters, x => true);

    /// <summary>
    /// Picks the category source by view mode, sorts it by name into a notifying collection, and
    /// wraps it in the default collection view. That view filters through CategoriesFilter and also
    /// sorts by Name.
    /// </summary>
    private void SetLevelFamilyType()
    {
        IList<ICategoryViewModel> categories = SelectedMode switch
        {
            ViewMode.Type =>
                GetCategoriesByFamilySymbolType(categoryBuilder),
            ViewMode.Instance =>
                GetCategoriesByFamilyInstanceType(categoryBuilder,false),
            _ => null
        };
        Categories = new ObservableCollection<ICategoryViewModel>(categories.OrderBy<ICategoryViewModel, string>(category => category.Name));
        CategoriesView = CollectionViewSource.GetDefaultView(Categories);

        CategoriesView.Filter += CategoriesFilter;
        CategoriesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
    }

    /// <summary>
    /// Type mode: the categories of the model's elements that have a type, each with those elements.
    /// </summary>
    private IList<ICategoryViewModel> GetCategoriesByFamilySymbolType(CategoryProvider provider) =>
        GetCategoriesOf(provider, new FilteredElementCollector(_document).WhereElementIsNotElementType()
            .Where(element => element.GetTypeId() != ElementId.InvalidElementId));

    /// <summary>
    /// Instance mode: the categories of the family instances, in the whole model or (inActiveView)
    /// in the active view, each with those instances.
    /// </summary>
    private IList<ICategoryViewModel> GetCategoriesByFamilyInstanceType(CategoryProvider provider, bool inActiveView) =>
        GetCategoriesOf(provider, (inActiveView ? new FilteredElementCollector(_document, _document.ActiveView.Id) : new FilteredElementCollector(_document))
            .OfClass(typeof(FamilyInstance)));

    /// <summary>
    /// Rows of their own for this tab, tagged from the provider's category table: the provider's
    /// lists are cached for every tab, and their rows' check state is shared.
    /// </summary>
    private static IList<ICategoryViewModel> GetCategoriesOf(CategoryProvider provider, IEnumerable<Element> elements)
    {
        var rows = new List<ICategoryViewModel>();
        var groups = elements.Where(element => element.IsValidAndSupported())
            .GroupBy(element => element.Category, ElementIdEquality.CategoryComparer).ToDictionary(group => group.Key, group => group.ToList());
        CategoryElementFlattening.Flatten(null, new Dictionary<long, List<ICategoryViewModel>> { { 0, provider.Categories.ToList() } }, groups, rows, true);
        return rows;
    }

    /// <summary>
    /// Revit model access has to happen inside an API context, so the work is queued on the shared
    /// external event handler and raised rather than run directly.
    /// </summary>
    private void FilterLevelsElements()
    {
        var filterExternalEvent = new FilterExternalEvent { ViewModel = this };

        ExternalEventHandlerProvider.Handler.SetRequest(filterExternalEvent);

        // The callback is attached before Raise, and Revit runs the request later, so
        // LevelFilterContent is attached before the task can finish.
        filterExternalEvent.TaskFinished += LevelFilterContent;
        var result = ExternalEventHandlerProvider.ExternalEvent.Raise();
    }

    /// <summary>
    /// Rebuilds all element groups from scratch from every checked category, whichever category
    /// triggered the message.
    /// </summary>
    public void GettingSelectedCategoryElementInfo(CategoryViewModel tempCats)
    {
        AllCategoriesSelected = Categories.All(category => category.IsSelected);
        // Becomes true as soon as any category is checked.
        AllNotChecked = Categories.Any(x => x.IsSelected); 

        var levelsElementGroupByCategory =
            new Dictionary<CollectionKey, List<Element>>();
        SelectedCategories = Categories
            .Where(category => category.IsSelected).ToList();
        var levelssLst = GetLevelsProfiles();

        foreach (var tempCategoryViewModel in SelectedCategories.Cast<CategoryViewModel>())
        {
            // Splits a category's elements by type id; each resulting list is non-empty, which
            // GetParameterOfLevels relies on.
            var levelElementsGroupByTypeId = tempCategoryViewModel.Elements
                .GroupBy(x => x.GetTypeId())
                .ToDictionary(
                    instance => instance.Key,
                    instance => instance.ToList());

            foreach (var typeGroup in levelElementsGroupByTypeId)
            {
                // An invalid type id leaves type null; GetCollectionKeyForFilterAndGroupedElements
                // then writes "N/A" for family and type.
                var type = (ElementType)_document.GetElement(typeGroup.Key);

                // Chosen once per type from the group's first element and then looked up by name
                // on every element of that type.
                var firstParam = GetParameterOfLevels(levelssLst, typeGroup.Value);

                var parameterWrapped = firstParam is not null ? new ParameterViewModel(firstParam)
                    : null;

                var collectionKeyGroupedElements = GetCollectionKeyForFilterAndGroupedElements(parameterWrapped,
                    typeGroup.Value, type);

                // Adds this type's groups to the combined dictionary that becomes the displayed
                // collections.
                foreach (var pair in collectionKeyGroupedElements) levelsElementGroupByCategory.Add(pair.Key, pair.Value);
            }
        }

        UpdateElementsCollections(levelsElementGroupByCategory);
        SetStatusCount();
    }

    /// <summary>
    /// Walks the levels in collector order and returns the first parameter on the group's first
    /// element whose definition name equals a level name. For example, with levels "L1" and "L2"
    /// and an element carrying only a parameter named "L2", the "L2" parameter is returned. Returns
    /// null when no name matches.
    /// </summary>
    private Parameter? GetParameterOfLevels(List<Level> levelssLst, List<Element> typeGroup)
    {
        foreach (var level in levelssLst)
        {
            if (AlneNex.One.OneFilter.ContainsFeature.ViewModels.ContainsExtensions.GetAllParameters(typeGroup[0], true).FirstOrDefault(parameter => parameter.Definition.Name == level.Name) is { } param)
                return param;
        }
        return null;
    }

    /// <summary>
    /// Turns each key and element list into an ElementsCollection, installs the custom sort and
    /// ApplyElementsFilter on the view, and counts only elements in groups that pass that filter.
    /// For example, groups of 3 and 5 elements where only the second passes give 5.
    /// </summary>
    private void UpdateElementsCollections(
        Dictionary<CollectionKey, List<Element>> levelsElementGroupByCategory)
    {
        var elementsCollectionAsIList = from levelElement in levelsElementGroupByCategory
            select new ElementsCollection(levelElement.Key, levelElement.Value);
        Collections = new ObservableCollection<ElementsCollection>(elementsCollectionAsIList);
        ElementsCollections = CollectionViewSource.GetDefaultView(Collections);

        ((ListCollectionView)ElementsCollections).CustomSort = new ElementsCollectionComparer(true);
        ElementsCollections.Filter = ApplyElementsFilter;
        int ElementsCount = 0 ;
        foreach (var tempLevelElementGroup in Collections.Where(x => ApplyElementsFilter(x)))
        {
            ElementsCount += tempLevelElementGroup.InstanceCount;
        }
        NumberOfInSelectedScopeElements = ElementsCount ;
    }

    /// <summary>
    /// Groups elements that share every key field, so two elements of one type whose level
    /// parameter reads the same value end up in one list. Without a matched parameter, all elements
    /// of the type share one key with "N/A", 0 and StorageType.None.
    /// </summary>
    private Dictionary<CollectionKey, List<Element>> GetCollectionKeyForFilterAndGroupedElements(
        ParameterViewModel parameterWrapped, List<Element> typeGroup, ElementType type)
    {
        var collectionKeyGroupedElements = new Dictionary<CollectionKey, List<Element>>();
        foreach (Element tempelement in typeGroup)
        {
            var tempParameter = parameterWrapped is null ? null : tempelement.LookupParameter(parameterWrapped.Name);

            CollectionKey key = default;
            // Holds the element's category id, not the element's own id.
            key.CategoryId = tempelement.Category.Id.Value;
            key.FamilyName = type?.FamilyName ?? "N/A";
            key.TypeName = type?.Name ?? "N/A";
            key.ParameterValue = tempParameter?.AsValueString() ?? "N/A";
            key.DoubleValue = tempParameter != null ? tempParameter.AsDouble() : 0;
            key.ParameterName = tempParameter?.Definition?.Name ?? "N/A";
            key.ParameterType = tempParameter != null ? tempParameter.StorageType : StorageType.None;
            // Creates the list on the first element of a key and appends to it for later ones.
            if (!collectionKeyGroupedElements.ContainsKey(key))
            {
                collectionKeyGroupedElements.Add(key,new List<Element>{tempelement});
            }
            else
            {
                collectionKeyGroupedElements[key].Add(tempelement);
            }
        }
        return collectionKeyGroupedElements;
    }


    /// <summary>
    /// Callback of the external event: same grouping as GettingSelectedCategoryElementInfo, but
    /// each type group is first narrowed to the ids in FilteredElementIds.
    /// </summary>
    private void LevelFilterContent()
    {
        var levelsElementGroupByCategory = new Dictionary<CollectionKey, List<Element>>();
        var levelssLst = GetLevelsProfiles();
        foreach (var tempCategoryViewModel in Categories.Where(category => category.IsSelected).Cast<CategoryViewModel>())
        {
            var levelElementsGroupByTypeId = tempCategoryViewModel.Elements
                .GroupBy(x => x.GetTypeId())
                .ToDictionary(
                    instance => instance.Key,
                    instance => instance.ToList());

            foreach (var typeGroup in levelElementsGroupByTypeId)
            {
                var type = (ElementType)_document.GetElement(typeGroup.Key);
                // The level parameter is still picked from the unfiltered group, so it exists even
                // when no element of the type survives the filter.
                var firstParam = GetParameterOfLevels(levelssLst, typeGroup.Value);

                var parameterWrapped = firstParam is not null ? new ParameterViewModel(firstParam)
                    : null;

                // Intersect keeps the group's order and drops duplicates; a type with no surviving
                // ids contributes no groups.
                var filteredElements = typeGroup.Value.Select(x => x.Id).Intersect(FilteredElementIds)
                    .Select(_document.GetElement).ToList();

                var collectionKeyGroupedElements = GetCollectionKeyForFilterAndGroupedElements(parameterWrapped,
                    filteredElements, type);

                foreach (var pair in collectionKeyGroupedElements) levelsElementGroupByCategory.Add(pair.Key, pair.Value);
            }
        }

        UpdateElementsCollections(levelsElementGroupByCategory);
        SetStatusCount();
    }

    /// <summary>
    /// The bool payload is not used; AllCategoriesSelected alone decides whether every category is
    /// checked or unchecked before the base class reloads elements.
    /// </summary>
    public void GettingAllCategory(bool tempValue)
    {
        if (AllCategoriesSelected)
        {
            Categories.ToList().ForEach(x=> x.IsSelected = true);
        }
        else
        {
            Categories.ToList().ForEach(x=> x.IsSelected = false);
        }
        
        GettingSelectedCategoryElementInfo(null);
    }

    private void SetProfileForVisualizeButton(int controlType)
    {
        // Buttons are shared across tabs, so only clicks tagged for the Levels control are
        // handled.
        if (controlType != (int)ControlType.Levels)
        {
            return;
        }

        // Deferred query over visible, checked collections, with each element fetched again from
        // the document by id. Any() runs it once, and whoever enumerates the published sequence
        // runs it again.
        var selectedElements = Collections.Where(tempELevelCollection => tempELevelCollection.IsVisible && tempELevelCollection.IsSelected)
            .SelectMany(tempElementColleciton => tempElementColleciton.ContainedElements.Select(tempEle => _document.GetElement(tempEle.Id)));

        if (selectedElements.Any())
        {
            EventAggregator.Instance.Publish(selectedElements, Context.ElementsPassedFromOtherTab);
        }
    }
    
    /// <summary>
    /// Same selection as the visualize button, but published keyed by the current view mode as an
    /// int.
    /// </summary>
    private void SetProfileForContainsButton(int controlType)
    {
        if (controlType != (int)ControlType.Levels)
        {
            return;
        }
        
        var selectedElements = Collections.Where (tempELevelCollection => tempELevelCollection.IsVisible && tempELevelCollection.IsSelected)
            .SelectMany(tempElementColleciton =>  tempElementColleciton.ContainedElements.Select(tempEle => _document.GetElement(tempEle.Id)));

        var selectedViewMode = new Dictionary<int, IEnumerable<Element>> { { (int)SelectedMode, selectedElements } };

        if (selectedElements.Any())
        {
            EventAggregator.Instance.Publish(selectedViewMode, Context.ContainsButtonClicked);
        }
    }


    /// <summary>
    /// Returns ids from visible, checked collections. When there are none it shows a tooltip and
    /// returns the empty list; otherwise it clears the current Revit selection first.
    /// </summary>
    protected override List<ElementId> GetSelectedElements(Window wnd)
    {
        var curSelected = Collections.Where(x => x.IsVisible && x.IsSelected)
            .SelectMany(x =>  x.ContainedElements.Select(y => y.Id))
            .ToList();
        
        if (curSelected.Count == 0)
        {
            var switchIsSuccess = ShowMessage.Show(AlneNex.One.LanguageDictionary.LangDictCommon.NoElementsSelected, Owner, 250);
            return curSelected;
        }
        _uidocument.Selection.SetElementIds(new List<ElementId>());
        return curSelected;
    }

    /// <summary>
    /// All Level instances in the document; their names are the parameter names matched by
    /// GetParameterOfLevels.
    /// </summary>
    private List<Level> GetLevelsProfiles()
    {
        return new FilteredElementCollector(_document).OfCategory(BuiltInCategory.OST_Levels).WhereElementIsNotElementType().Cast<Level>().ToList();
    }

    /// <summary>
    /// Returns the tab to a blank state: categories unchecked, groups and counts cleared, filter
    /// controls emptied. Passing false keeps the current view mode.
    /// </summary>
    public void Reset(bool resetViewMode = true)
    {
        foreach (var category in Categories)
        {
            category.IsSelected = false;
        }
        FilterElementsTree = "";
        Collections?.Clear();

        AllCategoriesSelected = false;
        SelectOptionsProfile = null;
        ElementsCollections?.Refresh();
        ProfileTemplateVisible = false;
        AllCategoriesSelected = false;
        AllNotChecked = true;

        if (resetViewMode)
        {
            SelectedMode = ViewMode.Type;
        }

        FilterSetViewModel.ClearFilterSetControls();
        SetStatusCount();
        NumberOfInSelectedScopeElements = 0;
    }

    private void ClearLevelsFilters()
    {
        FilterSetViewModel.ClearFilterSetControls();
        GettingSelectedCategoryElementInfo(null);
    }

    /// <summary>
    /// Adding and saving both return the same snapshot from SetChangeToTemplate.
    /// </summary>
    public LevelControlTemplateInfo AddProfile()
    {
        return SetChangeToTemplate(); 
    }
    
    public LevelControlTemplateInfo SaveProfile()
    {
        return SetChangeToTemplate();
    }

    /// <summary>
    /// Captures the view mode as an int, the ids of checked categories and the filter-set schemes;
    /// element groups are not stored.
    /// </summary>
    public LevelControlTemplateInfo SetChangeToTemplate()
    {
        var levelControlsTemplateInfo = new LevelControlTemplateInfo();
        levelControlsTemplateInfo.ElementsOption = (int)SelectedMode;
        IEnumerable<CategoryViewModel> categories = Categories.Cast<CategoryViewModel>().Where(category => category.IsSelected);

        levelControlsTemplateInfo.SelectedCategories = categories.Select(element => element.CategoryId).ToList();
        
        levelControlsTemplateInfo.FilterSets = FilterSetViewModel.CollectSchemes();
        return levelControlsTemplateInfo;
    }

    /// <summary>
    /// Ignores profiles of any other template type.
    /// </summary>
    public void ProfileChanged(ProfileTemplate profileTemplate) 
    {
        if (profileTemplate is not LevelControlTemplateInfo levelControlsTemplateInfo)
        {
            return;
        }

        AllCategoriesSelected = true;
        SelectedMode = (ViewMode)levelControlsTemplateInfo.ElementsOption;
        // Ids with no matching category are skipped; categories already checked stay checked.
        foreach (long tempId in levelControlsTemplateInfo.SelectedCategories)
        {
            Categories.ToList().ForEach(x =>
            {
                if (((CategoryViewModel)x).CategoryId == tempId)
                {
                    x.IsSelected = true;
                }
            });
        }
        // Elements are reloaded only after every saved category is checked, and filter sets are
        // rebuilt after that inside ControlPanel.
        GettingSelectedCategoryElementInfo(null);
        List<string> filterDialogOpenedId = new ();
        filterDialogOpenedId.Add("Level");
        filterDialogOpenedId.Add("ReferencePlane");
        FilterSetViewModel.RebuildFilterSets(filterDialogOpenedId, ControlPanel, levelControlsTemplateInfo.FilterSets);
    }

    /// <summary>
    /// Runs when the view mode changes: it empties the groups, unchecks the old categories and
    /// rebuilds the category list for the new mode.
    /// </summary>
    [BindableMethod("LevelsElementsOptionChanged")]
    public void LevelsElementsOptionChanged()
    {
        Collections = new ObservableCollection<ElementsCollection>();
        ElementsCollections = CollectionViewSource.GetDefaultView(Collections);
        AllCategoriesSelected = false;
        var visualizeTags = Categories.ToList();
        visualizeTags.ForEach(category => category.IsSelected = false);
        SetLevelFamilyType();
        SetStatusCount();
        NumberOfInSelectedScopeElements = 0;
    }

    [BindableMethod("AllSelectedCollection")]
    public void AllSelectedCollection(object sender)
    {
        if (sender is CheckBox checkBox)
        {
            AllCollectionsChecked = (bool)checkBox.IsChecked;
        }
    }
    
    /// <summary>
    /// The published true reaches GettingAllCategory through the constructor subscription, which
    /// then reads AllCategoriesSelected.
    /// </summary>
    [BindableMethod("LevelsAllCategorySelected")]
    public void LevelsAllCategorySelected()
    {
        EventAggregator.Instance.Publish(true, Context.LevelsAllCategoryChecked);
    }

    /// <summary>
    /// Ends any isolation held by the Levels control before isolating the current selection.
    /// </summary>
    [BindableMethod("Isolate")]
    public void Isolate()
    {
        IsolateChecked = false;
        var selectedElements = GetElementsToIsolate();
        
        Isolate(Owner, selectedElements, ControlType.Levels);
    }

    private ViewMode _selectedMode;
    private bool _allNotChecked = true;
    private int _numberOfInSelectedScopeElements;
    private string _filterElementsTree;
    private ProfileTemplate _selectOptionsProfile;
    private bool _profileTemplateVisible;
    private bool _allCollectionsChecked;

    /// <summary>
    /// Whether the tab lists types or instances (written from its callers: the category list, the
    /// Contains hand-over and the profile read and write it).
    /// </summary>
    public ViewMode SelectedMode
    {
        get => _selectedMode;
        set { _selectedMode = value; OnPropertyChanged(() => SelectedMode); }
    }

    /// <summary>
    /// True while no category is checked.
    /// </summary>
    public bool AllNotChecked
    {
        get => _allNotChecked;
        set { _allNotChecked = value; OnPropertyChanged(() => AllNotChecked); }
    }

    /// <summary>
    /// The elements in the groups the search lets through.
    /// </summary>
    public int NumberOfInSelectedScopeElements
    {
        get => _numberOfInSelectedScopeElements;
        set { _numberOfInSelectedScopeElements = value; OnPropertyChanged(() => NumberOfInSelectedScopeElements); }
    }

    public string FilterElementsTree
    {
        get => _filterElementsTree;
        set { _filterElementsTree = value; OnPropertyChanged(() => FilterElementsTree); }
    }

    public ProfileTemplate SelectOptionsProfile
    {
        get => _selectOptionsProfile;
        set { _selectOptionsProfile = value; OnPropertyChanged(() => SelectOptionsProfile); }
    }

    public bool ProfileTemplateVisible
    {
        get => _profileTemplateVisible;
        set { _profileTemplateVisible = value; OnPropertyChanged(() => ProfileTemplateVisible); }
    }

    /// <summary>
    /// The elements grid's header tick: checking or unchecking it does the same to every group the
    /// grid shows.
    /// </summary>
    public bool AllCollectionsChecked
    {
        get => _allCollectionsChecked;
        set { _allCollectionsChecked = value; OnPropertyChanged(() => AllCollectionsChecked); SelectAllElements(value); }
    }
}
