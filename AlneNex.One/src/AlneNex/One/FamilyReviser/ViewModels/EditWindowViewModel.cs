/*
 * Drives the tab for reviewing and renaming families and types. It collects rows through the
 * family-type manager and keeps three lists: a full list, a static first snapshot, and a working
 * list cloned for the grid. The grid's default collection view is filtered by element scope,
 * checked categories, category group and search text. Find, replace, prefix, suffix, cell edits
 * and spreadsheet import all edit rows of the working list, and each first pushes a clone of that
 * list onto the undo stack through PreChange. Button enable flags follow the grid selection and
 * the entered texts, and SetStatus refreshes the footer counts. UpdateModel hands the rows to an
 * external event handler, locks the tab and handles its progress and completion callbacks on the
 * parent window's dispatcher.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.ComboBoxControl;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.UI.UserControls;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit.Comparers;
using Support;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using r = AlneNex.One.FamilyReviser.Properties.Resources;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    /// <summary>
    ///  Represent tab "Review/Edit"
    /// </summary>
    public class EditWindowViewModel : ProgressModel
    {
        private readonly UIDocument _uiDocument;
        private readonly EditWindow _editWindow;
        /// <summary>
        /// Not readonly because ReloadTab replaces it with a fresh manager before collecting again;
        /// the search and category helpers live as long as the tab.
        /// </summary>
        private FamilyTypeManager _familyTypeManager;
        private readonly FamilyGridSearch _familyGridSearch;
        private readonly CategoryInfo _categoryInfo;
        /// <summary>
        /// Static, so every instance of this view model shares it. UpdateData sets it from its
        /// source on a first update, every rename call receives it, and ClearCache sets it back to
        /// null.
        /// </summary>
        internal static List<FamilyTypeInfo> OriginalListOfFamilyTypeInfo { get => FamilyReviserData.OriginalFamilyTypes; set => FamilyReviserData.OriginalFamilyTypes = value; }
        /// <summary>
        /// Rows as collected from the model. Null means UpdateData collects again on its next call,
        /// which ReloadTab and a successful model update rely on.
        /// </summary>
        public List<FamilyTypeInfo> FullListOfFamilyTypeInfo { get; set; }
        public List<FamilyTypeInfo> SelectedListOfFamilyTypeInfo { get; set; }
        /// <summary>
        /// Each entry is the working list as it was before one edit, pushed by PreChange. Undo pops
        /// the newest entry and rebuilds the grid from it.
        /// </summary>
        public Stack<List<FamilyTypeInfo>> UndoCache { get; set; } = new Stack<List<FamilyTypeInfo>>();
        private ObservableCollection<FRCategoryTypes> _categoryType;
        private ObservableCollection<string> _familyTypeOptions;
        private ObservableCollection<string> _loadableSystemOptions;
        private List<FamilyTypeInfo> _familyInfoList;
        /// <summary>
        /// Id value of the view seen by the last RefreshTab. It starts at -1, so the first
        /// view-scope check differs from any positive view id and refilters.
        /// </summary>
        private long _lastViewId = -1;
        /// <summary>
        /// True only while SelectMatchingRows replaces SelectedItems, so DataGridSelectionChanged
        /// ignores the selection events this produces.
        /// </summary>
        private bool _ignoreSelectionChange;
        /// <summary>
        /// Enable flags for the type and option pickers. SelectionValueChanged turns both off for
        /// every group except the family group.
        /// </summary>
        public bool EnableType
        {
            get => _enableType;
            set
            {
                _enableType = value;
                OnPropertyChanged(nameof(EnableType));
            }
        }
        public bool EnableOption
        {
            get => _enableOption;
            set
            {
                _enableOption = value;
                OnPropertyChanged(nameof(EnableOption));
            }
        }
        /// <summary>
        /// Free search text that TextFilter passes to FamilyGridSearch. OnSearchTextChanged
        /// refreshes the view when it changes.
        /// </summary>
        public string TextSearch
        {
            get => _textSearch;
            set
            {
                _textSearch = value;
                OnPropertyChanged(nameof(TextSearch));
            }
        }
        /// <summary>
        /// Category group picked from LoadableSystemOptions. CategoryFilter and
        /// SelectionValueChanged compare it against the resource strings.
        /// </summary>
        public string SelectedValue
        {
            get => _selectedValue;
            set
            {
                _selectedValue = value;
                OnPropertyChanged(nameof(SelectedValue));
            }
        }
        /// <summary>
        /// Holds either the family-name or the type-name option text. It decides which name search,
        /// find, replace, prefix and suffix act on.
        /// </summary>
        public string SelectedOption
        {

            get => _selectedOption;
            set
            {
                _selectedOption = value;
                OnPropertyChanged(nameof(SelectedOption));
            }
        }
        /// <summary>
        /// With All, every row passes the group test in TextFilter; any other value must equal the
        /// row's CategoryType.
        /// </summary>
        public FRCategoryTypes SelectedType
        {

            get => _selectedType;
            set
            {
                _selectedType = value;
                OnPropertyChanged(nameof(SelectedType));
            }
        }
        /// <summary>
        /// Element scope: 1 shows every row, 2 only rows in the active view, 3 only rows in the
        /// current selection. TextFilter, RefreshTab and Undo branch on these numbers, and any
        /// other value behaves like 1 in TextFilter.
        /// </summary>
        public int ElementsOption
        {
            get => _elementsOption;
            set
            {
                _elementsOption = value;
                OnPropertyChanged(nameof(ElementsOption));
            }
        }
        /// <summary>
        /// Working list bound to the grid, rebuilt by UpdateData from CloneAndClearCache. Its
        /// default collection view carries TextFilter.
        /// </summary>
        public List<FamilyTypeInfo> FamilyInfoList
        {
            get => _familyInfoList;
            set
            {
                _familyInfoList = value;
                OnPropertyChanged(nameof(FamilyInfoList));
            }
        }
        public ObservableCollection<FRCategoryTypes> CategoryType
        {
            get => _categoryType;
            set
            {
                _categoryType = value;
                OnPropertyChanged(nameof(CategoryType));
            }
        }
        public ObservableCollection<string> FamilyTypeOptions
        {
            get => _familyTypeOptions;
            set
            {
                _familyTypeOptions = value;
                OnPropertyChanged(nameof(FamilyTypeOptions));
            }
        }
        public ObservableCollection<string> LoadableSystemOptions
        {
            get => _loadableSystemOptions;
            set
            {
                _loadableSystemOptions = value;
                OnPropertyChanged(nameof(LoadableSystemOptions));
            }
        }

        private ComboBoxViewModel _comboBoxModelInstance;
        public ComboBoxViewModel ComboBoxModelInstance
        {
            get => _comboBoxModelInstance;
            set
            {
                _comboBoxModelInstance = value;
                OnPropertyChanged(nameof(ComboBoxModelInstance));
            }
        }
        /// <summary>
        /// Row container last recorded by SelectRow. FindNext resumes after it while it keeps
        /// keyboard focus, and ReplaceNext edits its item.
        /// </summary>
        public DataGridRow FocusedRow
        {
            get => _focusedRow;
            set
            {
                _focusedRow = value;
                OnPropertyChanged(nameof(FocusedRow));
            }
        }
        /// <summary>
        /// Find text. IsHighlightRow compares whole names against it, and ReplaceValue passes it as
        /// the text to replace.
        /// </summary>
        public string TextFindSearch
        {
            get => _textFindSearch;
            set
            {
                _textFindSearch = value;
                OnPropertyChanged(nameof(TextFindSearch));
            }
        }
        public string TextReplaceSearch
        {
            get => _textReplaceSearch;
            set
            {
                _textReplaceSearch = value;
                OnPropertyChanged(nameof(TextReplaceSearch));
            }
        }
        /// <summary>
        /// Also acts as the match-case switch. When true, IsHighlightRow compares exactly and
        /// ReplaceValue uses Replace; when false, matching ignores case and ReplaceValue uses
        /// ForceReplace.
        /// </summary>
        public bool EnableToggleButton
        {
            get => _enableToggleButton;
            set
            {
                _enableToggleButton = value;
                OnPropertyChanged(nameof(EnableToggleButton));
            }
        }

        public bool EnableFindNext
        {
            get => _enableFindNext;
            set
            {
                _enableFindNext = value;
                OnPropertyChanged(nameof(EnableFindNext));
            }
        }
        public bool EnableFindAll
        {
            get => _enableFindAll;
            set
            {
                _enableFindAll = value;
                OnPropertyChanged(nameof(EnableFindAll));
            }
        }
        public bool EnableReplaceNext
        {
            get => _enableReplaceNext;
            set
            {
                _enableReplaceNext = value;
                OnPropertyChanged(nameof(EnableReplaceNext));
            }
        }
        public bool EnableReplaceAll
        {
            get => _enableReplaceAll;
            set
            {
                _enableReplaceAll = value;
                OnPropertyChanged(nameof(EnableReplaceAll));
            }
        }
        /// <summary>
        /// Rows matched by the last find, replaced as a whole by SelectMatchingRows. SetStatus
        /// reports its count in the footer.
        /// </summary>
        public IList<FamilyTypeInfo> SelectedItems
        {
            get => _selectedItems;
            set
            {
                _selectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }
        /// <summary>
        /// Prefix text. Forbidden characters in it are checked only when Modify applies it, not
        /// when it is typed.
        /// </summary>
        public string TextPrefix
        {
            get => _textPrefix;
            set
            {
                _textPrefix = value;
                OnPropertyChanged(nameof(TextPrefix));
            }
        }
        public string TextSuffix
        {
            get => _textSuffix;
            set
            {
                _textSuffix = value;
                OnPropertyChanged(nameof(TextSuffix));
            }
        }
        public bool EnablePrefixSelected
        {
            get => _enablePrefixSelected;
            set
            {
                _enablePrefixSelected = value;
                OnPropertyChanged(nameof(EnablePrefixSelected));
            }
        }
        public bool EnablePrefixAll
        {
            get => _enablePrefixAll;
            set
            {
                _enablePrefixAll = value;
                OnPropertyChanged(nameof(EnablePrefixAll));
            }
        }
        public bool EnableSuffixSelected
        {
            get => _enableSuffixSelected;
            set
            {
                _enableSuffixSelected = value;
                OnPropertyChanged(nameof(EnableSuffixSelected));
            }
        }
        public bool EnableSuffixAll
        {
            get => _enableSuffixAll;
            set
            {
                _enableSuffixAll = value;
                OnPropertyChanged(nameof(EnableSuffixAll));
            }
        }
        protected ObservableCollection<ExportActionViewModel> _exportActions;
        /// <summary>
        /// Choices of the export/import combo. The first entry, with action None, is the resting
        /// state that ExportActionChanged returns to after every pick.
        /// </summary>
        public ObservableCollection<ExportActionViewModel> ExportActions { get => _exportActions; set { _exportActions = value; this.OnPropertyChanged(() => ExportActions); } }
        protected ExportActionViewModel _selectedAction;
        public ExportActionViewModel SelectedExportAction { get => _selectedAction; set { _selectedAction = value; this.OnPropertyChanged(() => SelectedExportAction); } }

        private int _elementsOption;
        private string _selectedValue;
        private FRCategoryTypes _selectedType;
        private string _selectedOption;
        private string _textSearch;
        private bool _enableType;
        private bool _enableOption;
        private string _textFindSearch;
        private string _textReplaceSearch;
        private bool _enableFindNext;
        private bool _enableFindAll;
        private bool _enableReplaceNext;
        private bool _enableReplaceAll;

        private bool _enableToggleButton;
        private DataGridRow _focusedRow;
        private IList<FamilyTypeInfo> _selectedItems;
        private string _textPrefix;
        private string _textSuffix;
        private bool _enablePrefixSelected;
        private bool _enablePrefixAll;
        private bool _enableSuffixSelected;
        private bool _enableSuffixAll;
        private bool _enableUndo = false;
        private bool _enableUpdate = true;

        public bool EnableUpdate { get => _enableUpdate; set { _enableUpdate = value; OnPropertyChanged(nameof(EnableUpdate)); } }

        public bool EnableUndo { get => _enableUndo; set { _enableUndo = value; OnPropertyChanged(nameof(EnableUndo)); } }
        /// <summary>
        /// Each read of these properties creates a new command whose can-execute test returns true.
        /// </summary>
        public CommandBase ElementsOptionChangedCommand => new CommandBase(() => ElementsOptionChanged(), e => true);

        public CommandBase TextFindChangedCommand => new CommandBase(() => TextFindChanged(), e => true);

        public CommandBase UndoCommand => new CommandBase(() => Undo(), e => true);

        public CommandBase UpdateModelCommand => new CommandBase(() => UpdateModel(), e => true);

        /// <summary>
        /// Constructor loading data 
        /// </summary>
        /// <param name="uidoc"></param>
        /// <param name="parent"></param>
        /// <param name="userControl"></param>
        public EditWindowViewModel(UIDocument uidoc, Window parent, EditWindow userControl)
        {
            _uiDocument = uidoc;
            _editWindow = userControl;
            // ReloadTab builds the manager with the same arguments, so a reload collects in the
            // same way as the first load.
            _familyTypeManager = new FamilyTypeManager(_uiDocument, false);
            _familyGridSearch = new FamilyGridSearch(_uiDocument);
            _categoryInfo = new CategoryInfo();
            // Scope 1 shows all rows until the user picks another scope.
            ElementsOption = 1;
            // Parent later owns the modals and supplies the dispatcher that update callbacks are
            // marshalled through.
            this.Parent = parent;
            EnableToggleButton = true;
            FocusedRow = null;
            TextFindSearch = "";
            TextReplaceSearch = "";
            ExportActions = new ObservableCollection<ExportActionViewModel> {
                new ExportActionViewModel(LangDictFR.Clear, "", 0, ExportAction.None, true),
                new ExportActionViewModel(LangDictFR.ExportToExcel, "excel", 20, ExportAction.Excel, false),
                new ExportActionViewModel(LangDictFR.EleIdsToCSV, "excel", 20, ExportAction.Csv, false),
                new ExportActionViewModel(LangDictFR.ImportExcel, "ImportExcel", 20, ExportAction.ImportExcel, false),
            };
            // The neutral entry is selected first; ExportActionChanged restores this same choice
            // after each action.
            SelectedExportAction = ExportActions.First();
            // Init runs last so the helpers and starting values set above exist before the first
            // data load.
            Init();
        }

        /// <summary>
        /// Sets no document, window, helpers or lists and runs no Init, so the filters and data
        /// stay unset.
        /// </summary>
        public EditWindowViewModel()
        {
        }

        #region Methods
        private void Init()
        {
            // The lists are built once. FillOptions must set SelectedValue, SelectedType and
            // SelectedOption before UpdateData installs filters that read them.
            if (FamilyInfoList is null)
            {
                FillOptions();
                UpdateData(true, null);
            }
        }

        /// <summary>
        /// Fills the three picker lists and starts each selection on its first entry. SelectedValue
        /// feeds CategoryFilter, SelectedType the group test in TextFilter, and SelectedOption
        /// which name is searched and edited.
        /// </summary>
        private void FillOptions()
        {
            List<string> loadableSystemOptions = new List<string>();
            loadableSystemOptions.Add(LangDictFR.LoadableFamilies);
            loadableSystemOptions.Add(LangDictFR.SystemFamilies);
            loadableSystemOptions.Add(LangDictFR.ModelGroups);
            loadableSystemOptions.Add(LangDictFR.Assemblies);
            LoadableSystemOptions = new ObservableCollection<string>(loadableSystemOptions);

            List<FRCategoryTypes> categoryTypes = new List<FRCategoryTypes>();
            categoryTypes.Add(FRCategoryTypes.All);
            categoryTypes.Add(FRCategoryTypes.Model);
            categoryTypes.Add(FRCategoryTypes.Annotation);
            categoryTypes.Add(FRCategoryTypes.Internal);
            CategoryType = new ObservableCollection<FRCategoryTypes>(categoryTypes);

            List<string> familyTypeOptions = new List<string>();
            familyTypeOptions.Add(LangDictFR.FamilyName);
            familyTypeOptions.Add(LangDictFR.TypeName);
            FamilyTypeOptions = new ObservableCollection<string>(familyTypeOptions);

            SelectedValue = LoadableSystemOptions.First();
            SelectedType = CategoryType.First();
            SelectedOption = FamilyTypeOptions.First();
            EnableType = true;
            EnableOption = true;
        }

        #region Datagrid

        /// <summary>
        /// Asks the manager to filter the working list by active view (2) or by selection (3), then
        /// refreshes the view so TextFilter re-reads IsInActiveView or IsInSelection. For scope 1
        /// no manager call is made, and the refresh alone widens the view back to every row.
        /// </summary>
        public void ElementsOptionChanged()
        {
            // There is nothing to filter before UpdateData has built the working list.
            if (FamilyInfoList == null) return;

            if (ElementsOption == 2)
            {
                _familyTypeManager.GetCategoriesInActiveView(FamilyInfoList);
            }
            else if (ElementsOption == 3)
            {
                _familyTypeManager.GetSelectedFamiliesinView(FamilyInfoList);
            }
            // Refresh errors are only printed to debug output, so the filter and footer below are
            // still reapplied.
            try
            {
                CollectionViewSource.GetDefaultView(FamilyInfoList).Refresh();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            // Reinstalls TextFilter on the view and updates the footer. The category combo is kept
            // because it already exists.
            DataGridRelevantProperties(FamilyInfoList);
            SetStatus();
        }

        /// <summary>
        /// Refilters only when the scope's input has changed. In view scope that means the active
        /// view id differs from _lastViewId; in selection scope it means the Revit selection no
        /// longer matches the ids the manager last recorded.
        /// </summary>
        public void RefreshTab()
        {
            // Starts from the document's active view. The UIDocument's active view replaces it
            // when it can be read, and a failure keeps the document's value.
            Autodesk.Revit.DB.View curView = _uiDocument.Document.ActiveView;

            try
            {
                curView = _uiDocument.ActiveView;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            if (ElementsOption == 2 && curView.Id.Value != _lastViewId)
            {
                ElementsOptionChanged();
            }
            else if (ElementsOption == 3)
            {
                var selElements = _uiDocument.Selection.GetElementIds().ToList();
                IList<Autodesk.Revit.DB.ElementId> selectedIds = _familyTypeManager.PrevSelection;
                // A null id list means the manager has recorded no selection yet, which also
                // forces a refilter; otherwise the two id lists are compared by SetEquals with
                // ElementIdComparer.
                if (selectedIds == null || !selectedIds.SetEquals(selElements, new ElementIdComparer()))
                {
                    ElementsOptionChanged();
                }
            }

            // Stored in every scope, so a later switch to view scope compares against the view
            // seen on the last refresh.
            _lastViewId = curView.Id.Value;
        }

        /// <summary>
        /// Reloads the family types from the model and refreshes the tab
        /// </summary>
        [BindableMethod(nameof(ReloadTab))]
        public void ReloadTab()
        {
            // A new manager and a null full list make UpdateData collect rows from the model
            // again. Passing isFirstUpdate true also replaces the shared original snapshot with
            // that fresh list. The category combo is not rebuilt, because
            // DataGridRelevantProperties creates it only while it is null.
            _familyTypeManager = new FamilyTypeManager(_uiDocument, false);
            FullListOfFamilyTypeInfo = null;
            UpdateData(true, null);
        }

        /// <summary>
        /// Builds the grid list. The source defaults to the full list, which is collected at most
        /// once until something nulls it; a first update records the source as
        /// OriginalListOfFamilyTypeInfo, and the grid receives CloneAndClearCache of the source.
        /// Example: Undo with an empty stack calls UpdateData(true, OriginalListOfFamilyTypeInfo),
        /// which sets the original to itself and shows a clone of it.
        /// </summary>
        private void UpdateData(bool isFirstUpdate, List<FamilyTypeInfo> source = null)
        {
            if (FullListOfFamilyTypeInfo == null)
            {
                FullListOfFamilyTypeInfo = _familyTypeManager.GetAllFamilyTypes(false);
                // Selection filtering runs on the freshly collected full list before any clone is
                // taken from it.
                _familyTypeManager.GetSelectedFamiliesinView(FullListOfFamilyTypeInfo);
            }

            if (source == null)
            {
                source = FullListOfFamilyTypeInfo;
            }
            if (isFirstUpdate)
            {
                OriginalListOfFamilyTypeInfo = source;
            }
            // The filter is set right after, on this new list's default view, because WPF keeps
            // one default view per collection instance.
            FamilyInfoList = FamilyTypeInfo.CloneAndClearCache(source);
            DataGridRelevantProperties(FamilyInfoList);
        }
        
        /// <summary>
        /// Creates the category combo on the first call only, from the categories found in
        /// allValues, and filters its items with CategoryFilter. Later calls only reinstall
        /// TextFilter on the given list's view.
        /// </summary>
        private void DataGridRelevantProperties(List<FamilyTypeInfo> allValues)
        {
            if (ComboBoxModelInstance is null)
            {
                ComboBoxModelInstance = new ComboBoxViewModel();
                ComboBoxModelInstance.Items = _categoryInfo.GetCategoryList(allValues, true).Cast<IComboxItemModel>().ToList();
                CollectionViewSource.GetDefaultView(ComboBoxModelInstance.Items).Filter = CategoryFilter;
            }
            CollectionViewSource.GetDefaultView(allValues).Filter = TextFilter;
            SetStatus();
        }
        /// <summary>
        /// Keeps the first combo item in every group. Any other category is shown only if it fits
        /// the group in SelectedValue. The result is also written to IsVisibleCategory, which
        /// TextFilter reads, so this view must be refreshed before the grid view.
        /// </summary>
        public bool CategoryFilter(object o)
        {
            var dataRow = o as CategoryInfo;
            if (dataRow is null) return false;
            bool result = false;
            // Reference comparison with the first item, so that entry stays visible whatever group
            // is chosen.
            if (dataRow == ComboBoxModelInstance.Items[0])
            {
                result = true;
            }
            else if (SelectedValue == LangDictFR.LoadableFamilies)
            {
                result = !dataRow.IsSystemCategory && !dataRow.IsModelGroupCategory && !dataRow.IsAssemblyCategory;
            }
            else if (SelectedValue == LangDictFR.SystemFamilies)
            {
                result = dataRow.IsSystemCategory;
            }
            else if (SelectedValue == LangDictFR.ModelGroups)
            {
                result = dataRow.IsModelGroupCategory;
            }
            else if (SelectedValue == LangDictFR.Assemblies)
            {
                result = dataRow.IsAssemblyCategory;
            }

            dataRow.PassedFilter = result;
            return result;
        }
        /// <summary>
        /// Applies four tests in order, each only if the previous one passed: element scope,
        /// category checked and visible in the combo, FRCategoryTypes group, and search text.
        /// Example: in scope 2, a row outside the active view is rejected at once, while a row
        /// inside it still fails if its category is unchecked.
        /// </summary>
        public bool TextFilter(object o)
        {
            var item = o as FamilyTypeInfo;
            if (item is null) return false;
            // Rebuilt for every row from the combo's current check and visibility state.
            List<int> filteredIds = new List<int>();
            //Get checked and visible categories of the category combo box
            foreach (CategoryInfo cat in ComboBoxModelInstance.Items)
            {
                // A null IsChecked counts as unchecked.
                if ((cat.IsChecked ?? false) && cat.PassedFilter)
                {
                    filteredIds.Add(cat.Id);
                }
            }

            bool result;
            if (ElementsOption == 2)
            {
                result = item.IsInActiveView;
            }
            else if (ElementsOption == 3)
            {
                result = item.IsSelected;
            }
            else result = true;

            if (result)
            {
                result = false;
                if (filteredIds.Contains(item.Category.Id))
                {
                    result = true;
                }
            }
            if (result)
            {
                result = false;
                //Cross check FRCategoryTypes filter
                if (SelectedType != FRCategoryTypes.All)
                {
                    if (item.FamilyCategoryType == SelectedType)
                    {
                        result = true;
                    }
                } else result = true;
            }
            if (result)
            {
                result = false;
                // Blank or whitespace search text accepts the row; otherwise FamilyGridSearch is
                // asked with the text and SelectedOption.
                if (!string.IsNullOrWhiteSpace(TextSearch))
                {
                    if (_familyGridSearch.SearchInProperties(item, TextSearch, false, SelectedOption))
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
            }
            // Written even when false, so a row that drops out loses its earlier mark.
            item.PassedFilter = result;

            return result;
        }

        /// <summary>
        /// Changing the category group resets the dependent controls. The family group unlocks the
        /// type and option pickers, starts on family names and makes column 0 editable. Every other
        /// group forces type names, locks both pickers and makes column 0 read-only.
        /// </summary>
        [BindableMethod(nameof(SelectionValueChanged))]      
        public void SelectionValueChanged(System.Windows.Controls.DataGrid dg, System.Windows.Controls.ComboBox cbox)
        {
            // Returns before any change when the grid has no selected item.
            if (dg?.SelectedItem is null) return;

            if (SelectedValue == LangDictFR.LoadableFamilies)
            {
                SelectedType = FRCategoryTypes.All;
                EnableType = true;
                SelectedOption = LangDictFR.FamilyName;
                EnableOption = true;
                dg.Columns[0].IsReadOnly = false;
            }
            else
            {
                EnableType = false;
                SelectedOption = LangDictFR.TypeName;
                EnableOption = false;
                dg.Columns[0].IsReadOnly = true;
            }

            // With no selected category item, the options above change but the filters are not
            // refreshed.
            if (cbox.SelectedItem is null) return;
            // The combo view is refreshed first so CategoryFilter updates IsVisibleCategory before
            // TextFilter reads it; the combo's selection is then cleared.
            CollectionViewSource.GetDefaultView(ComboBoxModelInstance.Items).Refresh();
            ComboBoxModelInstance.SelectedIndex = -1;
            CollectionViewSource.GetDefaultView(FamilyInfoList).Refresh();

            SetStatus();
        }

        /// <summary>
        /// Clears the grid selection and the replace flags, then refilters so newly checked or
        /// unchecked categories take effect.
        /// </summary>
        [BindableMethod(nameof(ComboDropDownClosed))]
        public void ComboDropDownClosed(System.Windows.Controls.DataGrid dg)
        {
            ResetFilterHighlightVariables(dg);
            CollectionViewSource.GetDefaultView(FamilyInfoList).Refresh();
            SetStatus();
        }

        /// <summary>
        /// Same reset and refresh as ComboDropDownClosed, but skipped when the grid has no selected
        /// item, and errors are only printed to debug output.
        /// </summary>
        [BindableMethod(nameof(SelectionTypeChanged))]
        public void SelectionTypeChanged(System.Windows.Controls.DataGrid dg)
        {
            if (dg?.SelectedItem is null) return;
            try
            {
                ResetFilterHighlightVariables(dg);
                CollectionViewSource.GetDefaultView(FamilyInfoList).Refresh();
                SetStatus();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }
        /// <summary>
        /// Same handling as SelectionTypeChanged, for a change between family-name and type-name
        /// search.
        /// </summary>
        [BindableMethod(nameof(SelectionOptionChanged))]
        public void SelectionOptionChanged(System.Windows.Controls.DataGrid dg)
        {
            if (dg?.SelectedItem is null) return;
            try
            {
                ResetFilterHighlightVariables(dg);
                CollectionViewSource.GetDefaultView(FamilyInfoList).Refresh();
                SetStatus();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// An empty find text turns off all four find and replace buttons. Non-empty text enables
        /// only the find buttons, because the replace buttons wait for matches from FindNext,
        /// FindAll or the selection handler.
        /// </summary>
        public virtual void TextFindChanged()
        {
            if (TextFindSearch == String.Empty)
            {
                EnableFindNext = false;
                EnableFindAll = false;
                EnableReplaceNext = false;
                EnableReplaceAll = false;
            }
            else
            {
                EnableFindNext = true;
                EnableFindAll = true;
            }
        }

        /// <summary>
        /// Resumes after the focused row when that row still has keyboard focus and at most one row
        /// was selected; otherwise it starts at row 0, and it wraps to 0 past the last row.
        /// Example: focus on row 4 of 10 starts the scan at 5; focus on row 9 gives 10, which wraps
        /// to 0.
        /// </summary>
        [BindableMethod(nameof(FindNext))]
        public virtual void FindNext(System.Windows.Controls.DataGrid datagrid)
        {
            int lastHighLightedIndex = -1;
            // Read before ResetFilterHighlightVariables clears the selection, so a multi-row
            // FindAll result sends the next search back to the top.
            int counter = datagrid.SelectedItems.Count;

            if (FocusedRow != null && FocusedRow.IsKeyboardFocusWithin) lastHighLightedIndex = FocusedRow.GetIndex();

            ResetFilterHighlightVariables(datagrid);

            lastHighLightedIndex = lastHighLightedIndex == -1 || counter > 1 ? 0 : lastHighLightedIndex + 1;
            if (lastHighLightedIndex >= datagrid.Items.Count) lastHighLightedIndex = 0;
            HighlightRows(lastHighLightedIndex, true, datagrid);
            // If the grid still has no selected row after that pass, the scan is repeated from row
            // 0 so a match above the start point is found.
            if (datagrid.SelectedItems.Count == 0) HighlightRows(0, true, datagrid);
            if (datagrid.SelectedItems.Count > 0) EnableReplaceNext = true;
            SetStatus();
        }
        /// <summary>
        /// Selects every matching row from the top. Replace All is enabled only when the grid ends
        /// up with a selection.
        /// </summary>
        [BindableMethod(nameof(FindAll))]
        public virtual void FindAll(System.Windows.Controls.DataGrid datagrid)
        {
            ResetFilterHighlightVariables(datagrid);
            HighlightRows(0, false, datagrid);
            if (datagrid.SelectedItems.Count > 0) EnableReplaceAll = true;
            SetStatus();
        }

        /// <summary>
        /// Clears the grid's selection and disables both replace buttons. It runs before each new
        /// find and each filter change, so the replace buttons reflect only the next result.
        /// </summary>
        private void ResetFilterHighlightVariables(System.Windows.Controls.DataGrid datagrid)
        {
            if (datagrid.SelectedItems.Count > 0) datagrid.SelectedItems.Clear();
            EnableReplaceNext = false;
            EnableReplaceAll = false;
        }

        /// <summary>
        /// Selects matches through SelectMatchingRows and scrolls to the first match, or to row 0
        /// when nothing matched. It then records the grid's selected row as FocusedRow and reruns
        /// the button logic. Exceptions are only printed to debug output.
        /// </summary>
        private void HighlightRows(int lastHighLightedIndex, bool focusBool, System.Windows.Controls.DataGrid datagrid)
        {
            FamilyTypeInfo selectedItem = null;
            try
            {
                selectedItem = SelectMatchingRows(lastHighLightedIndex, focusBool, datagrid);
                if (selectedItem is null && datagrid.Items.Count > 0)
                {
                    selectedItem = datagrid.Items[0] as FamilyTypeInfo;
                }
                if (selectedItem != null)
                {
                    datagrid.ScrollIntoView(selectedItem);
                    if (datagrid.SelectedItem != null)
                    {
                        // FocusedRow is taken from the grid's own selected item, not from the
                        // match found here.
                        SelectRow(datagrid, datagrid.SelectedItem);
                    }
                }
                OnDataGridSelectionChanged(datagrid);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Scans grid rows from the start index, collecting the rows IsHighlightRow accepts; with
        /// focusBool it stops at the first match. The list replaces SelectedItems while
        /// _ignoreSelectionChange is set, and the first match is returned. Example: start 3 with
        /// matches at 5 and 8 gives [5] for FindNext, while FindAll from 0 gives [5, 8].
        /// </summary>
        private FamilyTypeInfo SelectMatchingRows(int lastHighLightedIndex, bool focusBool, System.Windows.Controls.DataGrid datagrid)
        {
            FamilyTypeInfo selectedItem = null;
            _ignoreSelectionChange = true;

            var newSelectedItems = new List<FamilyTypeInfo>();
            // datagrid.Items is the filtered view, so only visible rows are scanned, in display
            // order.
            for (int index = lastHighLightedIndex; index < datagrid.Items.Count; index++)
            {
                FamilyTypeInfo rowToHighlight = datagrid.Items[index] as FamilyTypeInfo;
                if (rowToHighlight != null && IsHighlightRow(rowToHighlight, TextFindSearch, EnableToggleButton))
                {
                    newSelectedItems.Add(rowToHighlight);
                    if (selectedItem is null)
                    {
                        selectedItem = rowToHighlight;
                    }
                    if (focusBool) break;
                }
            }

            SelectedItems = newSelectedItems;
            _ignoreSelectionChange = false;
            return selectedItem;
        }
        /// <summary>
        /// Whole-name comparison, not a substring test. With match case off, "Door" matches "DOOR"
        /// but not "Door-1".
        /// </summary>
        private bool IsHighlightRow(FamilyTypeInfo row, string text, bool matchCase)
        {
            string comparedValue = SelectedOption == LangDictFR.FamilyName ? row.FamilyInfo.Name : row.TypeName;

            return matchCase ? comparedValue == text : comparedValue.ToUpper() == text.ToUpper();
        }

        [BindableMethod(nameof(PreviewTextInputCommand))]
        public virtual void PreviewTextInputCommand(System.Windows.Input.TextCompositionEventArgs e)
        {
            // Marking the event handled stops characters that Checking reports as forbidden from
            // reaching the text box.
            if (CheckIfStringContainsForbiddenChar(e.Text, false, null))
                e.Handled = true;
        }

        [BindableMethod(nameof(ReplaceNext))]
        public virtual void ReplaceNext()
        {
            // Pushes an undo entry, then replaces only in the focused row's item.
            PreChange();
            if (FocusedRow is null) return;
            FamilyTypeInfo dataRow = FocusedRow.Item as FamilyTypeInfo;
            if (dataRow != null)
            {
                ReplaceValue(dataRow);
                EnableReplaceNext = false;
            }
            SetStatus();
        }

        [BindableMethod(nameof(ReplaceAll))]
        public virtual void ReplaceAll(System.Windows.Controls.DataGrid dataGrid)
        {
            // One undo entry covers the whole batch. The rows come from ListOfHighLightedRows with
            // isSelected false.
            PreChange();

            foreach (FamilyTypeInfo dataRow in _familyGridSearch.FetchGridItems(dataGrid, SelectedOption, false))
            {
                ReplaceValue(dataRow);
            }
            EnableReplaceAll = false;
            SetStatus();
        }
        /// <summary>
        /// Must run before any edit. It enables Undo and pushes CloneAndClearCache of the current
        /// working list, so Undo can return to the state before this edit.
        /// </summary>
        private void PreChange()
        {
            EnableUndo = true;
            UndoCache.Push(FamilyTypeInfo.CloneAndClearCache(FamilyInfoList));
        }
        /// <summary>
        /// The match-case toggle picks the mode: Replace when on, ForceReplace when off.
        /// SelectedOption decides whether the family name or the type name changes, and the
        /// original, full and working lists are passed along.
        /// </summary>
        private void ReplaceValue(FamilyTypeInfo row)
        {
            var nameModificationWay = NameModificationWays.Replace;
            if (!EnableToggleButton) nameModificationWay = NameModificationWays.ForceReplace;
            if (SelectedOption == LangDictFR.FamilyName)
            {
                row.ChangeFamilyName(TextFindSearch, TextReplaceSearch, nameModificationWay, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
            }
            else
            {
                row.ChangeTypeName(TextFindSearch, TextReplaceSearch, nameModificationWay, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
            }
        }

        /// <summary>
        /// Reevaluates the prefix and suffix buttons against the window's family grid; it is called
        /// after each selection change.
        /// </summary>
        public void EnablePrefixSuffix()
        {
            TextPrefixChanged(_editWindow.familyDataGrid);
            TextSuffixChanged(_editWindow.familyDataGrid);
        }

        /// <summary>
        /// An empty prefix disables both buttons. Any other non-null text enables the all button,
        /// and enables the selected button only when the grid has selected rows. A null prefix
        /// leaves both flags as they were.
        /// </summary>
        [BindableMethod(nameof(TextPrefixChanged))]
        public void TextPrefixChanged(System.Windows.Controls.DataGrid dataGrid)
        {
            if (TextPrefix == string.Empty)
            {
                EnablePrefixSelected = false;
                EnablePrefixAll = false;
            }
            else
            {
                if (TextPrefix != null)
                {
                    EnablePrefixSelected = false;
                    EnablePrefixAll = true;
                }
                if (TextPrefix != null)
                {
                    if (dataGrid.SelectedItems.Count > 0) EnablePrefixSelected = true;
                }
            }
        }
        /// <summary>
        /// Same rules as TextPrefixChanged, applied to the suffix text and its two buttons.
        /// </summary>
        [BindableMethod(nameof(TextSuffixChanged))]
        public void TextSuffixChanged(System.Windows.Controls.DataGrid dataGrid)
        {
            if (TextSuffix == string.Empty)
            {
                EnableSuffixSelected = false;
                EnableSuffixAll = false;
            }
            else
            {
                if (TextSuffix != null)
                {
                    EnableSuffixSelected = false;
                    EnableSuffixAll = true;
                }
                if (TextSuffix != null)
                {
                    if (dataGrid.SelectedItems.Count > 0) EnableSuffixSelected = true;
                }
            }
        }
        /// <summary>
        /// The selected variants pass true so ListOfHighLightedRows limits the change to the grid's
        /// selected rows; the all variants pass false.
        /// </summary>
        [BindableMethod(nameof(PrefixSelected))]
        public void PrefixSelected(System.Windows.Controls.DataGrid dataGrid)
        {
            Modify(dataGrid, NameModificationWays.Prefix, true);
            SetStatus();
        }
        [BindableMethod(nameof(PrefixAll))]
        public void PrefixAll(System.Windows.Controls.DataGrid dataGrid)
        {
            Modify(dataGrid, NameModificationWays.Prefix);
            SetStatus();
        }

        [BindableMethod(nameof(SuffixSelected))]
        public void SuffixSelected(System.Windows.Controls.DataGrid dataGrid)
        {
            Modify(dataGrid, NameModificationWays.Suffix, true);
            SetStatus();
        }
        [BindableMethod(nameof(SuffixAll))]
        public void SuffixAll(System.Windows.Controls.DataGrid dataGrid)
        {
            Modify(dataGrid, NameModificationWays.Suffix);
            SetStatus();
        }

        /// <summary>
        /// Clears the find, replace, prefix and suffix inputs in one step.
        /// </summary>
        [BindableMethod(nameof(OnClearClicked))]
        public void OnClearClicked()
        {
            TextFindSearch = "";
            TextReplaceSearch = "";
            TextPrefix = "";
            TextSuffix = "";
        }

        /// <summary>
        /// Validates the prefix or suffix first, and does nothing, without an undo entry, when
        /// Checking rejects it. Otherwise one undo entry is pushed and every row returned by
        /// ListOfHighLightedRows is changed.
        /// </summary>
        private void Modify(System.Windows.Controls.DataGrid dataGrid, NameModificationWays nameModificationWays, bool isSelected = false)
        {
            string textToCheck;
            if (nameModificationWays == NameModificationWays.Prefix)
            {
                textToCheck = TextPrefix;
            }
            else
            {
                textToCheck = TextSuffix;
            }
            if (CheckIfStringContainsForbiddenChar(textToCheck, true, null))
            {
                return;
            }
            else
            {
                PreChange();
                foreach (FamilyTypeInfo dataRow in _familyGridSearch.FetchGridItems(dataGrid, SelectedOption, isSelected))
                {
                    Modify(dataRow, nameModificationWays);
                }
            }
        }
        /// <summary>
        /// Passes an empty find text with the prefix or suffix as the new text, together with the
        /// Prefix or Suffix mode, to ModifyName or ModifyTypeName according to SelectedOption.
        /// </summary>
        private void Modify(FamilyTypeInfo row, NameModificationWays nameModificationWays)
        {
            if (SelectedOption == LangDictFR.FamilyName)
            {
                if (nameModificationWays == NameModificationWays.Prefix)
                {
                    row.ChangeFamilyName("", TextPrefix, nameModificationWays, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                }
                else
                {
                    row.ChangeFamilyName("", TextSuffix, nameModificationWays, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                }
            }
            else
            {
                if (nameModificationWays == NameModificationWays.Prefix)
                {
                    row.ChangeTypeName("", TextPrefix, nameModificationWays, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                }
                else
                {
                    row.ChangeTypeName("", TextSuffix, nameModificationWays, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                }
            }
        }

        /// <summary>
        /// Ignores events raised while SelectMatchingRows sets the selection. Otherwise it records
        /// each newly added row as focused and recomputes the button states.
        /// </summary>
        [BindableMethod(nameof(DataGridSelectionChanged))]
        public void DataGridSelectionChanged(System.Windows.Controls.DataGrid datagrid, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_ignoreSelectionChange) return;
            foreach (object item in e.AddedItems)
            {
                SelectRow(datagrid, item);
            }
            OnDataGridSelectionChanged(datagrid);
        }

        /// <summary>
        /// With a non-empty find text, one selected row enables only Replace Next and several
        /// enable only Replace All. With an empty find text, the replace flags keep their values
        /// unless the selection is empty.
        /// </summary>
        private void OnDataGridSelectionChanged(System.Windows.Controls.DataGrid datagrid)
        {
            // If there is no selected row, disable all Buttons
            if (datagrid.SelectedItems.Count == 0)
            {
                EnableReplaceNext = false;
                EnableReplaceAll = false;
            }
            else if (datagrid.SelectedItems.Count == 1)
            {
                // One selected row and a search text enable 'Replace Next' and disable 'Replace All'
                if (TextFindSearch != string.Empty)
                {
                    EnableReplaceNext = true;
                    EnableReplaceAll = false;
                }
            }
            else if (datagrid.SelectedItems.Count > 1)
            {
                // More than one selected row and a search text disable 'Replace Next' and enable 'Replace All'
                if (TextFindSearch != string.Empty)
                {
                    EnableReplaceNext = false;
                    EnableReplaceAll = true;
                }
            }

            EnablePrefixSuffix();
            SetStatus();
        }

        private void SelectRow(System.Windows.Controls.DataGrid datagrid, object item)
        {
            // ContainerFromItem returns null for rows without a generated container, such as
            // virtualized rows off screen; FocusedRow then keeps its earlier value.
            DataGridRow dri = datagrid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
            if (dri != null)
            {
                FocusedRow = dri;
            }
        }

        /// <summary>
        /// Routes a committed cell edit through the same rename logic as find and replace, and
        /// cancels the grid edit when the text is refused or the rename set the name.
        /// </summary>
        [BindableMethod(nameof(DatagridCellEditEnding))]
        public void DatagridCellEditEnding(System.Windows.Controls.DataGrid dg, System.Windows.Controls.DataGridCellEditEndingEventArgs e)
        {
            //If user CANCELS
            if (e.EditAction != System.Windows.Controls.DataGridEditAction.Commit)
                return;

            System.Windows.Controls.TextBox editedTextBox = (e.EditingElement as System.Windows.Controls.TextBox);

            // Text containing a forbidden character cancels the edit, so the cell keeps its
            // earlier value.
            if (CheckIfStringContainsForbiddenChar(editedTextBox.Text, true, null)
                || RenameInCell(e.Row.Item as FamilyTypeInfo, e.Column.DisplayIndex, editedTextBox.Text))
            {
                e.Cancel = true;
                dg.CancelEdit();
                dg.CancelEdit();
            }
        }

        /// <summary>
        /// The cell edit's rename. Display index 0 is the family name and 1 the type name. True
        /// when the edited name is marked changed or refused, so the grid edit is cancelled and the
        /// binding does not write the edited text over what the rename logic set.
        /// </summary>
        internal bool RenameInCell(FamilyTypeInfo ft, int displayIndex, string text)
        {
            //Only modify the element if the value has changed.
            bool isFamilyChanged = displayIndex == 0 && text != ft.FamilyInfo.Name;
            bool isTypeChanged = displayIndex == 1 && text != ft.TypeName;
            if (!(isFamilyChanged | isTypeChanged))
                return false;

            //Check which column was edited 
            PreChange();
            if (displayIndex == 0)
            {
                string oldName = ft.FamilyInfo.Name;
                ft.ChangeFamilyName(oldName, text, NameModificationWays.Replace, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                ft.UpdateFamilyNameOnError(oldName);
            }
            else if (displayIndex == 1)
            {
                string oldName = ft.TypeName;
                ft.ChangeTypeName(oldName, text, NameModificationWays.Replace, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                ft.UpdateTypeNameOnError(oldName);
            }

            return (displayIndex == 0 ? ft.FamilyChangeInfo : ft.TypeChangeInfo).UpdateState != UpdateStates.None;
        }

        [BindableMethod(nameof(DatagridPreviewTextInput))]
        public void DatagridPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
        {
            if (CheckIfStringContainsForbiddenChar(e.Text, false, null))
                e.Handled = true;
        }

        /// <summary>
        /// Runs on each pick in the export combo and acts only when some row has changed. Excel and
        /// CSV export the changed rows that pass the filter. Import shows a loading modal and
        /// pushes an undo entry, then reads the spreadsheet into those rows. With no changed rows,
        /// a real action only shows a message.
        /// </summary>
        [BindableMethod(nameof(ExportActionChanged))]
        public void ExportActionChanged()
        {
            if (FamilyInfoList != null && FamilyInfoList.Any(_ => _.IsPropertyChanged == true))
            {
                // Taken from the filtered view, so changed rows hidden by the current filters are
                // left out.
                List<FamilyTypeInfo> selectedItems = CollectionViewSource.GetDefaultView(FamilyInfoList).Cast<FamilyTypeInfo>().Where(_ => _.IsPropertyChanged == true).ToList();

                switch (SelectedExportAction.Action)
                {
                    case ExportAction.Excel:
                        FamilyTypeReports.ExportToExcel(_uiDocument.Document, selectedItems, false);
                        break;
                    case ExportAction.Csv:
                        FamilyTypeReports.ExportToExcel(_uiDocument.Document, selectedItems, true);
                        break;
                    case ExportAction.ImportExcel:
                        FamilyReviserModeless.MessageBoxShow(LangDictFR.ImportExcelWarningMessage, LangDictFR.ImportExcel, MessageBoxButton.OK, MessageBoxImage.Information);
                        PreChange();
                        FamilyTypeReports.ImportFromExcel(selectedItems, OriginalListOfFamilyTypeInfo, FullListOfFamilyTypeInfo, FamilyInfoList);
                        break;
                    default:
                        break;
                }
            }
            else if (SelectedExportAction.Action != ExportAction.None)
            {
                FamilyReviserModeless.MessageBoxShow(LangDictFR.NoChangesFound, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            // Unconditional, so the combo returns to the neutral entry after every pick.
            SelectedExportAction = ExportActions.First();
        }

        [BindableMethod(nameof(OnSearchTextChanged))]
        public void OnSearchTextChanged()
        {
            // Refilters the grid with the new search text; before the list exists only the footer
            // is updated.
            if (FamilyInfoList != null)
            {
                CollectionViewSource.GetDefaultView(FamilyInfoList).Refresh();
            }
            SetStatus();
        }

        #endregion
        #region Ribbon

        /// <summary>
        /// Pops the newest snapshot and shows it without touching the original. With an empty stack
        /// it falls back to the original snapshot as a first update. Example: two edits push two
        /// entries; two Undos restore the state before the first edit, and the second one disables
        /// Undo.
        /// </summary>
        public virtual void Undo()
        {

            if (UndoCache.Count > 0)
            {
                List<FamilyTypeInfo> stackItem = UndoCache.Pop();
                UpdateData(false, stackItem);
            }
            else
            {
                UpdateData(true, OriginalListOfFamilyTypeInfo);
            }

            // Scopes 2 and 3 are reapplied so the rebuilt list gets the view or selection
            // filtering again.
            if (ElementsOption != 1)
            {
                ElementsOptionChanged();
            }

            if (UndoCache.Count == 0) EnableUndo = false;

        }

        public virtual void UpdateModel()
        {
            // Locks the tab and disables Undo until UpdateModelCompleted, which also removes the
            // two callbacks subscribed below.
            IsEnabled = false;
            CanCancel = true;
            EnableUndo = false;

            // The handler receives the working list as mapped by FamilyTypeInfo.MapIndexToType.
            Dictionary<FamilyTypeInfo, FamilyTypeInfo> updatedItems = FamilyTypeInfo.MapIndexToType(FamilyInfoList);
            // Reset here because OnCancel sets it and ModelUpdatingCompleted reads it to decide
            // whether to show the retry message.
            EditEventHandler.Instance.IsCancelled = false;
            EditEventHandler.Instance.ProcessProgressChange += UpdateModelProgressChanged;
            EditEventHandler.Instance.ProcessCompleted += UpdateModelCompleted;
            EditEventHandler.Instance.UpdatedItems = updatedItems;

            // This action queues the request of UpdateModel without blocking the process
            // given that this request requires an active revit doc
            Autodesk.Revit.UI.ExternalEventRequest externalEventRequest = EditEventHandler.ExternalEvent.Raise();
        }

        internal override void OnCancel()
        {
            // Only raises the flag on the shared handler; ModelUpdatingCompleted reads it to skip
            // the retry message.
            EditEventHandler.Instance.IsCancelled = true;
        }

        #endregion
        #region Model updating process


        private void UpdateModelProgressChanged(int cur, UpdateStates status, string itemName)
        {
            // Callbacks are marshalled to the parent window's dispatcher. The second, empty invoke
            // at Background priority returns only after higher-priority work such as rendering has
            // run, so the progress shows while the update continues.
            Parent.Dispatcher.Invoke(() => UpdateProgress(cur, status, itemName));
            Parent.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        private void UpdateModelCompleted(bool cur)
        {
            // Unsubscribes first so a later UpdateModel does not get this run's callbacks twice.
            // It then shows the result on the UI thread, unlocks the tab and reenables Undo.
            EditEventHandler.Instance.ProcessProgressChange -= UpdateModelProgressChanged;
            EditEventHandler.Instance.ProcessCompleted -= UpdateModelCompleted;
            Parent.Dispatcher.Invoke(() => ModelUpdatingCompleted(cur));
            Parent.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            EditEventHandler.Instance.UpdatedItems = null;
            IsEnabled = true;
            CanCancel = false;
            EnableUndo = true;
        }

        /// <summary>
        /// On success, the change markers are reset, the full list is recollected and the updated
        /// working list becomes the new original; undo history is cleared. On failure, the retry
        /// message appears unless the user cancelled. The bar then goes from 100% back to 0%.
        /// </summary>
        private void ModelUpdatingCompleted(bool isUpdateSucceeded)
        {
            ProgressValue = 100;
            ProgressStatus = LangDictFR.Modifying + " 100%";

            if (isUpdateSucceeded)
            {
                // Null makes UpdateData collect the full list from the model again.
                FullListOfFamilyTypeInfo = null;
                foreach (FamilyTypeInfo item in FamilyInfoList)
                {
                    item.FamilyChangeInfo.Reset();
                    item.TypeChangeInfo.Reset();
                }
                UpdateData(true, FamilyInfoList);
                UndoCache.Clear();
                EnableUndo = false;
                FamilyReviserModeless.MessageBoxShow(LangDictFR.ChangesApplied, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (!EditEventHandler.Instance.IsCancelled)
            {
                FamilyReviserModeless.MessageBoxShow(r.TryOneMoreText, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            ProgressValue = 0;
            ProgressStatus = LangDictFR.Modifying + " 0%";
        }

        /// <summary>
        /// Revit refuses these characters in family and type names. With showMessage the user is
        /// told which ones they are.
        /// </summary>
        private bool CheckIfStringContainsForbiddenChar(string text, bool showMessage, object owner)
        {
            const string forbidden = "\\:{}[]|;<>?`~";
            bool found = text != null && text.IndexOfAny(forbidden.ToCharArray()) >= 0;
            if (found && showMessage)
                FamilyReviserModeless.MessageBoxShow(r.ForbiddenCharacters + " " + forbidden, Parent?.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            return found;
        }

        /// <summary>
        /// Clears the cached original data
        /// </summary>
        public void ClearCache()
        {
            // Releases the static original snapshot shared by every instance; UpdateData sets it
            // again on its next first update.
            FamilyTypeInfo.ClearFamilyCache();
            OriginalListOfFamilyTypeInfo = null;
        }

        /// <summary>
        /// Displays the number of modified elements and selected elements in the footer
        /// </summary>
        public void SetStatus()
        {
            // Fills the footer format with two numbers: the changed rows in the whole working
            // list, filtered or not, and the rows in SelectedItems from the last find. Both are 0
            // before data exists. Example: 3 changed rows and a FindAll with 2 matches give the
            // arguments 3 and 2.
            int selectedItemsNumber = 0;
            if (SelectedItems != null)
            {
                selectedItemsNumber = SelectedItems.Count;
            }
            StatusText = string.Format(LangDictFR.EditTabStatusMsg, FamilyInfoList?.Count(_ => _.IsPropertyChanged == true) ?? 0, selectedItemsNumber);
        }
        #endregion
        #endregion
    }
}
