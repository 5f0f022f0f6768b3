/*
 * Builds the export tab's filterable tree of the document's elements, mirrors checked tree items
 * into a grid, gives each grid row a repository choice, and starts the export by raising an
 * external event while it reports progress. Init reads the repository settings and then builds the
 * tree. The tree view's filter runs once per root node during each Refresh and also rewrites child
 * visibility, inclusion and expansion flags, so every refresh re-evaluates the whole tree.
 * AddRemoveToGrid keeps grid rows in step with check boxes. UpdateModel subscribes to ModelEvents,
 * hands over the chosen rows and settings, and the finished handler unsubscribes again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.Interfaces;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.Properties;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.FamilyReviser.UI.UserControls;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using Window = System.Windows.Window;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    /// <summary>
    /// Progress, ProgressText, IsProgressVisible, StatusText and Parent are not declared here but
    /// are set and read as members of ProgressModel.
    /// </summary>
    public class ExportViewModel : ProgressModel
    {
        private readonly UIDocument uidoc;
        /// <summary>
        /// Gives direct access to the tree and grid controls; Items on those controls is read
        /// instead of the bound lists in several places.
        /// </summary>
        private readonly ExportWindow userCont;
        private readonly RepositoryWindowHelper repositoryHelper;
        private readonly ExportTabHelper exportHelper;
        private string _textSearch;
        /// <summary>
        /// A value of 2 restricts the tree, the grid filter and the searches to nodes with
        /// HasFamilyParameters; the constructor starts it at 1.
        /// </summary>
        private int _elementsOption;
        private bool _enableCombo;
        private bool _enableUpdate;
        private List<string> _typeSelection;
        private List<FRCategoryTypes> _categoryFilter;
        private string _typeSelected;
        private FRCategoryTypes _typeCategory;
        private ICollectionView _treeViewCollection;
        private List<TreeViewInfo> _dataGridSource;
        private bool _hideUncheckedCatsChecked;
        private List<string> _displayFormats;
        private string _selectedDisplayFormat;
        private IList<TreeViewInfo> _selectedItems;
        /// <summary>
        /// Loaded from the repository settings by Init, RefreshTab and OnPreferenceClick;
        /// AssignRepositories copies this list, so one of those must run before any grid rows are
        /// built.
        /// </summary>
        private List<RepositoryInfo> _repositories;
        private IRepositorySettings _repositorySettings;
        /// <summary>
        /// True only while CatsSearchTextChanged refreshes the tree, so the filters reset
        /// IsExpanded only for a search-driven refresh and not for other refreshes.
        /// </summary>
        private bool _isCatsSearchAction;
        private List<TreeViewInfo> _exporterFullList;
        /// <summary>
        /// Points to the same list as _exporterFullList once ExportListOfFamilyTypes has run.
        /// </summary>
        private List<TreeViewInfo> _exporterCurrentList;
        /// <summary>
        /// Static, so the value is shared by every instance; RefreshTab reads it and clears it.
        /// </summary>
        private static bool _isRepositoryChanged;
        /// <summary>
        /// Starts empty rather than null; the filters use string.IsNullOrEmpty, so either means no
        /// search.
        /// </summary>
        private string _categoriesSearchText = "";

        public ExportViewModel()
        {
        }

        /// <summary>
        /// Sets the combo sources and picks the first entry of each as the current selection. At
        /// the end CatsSearchTextChanged finds TreeViewCollection still null, so it only calls
        /// SetStatus, which reports 0, 0, 0 because DataGridSource is still null.
        /// </summary>
        public ExportViewModel(UIDocument uidoc, Window parent, ExportWindow userControl)
        {
            LogHelper.Logger.Enter();
            this.uidoc = uidoc;
            this.userCont = userControl;
            this.Parent = parent;
            exportHelper = new ExportTabHelper(this.uidoc);
            repositoryHelper = new RepositoryWindowHelper();
            ElementsOption = 1;
            List<string> plusCatList = new List<string>();
            plusCatList.Add(LangDictFR.Families);
            plusCatList.Add(LangDictFR.ByCategories);
            TypeSelection = new List<string>(plusCatList);
            TypeSelected = TypeSelection.First();
            List<string> tmpExportDisplayFormats = new List<string>();
            tmpExportDisplayFormats.Add(LangDictFR.Location);
            tmpExportDisplayFormats.Add(LangDictFR.RepositoryName);
            DisplayFormats = new List<string>(tmpExportDisplayFormats);
            SelectedDisplayFormat= DisplayFormats.First();
            List<FRCategoryTypes> categories = new List<FRCategoryTypes>();
            categories.Add(FRCategoryTypes.All);
            categories.Add(FRCategoryTypes.Model);
            categories.Add(FRCategoryTypes.Annotation);
            categories.Add(FRCategoryTypes.AnalyticalModel);
            CategoryFilter = new List<FRCategoryTypes>(categories);
            TypeCategory = CategoryFilter.First();
            CatsSearchTextChanged();
            LogHelper.Logger.Exit();
        }

        /// <summary>
        /// After ExportListOfFamilyTypes runs, the current list is the same reference as the full
        /// list, not a filtered copy.
        /// </summary>
        public List<TreeViewInfo> ExporterFullListOfFamilyTypeInfo { get => _exporterFullList; set => _exporterFullList = value; }
        public List<TreeViewInfo> ExporterCurrentListOfFamilyTypeInfo { get => _exporterCurrentList; set => _exporterCurrentList = value; }
        public bool HideUncheckedCatsChecked
        {
            get { return _hideUncheckedCatsChecked; }
            // The setter only raises the change; the tree filter reads this flag on its next
            // refresh, for example through RefreshCategories.
            set { _hideUncheckedCatsChecked = value; OnPropertyChanged(nameof(HideUncheckedCatsChecked)); }
        }
        public int ElementsOption
        {
            get => _elementsOption;
            // Changing the value only notifies bindings; ElementsOptionChanged has to run for the
            // tree and grid to be filtered again.
            set
            {
                this._elementsOption = value;
                OnPropertyChanged(nameof(ElementsOption));
            }
        }
        public bool EnableCombo
        {
            get => _enableCombo;
            set
            {
                this._enableCombo = value;
                OnPropertyChanged(nameof(EnableCombo));
            }
        }

        public bool EnableUpdate
        {
            get => _enableUpdate;
            set
            {
                this._enableUpdate = value;
                OnPropertyChanged(nameof(EnableUpdate));
            }
        }

        public List<string> TypeSelection
        {
            get => _typeSelection;
            set
            {
                this._typeSelection = value;
                OnPropertyChanged(nameof(TypeSelection));
            }
        }

        public List<TreeViewInfo> DataGridSource
        {
            get => _dataGridSource;
            set
            {
                this._dataGridSource = value;
                OnPropertyChanged(nameof(DataGridSource));
            }
        }

        public string TypeSelected
        {
            get => _typeSelected;
            set
            {
                this._typeSelected = value;
                OnPropertyChanged(nameof(TypeSelected));
            }
        }

        public List<FRCategoryTypes> CategoryFilter
        {
            get => _categoryFilter;
            set
            {
                this._categoryFilter = value;
                OnPropertyChanged(nameof(CategoryFilter));
            }
        }

        public FRCategoryTypes TypeCategory
        {
            get => _typeCategory;
            set
            {
                this._typeCategory = value;
                OnPropertyChanged(nameof(TypeCategory));
            }
        }

        /// <summary>
        /// Replaced wholesale by ComboSelectionChange, so any filter must be set on the new view,
        /// as ComboSelectionChange does.
        /// </summary>
        public ICollectionView TreeViewCollection
        {
            get => _treeViewCollection;
            set
            {
                this._treeViewCollection = value;
                OnPropertyChanged(nameof(TreeViewCollection));
            }
        }

        public string CategoriesSearchText
        {
            get => _categoriesSearchText;
            set
            {
                this._categoriesSearchText = value;
                OnPropertyChanged(nameof(CategoriesSearchText));
            }
        }

        public string TextSearch
        {
            get => _textSearch;
            set
            {
                this._textSearch = value;
                OnPropertyChanged(nameof(TextSearch));
            }
        }

        public List<string> DisplayFormats
        {
            get => _displayFormats;
            set
            {
                _displayFormats = value;
                OnPropertyChanged(nameof(DisplayFormats));
            }
        }

        public string SelectedDisplayFormat
        {
            get => _selectedDisplayFormat;
            set
            {
                _selectedDisplayFormat = value;
                OnPropertyChanged(nameof(SelectedDisplayFormat));
            }
        }

        public IList<TreeViewInfo> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                this._selectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }

        /// <summary>
        /// Each read of these properties creates a new CommandBase that wraps the same method.
        /// </summary>
        public CommandBase PreferenceCommand => new CommandBase(OnPreferenceClick);
        public CommandBase ComboSelectionChangedCommand => new CommandBase(ComboSelectionChange);
        public CommandBase UpdateModelCommand => new CommandBase(UpdateModel);
        public CommandBase ElementsOptionChangedCommand => new CommandBase(ElementsOptionChanged);

        internal static bool IsRepositoryChanged
        {
            get => _isRepositoryChanged;
            set => _isRepositoryChanged = value;
        }

        /// <summary>
        /// Reads the settings before building the tree, so _repositories is set by the time
        /// ExportListOfFamilyTypes can add rows to the grid in option 2.
        /// </summary>
        public void Init()
        {
            LogHelper.Logger.Enter();
            RepositorySettings rs = repositoryHelper.GetSetting();
            _repositories = rs.RepoList;
            _repositorySettings = rs;
            ExportListOfFamilyTypes(true, true);
            LogHelper.Logger.Exit();
        }

        /// <summary>
        /// With checkStatus true it fetches the elements again. On the first call the fetched list
        /// becomes the full list and its collected children go to AddCategories. On later calls
        /// UpdateElementInfo works on the existing list, so the full list reference that the views
        /// use does not change.
        /// </summary>
        void ExportListOfFamilyTypes(bool includeFamilyParameters, bool checkStatus = true)
        {
            List<TreeViewInfo> tmpListOfFamilyTypeInfo;
            if (checkStatus)
            {
                var plusGetListOfFamilyTypeInfo = exportHelper.GetListFamilyTypeInfo(uidoc, true, false);
                if (ExporterFullListOfFamilyTypeInfo != null)
                {
                    exportHelper.RetainOldChoices(ExporterFullListOfFamilyTypeInfo, plusGetListOfFamilyTypeInfo);
                }
                else
                {
                    ExporterFullListOfFamilyTypeInfo = plusGetListOfFamilyTypeInfo;
                    List<TreeViewInfo> plusCategories = new List<TreeViewInfo>();
                    foreach (TreeViewInfo o in plusGetListOfFamilyTypeInfo)
                    {
                        exportHelper.GetAllFamilies(o, plusCategories, false);
                    }

                    // Reached only on the first build; later builds rely on UpdateElementInfo
                    // instead.
                    exportHelper.GetSelectedFamiliesInViewExport(uidoc, plusCategories);
                }
            }

            tmpListOfFamilyTypeInfo = ExporterFullListOfFamilyTypeInfo;
            ExporterCurrentListOfFamilyTypeInfo = tmpListOfFamilyTypeInfo;
            // GetDefaultView returns the view WPF shares for this list, so the filter set on the
            // next line applies to the view the tree binds to.
            TreeViewCollection = CollectionViewSource.GetDefaultView(ExporterCurrentListOfFamilyTypeInfo);
            TreeViewCollection.Filter = EditorTextFilter;
            SetStatus();
            // In option 2 every item that the tree control currently lists is checked and pushed
            // into the grid, so the grid fills without user picks; AddRemoveToGrid runs once per
            // root item.
            if (ElementsOption == 2)
                foreach (TreeViewInfo info in userCont.familyTreeView.Items)
                {
                    info.IsChecked = true;
                    AddRemoveToGrid(info);
                }
        }

        /// <summary>
        /// Option 2 rebuilds the tree and the grid contents on every refresh. Repository settings
        /// are reread only when the static flag was raised, and the flag is cleared first so the
        /// next refresh does not reload them again.
        /// </summary>
        public void RefreshTab()
        {
            if (ElementsOption == 2)
                Init();
            if (IsRepositoryChanged)
            {
                IsRepositoryChanged = false;
                RepositorySettings rs = repositoryHelper.GetSetting();
                _repositories = rs.RepoList;
                _repositorySettings = rs;
                if (DataGridSource != null)
                    AssignRepositories(DataGridSource);
            }
        }

        /// <summary>
        /// Does nothing before the tree exists. In option 2 the collected children go to
        /// AddCategories again. Both views are then refreshed, so EditorTextFilter and SearchFilter
        /// run again with the new option.
        /// </summary>
        public void ElementsOptionChanged()
        {
            if (TreeViewCollection == null)
                return;
            if (ElementsOption == 2)
            {
                var tmpListOfGeneratedFamilyTypeInfo = new List<TreeViewInfo>();
                foreach (var info in ExporterFullListOfFamilyTypeInfo)
                {
                    exportHelper.GetAllFamilies(info, tmpListOfGeneratedFamilyTypeInfo, false);
                }
                exportHelper.GetSelectedFamiliesInViewExport(uidoc, tmpListOfGeneratedFamilyTypeInfo);
            }
            TreeViewCollection.Refresh();
            if (DataGridSource != null)
                CollectionViewSource.GetDefaultView(DataGridSource).Refresh();
            SetStatus();
        }

        /// <summary>
        /// Filter for the tree view. It returns whether a root node shows and also sets the node's
        /// and its children's IsVisible, IsIncluded and IsExpanded. Category nodes go to
        /// CategoryFilter_Involving_Cat. Other nodes must pass, in order: the option 2 parameter
        /// check, the checked-only check, the category type, having at least one visible child, and
        /// the search text. GetLevel2NodeVisibility then has the last word.
        /// </summary>
        public bool EditorTextFilter(object o)
        {
            var tmpTreeViewInfo = o as TreeViewInfo;
            if (tmpTreeViewInfo == null)
                return false;
            if (tmpTreeViewInfo.IsCategory)
                return CategoryFilter_Involving_Cat(tmpTreeViewInfo);
            var found = true;
            if (ElementsOption == 2)
                found = tmpTreeViewInfo.HasFamilyParameters;
            if (found)
                if (HideUncheckedCatsChecked)
                    found = tmpTreeViewInfo.IsChecked;
            if (found)
                if (TypeCategory != FRCategoryTypes.All)
                    if (tmpTreeViewInfo.CategoryType != TypeCategory)
                        found = false;
            if (found)
            {
                // Sets the children's visibility before the Any check on the next line, so in
                // option 2 a node whose children all lack family parameters is filtered out.
                ApplyChildrenVisibility(tmpTreeViewInfo);
                found = tmpTreeViewInfo.Children.Any(c => c.IsVisible == Visibility.Visible);
            }

            // Example with search "Door": if a child named "Door 900" matches, only that child
            // stays visible and the node expands. If only the node's name contains "Door", every
            // candidate child is shown. If neither matches, all children are collapsed and found
            // stays false.
            if (found)
                if (!string.IsNullOrEmpty(CategoriesSearchText))
                {
                    found = false;
                    string searchText = CategoriesSearchText;
                    SearchChildren(tmpTreeViewInfo, searchText,
                        out var tmpIncludingCategories,
                        out var tmpExcludingCategories);
                    // string.Contains(string) compares ordinally, so the search is case-sensitive.
                    var tmpSearchSuccessful = tmpTreeViewInfo.Name.Contains(searchText);
                    if (tmpIncludingCategories.Count > 0 | tmpSearchSuccessful)
                    {
                        if (tmpIncludingCategories.Count == 0)
                            tmpIncludingCategories = tmpExcludingCategories;
                    }
                    tmpTreeViewInfo.Children.ForEach(v => v.IsVisible = Visibility.Collapsed);
                    tmpIncludingCategories.ForEach(v => v.IsVisible = Visibility.Visible);
                    if (tmpIncludingCategories.Count > 0)
                    {
                        tmpTreeViewInfo.IsExpanded = true;
                        found = true;
                    }
                }

            // IsIncluded is reset on all children and then set only on the visible ones, so it
            // mirrors what is displayed after this pass.
            tmpTreeViewInfo.Children.ForEach(n => n.IsIncluded = false);
            tmpTreeViewInfo.Children.Where(n => n.IsVisible == Visibility.Visible).ToList()
                .ForEach(n => n.IsIncluded = found);
            tmpTreeViewInfo.IsIncluded = found;
            if (found)
                exportHelper.SetValueToParents(tmpTreeViewInfo);
            // Only a search-driven refresh touches expansion here: clearing the search collapses
            // the node, and a search expands it only when some child is visible.
            if (_isCatsSearchAction)
            {
                if (string.IsNullOrEmpty(CategoriesSearchText))
                    tmpTreeViewInfo.IsExpanded = false;
                else
                    tmpTreeViewInfo.IsExpanded = tmpTreeViewInfo.Children.Any(c => c.IsVisible == Visibility.Visible);
            }
            // When HideUncheckedCatsChecked is off, GetLevel2NodeVisibility returns true, so found
            // alone decides.
            if (found)
                return GetLevel2NodeVisibility(tmpTreeViewInfo);
            return false;
        }
        /// <summary>
        /// Handles a category root node by filtering the nodes that CollectChildren returns for it,
        /// and each of their Children, two levels deep. A node is kept if any collected node
        /// survives the option 2 check, the category type check and the search. Visibility and
        /// IsIncluded are written on both levels, and then GetCategoryNodeVisibility applies the
        /// checked-only rule.
        /// </summary>
        private bool CategoryFilter_Involving_Cat(TreeViewInfo treeViewElement)
        {
            bool found = true;
            var tmpList = exportHelper.GetAllFamilies(treeViewElement, null, false);
            if (ElementsOption == 2)
            {
                tmpList = tmpList.Where(i => i.HasFamilyParameters).ToList();
                // In option 2 a category with no collected node that has family parameters is
                // hidden at once.
                found = tmpList.Any();
            }

            if (found)
                if (TypeCategory != FRCategoryTypes.All)
                    found = tmpList.Any(i => i.CategoryType == TypeCategory);

            if (found)
            {
                var tempInfo = new List<TreeViewInfo>();
                found = false;
                // With a search, a collected node stays visible when its own name or one of its
                // candidate children matches. Example: search "Wall" with nodes "Basic Wall" (no
                // matching children) and "Curtain" (child "Wall Panel"): both stay visible; "Basic
                // Wall" shows all its candidates, while "Curtain" shows only "Wall Panel" and
                // expands when the refresh is search-driven.
                if (!string.IsNullOrEmpty(CategoriesSearchText))
                {
                    foreach (var info in tmpList)
                    {
                        if (_isCatsSearchAction)
                            info.IsExpanded = false;
                        SearchChildren(info, CategoriesSearchText, out var tmpIncluding, out var tmpExcluding);
                        bool tmpSearchSuccessful = info.Name.Contains(CategoriesSearchText);
                        if (tmpIncluding.Count > 0 | tmpSearchSuccessful)
                        {
                            tempInfo.Add(info);
                            if (tmpIncluding.Count == 0)
                                tmpIncluding = tmpExcluding;
                            else if (_isCatsSearchAction)
                                info.IsExpanded = true;
                        }
                        info.Children.ForEach(v => v.IsVisible = Visibility.Collapsed);
                        tmpIncluding.ForEach(v => v.IsVisible = Visibility.Visible);
                        if (tmpIncluding.Count > 0)
                            found = true;
                    }

                    // Collapses every direct child first, then shows only the nodes that matched,
                    // so nodes from an earlier search do not stay visible.
                    treeViewElement.Children.ForEach(v => v.IsVisible = Visibility.Collapsed);
                    tempInfo.ForEach(v => v.IsVisible = Visibility.Visible);
                    if (tempInfo.Count > 0)
                    {
                        if (_isCatsSearchAction)
                            treeViewElement.IsExpanded = true;
                        found = true;
                    }
                }
                else
                {
                    // Without a search every collected node is shown, and ApplyChildrenVisibility
                    // decides which of its children show.
                    treeViewElement.Children.ForEach(v => v.IsVisible = Visibility.Collapsed);
                    tmpList.ForEach(v => v.IsVisible = Visibility.Visible);
                    tmpList.ForEach(v => ApplyChildrenVisibility(v));
                    found = true;
                }
            }

            // IsIncluded is set two levels down and only on visible nodes, so it matches what the
            // tree displays.
            if (found)
            {
                treeViewElement.Children.ForEach(v => v.IsIncluded = false);
                foreach (var child in treeViewElement.Children.Where(v => v.IsVisible == Visibility.Visible))
                {
                    child.IsIncluded = found;
                    child.Children.ForEach(v => v.IsIncluded = false);
                    child.Children.Where(v => v.IsVisible == Visibility.Visible).ToList()
                        .ForEach(v => v.IsIncluded = found);
                }
            }

            if (found)
                exportHelper.SetValueToParents(treeViewElement);
            treeViewElement.IsIncluded = found;
            if (_isCatsSearchAction)
            {
                if (string.IsNullOrEmpty(CategoriesSearchText))
                    treeViewElement.IsExpanded = false;
                else
                    treeViewElement.IsExpanded = treeViewElement.Children.Any(v => v.IsVisible == Visibility.Visible);
            }

            if (found)
                return GetCategoryNodeVisibility(treeViewElement);
            return false;
        }

        /// <summary>
        /// includingChildren holds the candidates whose Name contains the text, compared
        /// case-sensitively. In option 1 candidateChildren is the node's own Children list, not a
        /// copy; in option 2 it is a new list of the children with HasFamilyParameters.
        /// </summary>
        private void SearchChildren(TreeViewInfo treeViewElement, string searchText,
            out List<TreeViewInfo> includingChildren, out List<TreeViewInfo> candidateChildren)
        {
            includingChildren = new List<TreeViewInfo>();
            candidateChildren = null;
            if (ElementsOption == 2)
                candidateChildren = treeViewElement.Children.Where(c => c.HasFamilyParameters).ToList();
            else
                candidateChildren = treeViewElement.Children;
            includingChildren.AddRange(candidateChildren.Where(c => c.Name.Contains(searchText)));
        }

        /// <summary>
        /// In option 2 only children with family parameters are visible; otherwise every child is
        /// made visible again, which undoes any earlier search or checked-only collapse.
        /// </summary>
        private void ApplyChildrenVisibility(TreeViewInfo treeViewElement)
        {
            if (ElementsOption == 2)
            {
                treeViewElement.Children.Where(c => !c.HasFamilyParameters).ToList()
                    .ForEach(c => c.IsVisible = Visibility.Collapsed);
                treeViewElement.Children.Where(c => c.HasFamilyParameters).ToList()
                    .ForEach(c => c.IsVisible = Visibility.Visible);
                return;
            }
            treeViewElement.Children.ForEach(c => c.IsVisible = Visibility.Visible);
        }

        /// <summary>
        /// Returns true at once when unchecked items are not hidden. Otherwise a collected node
        /// stays visible if it is checked itself or has a checked eligible child, and only checked
        /// eligible children stay visible. Example: a checked node with no checked children is
        /// still shown with all its children collapsed, and found is true because of the node
        /// count.
        /// </summary>
        private bool GetCategoryNodeVisibility(TreeViewInfo treeViewElement)
        {
            bool found = false;
            if (!HideUncheckedCatsChecked)
                return true;
            var tmpFamilies = exportHelper.GetAllFamilies(treeViewElement, null, false);
            var tmpCheckedFamilies = new List<TreeViewInfo>();
            foreach (var family in tmpFamilies)
            {
                if (_isCatsSearchAction)
                    family.IsExpanded = false;
                var tmpCheckedTypes = new List<TreeViewInfo>();
                List<TreeViewInfo> tmpTypes;
                if (ElementsOption == 2)
                    tmpTypes = family.Children.Where(c => c.HasFamilyParameters).ToList();
                else
                    tmpTypes = family.Children;
                foreach (var type in tmpTypes)
                    if (type.IsChecked)
                        tmpCheckedTypes.Add(type);
                bool familyChecked = family.IsChecked;
                if (tmpCheckedTypes.Count > 0 | familyChecked)
                    tmpCheckedFamilies.Add(family);
                family.Children.ForEach(c => c.IsVisible = Visibility.Collapsed);
                tmpCheckedTypes.ForEach(c => c.IsVisible = Visibility.Visible);
                if (tmpCheckedTypes.Count > 0)
                    found = true;
            }

            treeViewElement.Children.ForEach(c => c.IsVisible = Visibility.Collapsed);
            tmpCheckedFamilies.ForEach(c => c.IsVisible = Visibility.Visible);
            if (tmpCheckedFamilies.Count > 0)
                found = true;
            if (found)
            {
                treeViewElement.Children.ForEach(c => c.IsIncluded = false);
                foreach (var child in treeViewElement.Children.Where(c => c.IsVisible == Visibility.Visible))
                {
                    child.IsIncluded = found;
                    child.Children.ForEach(c => c.IsIncluded = false);
                    child.Children.Where(c => c.IsVisible == Visibility.Visible).ToList()
                        .ForEach(c => c.IsIncluded = found);
                }
            }

            treeViewElement.IsIncluded = found;
            return found;
        }

        /// <summary>
        /// Same rule one level down: only checked eligible children stay visible, and the node's
        /// own IsChecked does not count. Example: children T1 (checked) and T2 (unchecked) give one
        /// visible child and true; with none checked the node is hidden.
        /// </summary>
        private bool GetLevel2NodeVisibility(TreeViewInfo treeViewElement)
        {
            bool found = false;
            if (!HideUncheckedCatsChecked)
                return true;
            var tmpCheckedTypes = new List<TreeViewInfo>();
            List<TreeViewInfo> tmpTypes;
            if (ElementsOption == 2)
                tmpTypes = treeViewElement.Children.Where(c => c.HasFamilyParameters).ToList();
            else
                tmpTypes = treeViewElement.Children;
            foreach (var type in tmpTypes)
                if (type.IsChecked)
                    tmpCheckedTypes.Add(type);
            treeViewElement.Children.ForEach(c => c.IsVisible = Visibility.Collapsed);
            tmpCheckedTypes.ForEach(c => c.IsVisible = Visibility.Visible);
            if (tmpCheckedTypes.Count > 0)
                found = true;
            treeViewElement.Children.ForEach(c => c.IsIncluded = false);
            treeViewElement.Children.Where(c => c.IsVisible == Visibility.Visible).ToList()
                .ForEach(c => c.IsIncluded = found);
            treeViewElement.IsIncluded = found;
            return found;
        }

        /// <summary>
        /// Opens the repository dialog modally over Parent. Settings are reread and grid rows
        /// reassigned only when the dialog returns true. Any exception is logged and not rethrown,
        /// so the tab stays open.
        /// </summary>
        public void OnPreferenceClick()
        {
            try
            {
                var repositoryWindow = new Repository();
                repositoryWindow.Owner = Parent;
                repositoryWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                bool? dialogResult = repositoryWindow.ShowDialog();
                if (dialogResult.GetValueOrDefault())
                {
                    RepositorySettings rs = repositoryHelper.GetSetting();
                    _repositories = rs.RepoList;
                    _repositorySettings = rs;
                    if (DataGridSource != null)
                        AssignRepositories(DataGridSource);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies a check box change on a tree node to the grid. It works on a copy of the grid
        /// control's current rows and publishes the copy through SetDataGridSource only when rows
        /// were added or removed. Checking marks every exportable collected item, and their
        /// exportable children too unless the node is a type, and adds missing items. Unchecking
        /// clears the items and drops an item only when none of its children are still checked.
        /// </summary>
        public void AddRemoveToGrid(TreeViewInfo tInfo)
        {
            var tmpGridItems = new List<TreeViewInfo>();
            foreach (TreeViewInfo item in userCont.familyDataGrid.Items)
                tmpGridItems.Add(item);
            bool changed = false;
            var tmpItems = exportHelper.GetAllFamilies(tInfo, null, true);
            if (tInfo.IsChecked)
            {
                foreach (var info in tmpItems)
                    if (info.IsExportable)
                    {
                        info.IsChecked = true;
                        info.ToExport = true;
                        if (!tInfo.IsType)
                            foreach (var child in info.Children)
                                if (child.IsExportable)
                                {
                                    child.IsChecked = true;
                                    child.ToExport = true;
                                }
                        // Contains compares items as objects, so the same TreeViewInfo is never
                        // added twice.
                        if (!tmpGridItems.Contains(info))
                        {
                            tmpGridItems.Add(info);
                            changed = true;
                        }
                    }
            }
            else
            {
                foreach (var info in tmpItems)
                {
                    info.IsChecked = false;
                    info.ToExport = false;
                    if (!tInfo.IsType)
                        foreach (var child in info.Children)
                        {
                            child.IsChecked = false;
                            child.ToExport = false;
                        }
                    if (!info.Children.Any(c => c.IsChecked))
                    {
                        changed = true;
                        tmpGridItems.Remove(info);
                    }
                }
            }

            // Example: item "Door" with checked children "A" and "B" gets Summary "Door: A,B";
            // with no checked children the trailing comma trim leaves "Door: ".
            foreach (var info in tmpItems)
            {
                string summary = info.Name + ": ";
                foreach (var child in info.Children)
                    if (child.IsChecked)
                        summary = summary + child.Name + ",";
                summary = summary.TrimEnd(',');
                info.Summary = summary;
                if (SelectedDisplayFormat == LangDictFR.Location)
                    info.DisplayName = info.Name;
                else
                    info.DisplayName = info.FullName;
            }

            // Runs even when no row was added or removed, so the rows that changed get a
            // repository selection either way.
            AssignRepositories(tmpGridItems);
            if (changed)
            {
                SetDataGridSource(tmpGridItems);
                EnableCombo = true;
                SetStatus();
            }
            exportHelper.SetValueToParents(tInfo);
            // The button states follow the rows the grid control shows after the update: any row
            // enables both, no rows disables both.
            if (userCont.familyDataGrid.Items.Count > 0)
            {
                EnableUpdate = true;
                EnableCombo = true;
                return;
            }
            EnableUpdate = false;
            EnableCombo = false;
        }

        /// <summary>
        /// Gives each row a fresh Repositories list: the row's existing first entry, or a new
        /// default entry if it has none, followed by the configured repositories. The
        /// RepositoryInfo objects are shared with _repositories, not copied. A row with no
        /// selection takes the first repository whose Categories contain the row's Category, or
        /// else the first entry. A row with a selection keeps the entry with the same name, or
        /// picks as a row with no selection does if that name is gone. Example: configured R1
        /// (Doors) and R2, and a Doors row: the list becomes [Default, R1, R2] and R1 is picked
        /// unless the first entry also lists Doors.
        /// </summary>
        private void AssignRepositories(List<TreeViewInfo> items)
        {
            foreach (var treeItem in items)
            {
                RepositoryInfo tmpRepositoryInfo;
                if (treeItem.Repositories != null && treeItem.Repositories.Count != 0)
                    tmpRepositoryInfo = treeItem.Repositories[0];
                else
                    tmpRepositoryInfo = new RepositoryInfo(true, Resources.Default, RepositoryViewModel.GetRepositoryFolder());
                var tmpList = new List<RepositoryInfo>(_repositories);
                tmpList.Insert(0, tmpRepositoryInfo);
                var currentRepository = treeItem.SelectedRepository;
                treeItem.Repositories = new(tmpList);
                treeItem.SelectedRepository =
                    (currentRepository == null ? null : treeItem.Repositories.FirstOrDefault(r => r.RepositoryName == currentRepository.RepositoryName))
                    ?? treeItem.Repositories.FirstOrDefault(r => r.Categories.Any(c => c == treeItem.CategoryName))
                    ?? treeItem.Repositories.FirstOrDefault();
            }
        }

        /// <summary>
        /// The filter has to be attached again because a new list gets its own default view.
        /// </summary>
        private void SetDataGridSource(List<TreeViewInfo> items)
        {
            DataGridSource = items;
            CollectionViewSource.GetDefaultView(DataGridSource).Filter = SearchFilter;
        }

        /// <summary>
        /// Grid filter. It matches TextSearch case-sensitively against Name in folder-path format
        /// and against FullName otherwise, and in option 2 also requires HasFamilyParameters. The
        /// result is also stored in IsIncluded.
        /// </summary>
        public bool SearchFilter(object o)
        {
            var tmpTreeViewInfo = o as TreeViewInfo;
            if (tmpTreeViewInfo == null)
                return false;
            bool found = true;
            if (!string.IsNullOrEmpty(TextSearch))
                found = (SelectedDisplayFormat == LangDictFR.Location ? tmpTreeViewInfo.Name : tmpTreeViewInfo.FullName)
                    .Contains(TextSearch);
            if (found)
                if (ElementsOption == 2)
                    found = tmpTreeViewInfo.HasFamilyParameters;
            tmpTreeViewInfo.IsIncluded = found;
            return found;
        }

        /// <summary>
        /// "Families" shows the list's default view. Any other choice builds a new list of all
        /// children sorted by name, so each change produces a separate view. Either way
        /// EditorTextFilter is set again before the view is published.
        /// </summary>
        public void ComboSelectionChange()
        {
            if (ExporterCurrentListOfFamilyTypeInfo == null)
                return;
            ICollectionView tempList;
            if (TypeSelected == LangDictFR.Families)
                tempList = CollectionViewSource.GetDefaultView(ExporterCurrentListOfFamilyTypeInfo);
            else
                tempList = CollectionViewSource.GetDefaultView(ExporterCurrentListOfFamilyTypeInfo
                    .SelectMany(i => i.Children).ToList()
                    .OrderBy(i => i.Name).ToList());
            tempList.Filter = EditorTextFilter;
            TreeViewCollection = tempList;
            SetStatus();
        }

        /// <summary>
        /// Reapplies the tree filter with _isCatsSearchAction false, so the filters skip their
        /// search-only expansion resets.
        /// </summary>
        [BindableMethod("RefreshCategories")]
        public void RefreshCategories()
        {
            if (TreeViewCollection == null)
                return;
            TreeViewCollection.Refresh();
            SetStatus();
        }
        /// <summary>
        /// Applies one choice to every selected grid row by looking it up by name in each row's own
        /// list. The Default name maps to each row's first entry, which can be that row's own
        /// default with its own path. A name a row lacks leaves that row with a null selection.
        /// </summary>
        [BindableMethod("OnRepoChanged")]
        public void OnRepoChanged(RepositoryInfo repo)
        {
            if (repo == null)
                return;
            foreach (var info in SelectedItems.ToList())
                if (repo.RepositoryName == Resources.Default)
                    info.SelectedRepository = info.Repositories.FirstOrDefault();
                else
                    info.SelectedRepository =
                        info.Repositories.FirstOrDefault(r => r.RepositoryName == repo.RepositoryName);
        }

        /// <summary>
        /// The filters run during Refresh, so the flag is set only for that pass and then cleared
        /// again.
        /// </summary>
        [BindableMethod("CatsSearchTextChanged")]
        public void CatsSearchTextChanged()
        {
            if (TreeViewCollection != null)
            {
                _isCatsSearchAction = true;
                TreeViewCollection.Refresh();
                _isCatsSearchAction = false;
            }
            SetStatus();
        }
        /// <summary>
        /// The folder dialog starts at the single selected row's repository path when it has one,
        /// or else at the repository folder. An empty result changes nothing. Otherwise the path is
        /// written onto each selected row's SelectedRepository. Those objects can be shared with
        /// _repositories, so every row that selects the same configured repository shows the new
        /// path, and SaveRepositories saves it.
        /// </summary>
        [BindableMethod("DatagridBtnClick")]
        public void DatagridBtnClick(DataGrid dg)
        {
            string tmpDefault;
            if (dg.SelectedItems.Count == 1)
            {
                var tmpTreeViewInfo = (TreeViewInfo)dg.SelectedItems[0];
                if (tmpTreeViewInfo.SelectedRepository != null && tmpTreeViewInfo.SelectedRepository.Location != "")
                    tmpDefault = tmpTreeViewInfo.SelectedRepository.Location;
                else
                    tmpDefault = RepositoryViewModel.GetRepositoryFolder();
            }
            else
            {
                tmpDefault = RepositoryViewModel.GetRepositoryFolder();
            }

            var tmpOption = new FolderDiaglogOptions();
            tmpOption.InitialDirectory = tmpDefault;
            tmpOption.Window = Parent;
            var tmpFolderPath = FolderDialogService.Show(tmpOption, LogHelper.Logger);
            if (tmpFolderPath != "")
                foreach (TreeViewInfo info in dg.SelectedItems)
                    info.SelectedRepository.Location = tmpFolderPath;
        }

        /// <summary>
        /// Sets DisplayName for every collected node of the full list from the display format: Name
        /// for folder-path format, FullName otherwise.
        /// </summary>
        [BindableMethod("SelectedFamilySelectionChanged")]
        public void SelectedFamilySelectionChanged()
        {
            if (ExporterFullListOfFamilyTypeInfo == null)
                return;
            foreach (var info in ExporterFullListOfFamilyTypeInfo)
            foreach (var info3 in exportHelper.GetAllFamilies(info, null, false))
            {
                if (SelectedDisplayFormat == LangDictFR.Location)
                    info3.DisplayName = info3.Name;
                else
                    info3.DisplayName = info3.FullName;
            }
        }

        /// <summary>
        /// SetStatus runs only when a grid list exists; without one nothing happens.
        /// </summary>
        [BindableMethod("OnFamilySearchTextChanged")]
        public void OnFamilySearchTextChanged()
        {
            if (DataGridSource != null)
                CollectionViewSource.GetDefaultView(DataGridSource).Refresh();
            else
                return;
            SetStatus();
        }
        /// <summary>
        /// Sets ToExport on each selected grid row, so the exported count in the status line
        /// changes.
        /// </summary>
        [BindableMethod("OnExportSelectionChanged")]
        public void OnExportSelectionChanged(bool checkStatus)
        {
            if (SelectedItems.Count > 0)
                foreach (TreeViewInfo info in SelectedItems)
                    info.ToExport = checkStatus;
            SetStatus();
        }

        /// <summary>
        /// Subscribes to the progress events first and then takes the grid control's rows marked
        /// ToExport. The repository choices are saved before the shared ModelEvents instance gets
        /// the rows, the settings and a cleared cancel flag. ExternalEvent.Raise only queues the
        /// request; Revit runs the handler later in an API context, so the method returns before
        /// the export is done.
        /// </summary>
        public virtual void UpdateModel()
        {
            EnableUpdate = false;
            ExportEventHandler.Instance.ProgressChanged += OnProgressChanged;
            ExportEventHandler.Instance.ProgressFinished += OnProgressFinished;

            if (ExportTicked(userCont.familyDataGrid.Items))
                return;

            FamilyReviserModeless.MessageBoxShow(LangDictFR.SelectFamToBeExported, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// The WPF-free half of UpdateModel: the given grid rows marked ToExport go to the export
        /// handler, whose event is raised; false when no row is marked.
        /// </summary>
        internal bool ExportTicked(System.Collections.IEnumerable rows)
        {
            var tmpListSelected = new List<TreeViewInfo>();
            foreach (TreeViewInfo info in rows)
                if (info.ToExport)
                    tmpListSelected.Add(info);

            if (tmpListSelected.Count > 0)
            {
                SaveRepositories(tmpListSelected);
                IsBusy = true;
                ExportEventHandler.Instance.IsCancelled = false;
                ExportEventHandler.Instance.Items = tmpListSelected;
                ExportEventHandler.Instance.RepositorySettings = _repositorySettings;
                ExternalEventRequest requestId = ExportEventHandler.ExternalEvent.Raise();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the shared flag; ExportFinished reads it to skip the completion message.
        /// </summary>
        internal override void OnCancel()
        {
            ExportEventHandler.Instance.IsCancelled = true;
        }

        /// <summary>
        /// Dispatcher.Invoke runs the update on the UI thread from whatever thread raises the
        /// event. The empty Background-priority Invoke returns only after the dispatcher has
        /// handled queued work of higher priority, such as rendering, so the new value is drawn.
        /// </summary>
        private void OnProgressChanged(int percent, string message)
        {
            Parent.Dispatcher.Invoke(() =>
            {
                ProgressValue = percent;
                ProgressStatus = message;
            });
            Parent.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }
        /// <summary>
        /// Unsubscribes after the UI work, so a later UpdateModel does not attach a second pair of
        /// handlers.
        /// </summary>
        private void OnProgressFinished()
        {
            Parent.Dispatcher.Invoke(() => ExportFinished());
            Parent.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            ExportEventHandler.Instance.ProgressChanged -= OnProgressChanged;
            ExportEventHandler.Instance.ProgressFinished -= OnProgressFinished;
        }

        /// <summary>
        /// Re-enables the export button, hides the progress bar and resets the progress values to
        /// zero for the next run; the completion message is shown only when the run was not
        /// canceled.
        /// </summary>
        public void ExportFinished()
        {
            EnableUpdate = true;
            IsBusy = false;
            ProgressValue = 100;
            ProgressStatus = LangDictFR.Export + " 100%";
            ProgressValue = 0;
            ProgressStatus = LangDictFR.Export + " 0%";
            if (!ExportEventHandler.Instance.IsCancelled)
                FamilyReviserModeless.MessageBoxShow(LangDictFR.FamiliesExportCompleted, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Counts over the whole grid list, not only the filtered rows: exportable rows, distinct
        /// families from GetFamily, and rows marked ToExport. Example: exportable rows A1 and A2 of
        /// family A plus B1, two of them marked, gives 3, 2, 2.
        /// </summary>
        public void SetStatus()
        {
            var count = 0;
            var plusCount = 0;
            var fullCount = 0;
            if (DataGridSource != null)
            {
                var tmpList = DataGridSource.Where(f => f.IsExportable).ToList();
                if (tmpList.Count > 0)
                {
                    fullCount = tmpList.Count;
                    var tmpFamilies = new List<TreeViewInfo>();
                    foreach (var family in tmpList.Select(n => exportHelper.GetParent(n)))
                        if (!tmpFamilies.Contains(family))
                            tmpFamilies.Add(family);
                    plusCount = tmpFamilies.Count;
                    count = tmpList.Count(n => n.ToExport);
                }
            }
            StatusText = string.Format(LangDictFR.ExportStatusMsg, fullCount, plusCount, count);
        }

        /// <summary>
        /// Clears every configured repository's Families, adds each exported row to its selected
        /// repository, and reads the settings again so that only the Repositories entry is replaced
        /// before saving.
        /// </summary>
        private void SaveRepositories(List<TreeViewInfo> items)
        {
            _repositories.ForEach(r => r.AssignedFamiliesIds.Clear());
            items.ForEach(i => i.SelectedRepository.AddToTreeView(i));
            RepositorySettings rs = repositoryHelper.GetSetting();
            rs.RepoList = _repositories;
            repositoryHelper.SaveSetting(rs);
        }
    }
}
