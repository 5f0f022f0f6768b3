/*
 * View model of the workset tab. On construction it reads the document's worksets and family types
 * through a wait dialog, then builds the category combo, the filtered workset list, the parameter
 * lists and the saved rules, in that order. The default view of WorkSetList uses
 * WorksetsTextFilter, which combines checked categories, element scope, checked rules and search
 * text, and writes each type's IsVisible, which SetStatus counts. Workset edits are pushed onto
 * UndoCache. UpdateModel hands the changed types to ProgressNotifier2 and raises an external
 * event, and the progress and completion callbacks are marshalled to the parent window's
 * dispatcher until OnCompleted unsubscribes them.
 */
using Support;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.ComboBoxControl;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit.Comparers;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.UI.UserControls;
using AlneNex.One.UIBehaviours.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace AlneNex.One.FamilyReviser.ViewModels
{
    public partial class WorkSetViewModel : ProgressModel
    {
        #region Properties
        /// <summary>
        /// These are the rules that DuplicateRule and DeleteRule act on.
        /// </summary>
        public IList<Rule> SelectedRules
        {
            get { return _SelectedRules; }
            set
            {
                _SelectedRules = value;
                OnPropertyChanged(nameof(SelectedRules));
            }
        }
        readonly Document _document;
        readonly WorksetWindow _userControl;
        /// <summary>
        /// Supplies family types, collects types by active view or selection, and caches the
        /// selected element ids that RefreshTab compares.
        /// </summary>
        readonly FamilyTypeManager _doc;
        /// <summary>
        /// Reads worksets, common parameters and parameter values, and is passed to
        /// Rule.EvaluateRule.
        /// </summary>
        readonly RevitDataReader _documentInfoViewModel;
        readonly CategoryInfo CategoryInfo;



        #region Globals
        /// <summary>
        /// Id of the active view when the types were last loaded; RefreshTab compares it to decide
        /// whether to reload. It stays -1 until the constructor sets it.
        /// </summary>
        long _activeViewId = -1;
        IList<Rule> _SelectedRules;
        ObservableCollection<FamilyTypeInfo> _WorkSetList;
        ObservableCollection<CommonParameter> _rulesCommonParam;
        ObservableCollection<string> _rulesContains;
        Rule _SelectedRule;
        bool _isMachine;
        int _Element1RLTOption;
        int _SelectedIndex1;
        bool _EnableGrid;
        string _TextSearchWS;
        string _TextSearchRules;
        bool _HideUncheckedCatsChecked;
        IList<FamilyTypeInfo> _SelectedItems;
        CommonParameter _SelectedParam;
        List<FamilyTypeInfo> _WorksetListOfFamilyTypeInfo;
        List<CategoryInfo> _WorksetListOfCategoryInfo;
        Rule _CurrentRule;
        List<CommonParameter> _CommonParameters;
        ComboBoxViewModel CmbCategory;
        ComboBoxViewModel rlCmbCategory;
        bool _EnableUpdate = true;
        ObservableCollection<Rule> _RuleItemsSource = new ObservableCollection<Rule>();
        List<CommonParameter> _commonParametersForRules = new List<CommonParameter>();
        /// <summary>
        /// Family types pushed in edit order. Undo pops the most recent one first.
        /// </summary>
        Stack<FamilyTypeInfo> _UndoCache = new Stack<FamilyTypeInfo>();
        #endregion

        ///// ------------------------------------------------------------
        ///// <summary>Initializes a new instance of the view model class. </summary>
        ///// <param name="uidoc">The UIDocument</param>
        ///// <param name="parent">The parent window</param>
        ///// <param name="userControl">The user control</param>
        ///// ------------------------------------------------------------
        public WorkSetViewModel(UIDocument uidoc, Window parent, WorksetWindow userControl)
        {
            LogHelper.Logger.Enter();
            _document = uidoc.Document;
            _userControl = userControl;
            Parent = parent;
            _doc = new FamilyTypeManager(uidoc, true);
            _documentInfoViewModel = new RevitDataReader(_document);
            CategoryInfo = new CategoryInfo();

            IsWorksetsInitialized = false;

            TabViewIndex = 1;
            Init();
            _activeViewId = uidoc.ActiveView.Id.Value; //Saving the activ view in the workset window
            LogHelper.Logger.Exit();
        }

        /// <summary>
        /// The rule being edited, set by RuleSelectionChanged and cleared by OpenRules. It raises
        /// no change notification.
        /// </summary>
        public Rule CurrentRule { get => _CurrentRule; set => _CurrentRule = value; }

        /// <summary>
        /// Family type for undo
        /// </summary>
        public List<FamilyTypeInfo> WorksetListOfFamilyTypeInfo
        {
            // The master list of family types. WorkSetList is a new ObservableCollection over the
            // same FamilyTypeInfo objects, so edits to one show in the other.
            get => _WorksetListOfFamilyTypeInfo;
            set => _WorksetListOfFamilyTypeInfo = value;
        }
        /// <summary>
        /// Categories Type for undo
        /// </summary>
        public List<CategoryInfo> Categories
        {
            get => _WorksetListOfCategoryInfo;
            set => _WorksetListOfCategoryInfo = value;
        }
        public ComboBoxViewModel ComboBoxModelCategory
        {
            get => CmbCategory;
            set
            {
                CmbCategory = value;
                OnPropertyChanged(nameof(ComboBoxModelCategory));
            }
        }
        public ComboBoxViewModel ComboBoxModelRuleCategory
        {
            get => rlCmbCategory;
            set
            {
                rlCmbCategory = value;
                OnPropertyChanged(nameof(ComboBoxModelRuleCategory));
            }
        }

        /// <summary>
        /// CommonParameters with the custom placeholder added at index 0. It stays empty when the
        /// document has no family types.
        /// </summary>
        public List<CommonParameter> CommonParametersForRules
        {
            get => _commonParametersForRules;
            set => _commonParametersForRules = value;
        }
        public List<CommonParameter> CommonParameters
        {
            get => _CommonParameters;
            set => _CommonParameters = value;
        }

        #endregion

        #region Binding Field
        public ObservableCollection<FamilyTypeInfo> WorkSetList
        {
            get { return _WorkSetList; }
            set
            {
                _WorkSetList = value;
                OnPropertyChanged(nameof(WorkSetList));
            }
        }
        public string TextSearchRules
        {
            get { return _TextSearchRules; }
            set
            {
                _TextSearchRules = value;
                OnPropertyChanged(nameof(TextSearchRules));
            }
        }
        public string TextSearchWS
        {
            get { return _TextSearchWS; }
            set
            {
                _TextSearchWS = value;
                OnPropertyChanged(nameof(TextSearchWS));
            }
        }
        /// <summary>
        /// The setter notifies so the grid rebinds when OpenRules swaps in a new collection.
        /// </summary>
        public ObservableCollection<Rule> RuleItemsSource
        {
            get { return _RuleItemsSource; }
            set
            {
                _RuleItemsSource = value;
                OnPropertyChanged(nameof(RuleItemsSource));
            }
        }
        public ObservableCollection<CommonParameter> RulesCommonParam
        {
            get => _rulesCommonParam;
            set
            {
                _rulesCommonParam = value;
                OnPropertyChanged(nameof(RulesCommonParam));
            }
        }
        public Rule SelectedRule
        {
            get { return _SelectedRule; }
            set
            {
                _SelectedRule = value;
                OnPropertyChanged(nameof(SelectedRule));
            }
        }
        public ObservableCollection<string> RulesContains
        {
            get => _rulesContains;
            set
            {
                _rulesContains = value;
                OnPropertyChanged(nameof(RulesContains));
            }
        }
        /// <summary>
        /// Backed by _isMachine. It is set false in the constructor and true once Init starts
        /// loading.
        /// </summary>
        public bool IsWorksetsInitialized
        {
            get => _isMachine;
            set
            {
                _isMachine = value;
                OnPropertyChanged(nameof(IsWorksetsInitialized));
            }
        }
        /// <summary>
        /// False while UpdateModel runs. OnCompleted sets it back to true.
        /// </summary>
        public bool EnableUpdate
        {
            get => _EnableUpdate;
            set
            {
                _EnableUpdate = value;
                OnPropertyChanged(nameof(EnableUpdate));
            }
        }
        public bool EnableGrid
        {
            get => _EnableGrid;
            set
            {
                _EnableGrid = value;
                OnPropertyChanged(nameof(EnableGrid));
            }
        }
        public int ElementsOption
        {
            get { return _Element1RLTOption; }
            set
            {
                _Element1RLTOption = value;
                OnPropertyChanged(nameof(ElementsOption));
            }
        }
        public int SelectedIndex
        {
            get { return _SelectedIndex1; }
            set
            {
                _SelectedIndex1 = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        public bool HideUncheckedCatsChecked
        {
            get => _HideUncheckedCatsChecked;
            set
            {
                _HideUncheckedCatsChecked = value;
                OnPropertyChanged(() => HideUncheckedCatsChecked);
            }
        }

        public IList<FamilyTypeInfo> SelectedItems
        {
            get { return _SelectedItems; }
            set
            {
                _SelectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }
        public CommonParameter SelectedParam
        {
            get => _SelectedParam;
            set
            {
                _SelectedParam = value;
                OnPropertyChanged(nameof(SelectedParam));
            }
        }
        public Stack<FamilyTypeInfo> UndoCache
        {
            get => _UndoCache;
            set => _UndoCache = value;
        }

        #region Command Binding
        /// <summary>
        /// Each get creates a new CommandBase. Only UndoCommand has a can-execute check, and it is
        /// true only while UndoCache has entries.
        /// </summary>
        public CommandBase AddNewRuleCommand => new CommandBase(new Action(AddNewRule), null);
        public CommandBase OpenNewRuleCommand => new CommandBase(new Action(OpenNewRule), null);
        public CommandBase ApplyNewRuleCommand => new CommandBase(new Action(ApplyNewRule), null);
        public CommandBase UpdateModelCommand => new CommandBase(new Action(UpdateModel), null);

        public CommandBase UndoCommand =>
            new CommandBase(new Action(Undo), new Predicate<object>(CanExecute));

        #endregion

        #endregion

        #region Other Methods

        /// <summary>
        /// Loads only on the first call, when the master list is still null and no update is
        /// running. Otherwise it does nothing.
        /// </summary>
        void Init()
        {
            LogHelper.Logger.Enter();
            if (WorksetListOfFamilyTypeInfo == null)
            {
                if (!IsBusy)
                {
                    IsWorksetsInitialized = true;
                    TabViewIndex = 1;
                    LoadFamilyTypes();
                    InitializeParameters();
                }
            }
            LogHelper.Logger.Exit();
        }

        /// <summary>
        /// Worksets are registered in WorksetStore before the types are read. The types are cloned
        /// with their cache cleared and then processed by the wait dialog, whose result replaces
        /// the list. Closing the dialog unsuccessfully without cancelling still continues with its
        /// FamilyTypes. The manager's cache is updated last, with the final list.
        /// </summary>
        void LoadFamilyTypes()
        {
            WorksetStore.Initialize(_documentInfoViewModel.GetWorksets(false));
            List<FamilyTypeInfo> familyTypes = _doc.GetAllFamilyTypes(false);
            WorksetListOfFamilyTypeInfo = FamilyTypeInfo.CloneAndClearCache(familyTypes);

            WorksetsWait waitWindow = new WorksetsWait(WorksetListOfFamilyTypeInfo);
            Window owner = Parent;
            if (owner != null)
                waitWindow.Owner = owner;

            bool? dialogResult = waitWindow.ShowDialog();
            if (dialogResult == false)
            {
                if (waitWindow.IsCancelled)
                    throw new OperationCanceledException("Process cancelled by user.");
            }

            WorksetListOfFamilyTypeInfo = waitWindow.WorksetListOfFamilyTypeInfo;
            PopulateCategories();
            PopulateWorkSetList();
            _doc.ChangeList(WorksetListOfFamilyTypeInfo);
        }

        /// <summary>
        /// Categories is recalculated from the current types, and a new combo model is created each
        /// time with OnCategoryClick attached.
        /// </summary>
        void PopulateCategories()
        {
            Categories = CategoryInfo.GetCategoryList(WorksetListOfFamilyTypeInfo, true);
            ComboBoxModelCategory = new ComboBoxViewModel();
            ComboBoxModelCategory.CheckboxClicked += new ComboBoxViewModel.CheckboxClickHandler(OnCategoryClick);
            ComboBoxModelCategory.Items = Categories.Cast<IComboxItemModel>().ToList();
        }

        /// <summary>
        /// A new collection needs the filter attached to its own default view, so the filter is set
        /// again after every rebuild.
        /// </summary>
        void PopulateWorkSetList()
        {
            WorkSetList = new ObservableCollection<FamilyTypeInfo>(WorksetListOfFamilyTypeInfo);
            CollectionViewSource.GetDefaultView(WorkSetList).Filter = new Predicate<object>(WorksetsTextFilter);
        }

        /// <summary>
        /// Parameters are set up only when there are family types. Setting ItemsSource to null
        /// first forces worksetSelector to rebind. The custom placeholder, String storage with an
        /// INVALID built-in parameter, is inserted into a copy, so CommonParameters itself never
        /// contains it. Rules are reopened in all cases.
        /// </summary>
        void InitializeParameters()
        {
            if (WorksetListOfFamilyTypeInfo.Count > 0)
            {
                CommonParameters = _documentInfoViewModel.GetCommonParameters();
                _userControl.worksetSelector.ItemsSource = null;
                _userControl.worksetSelector.ItemsSource = CommonParameters;
                SelectedParam = CommonParameters.FirstOrDefault();

                CommonParameter customParameter = new CommonParameter();
                customParameter.Name = "(" + LangDictFR.Custom + ")";
                customParameter.BuiltInParameter = BuiltInParameter.INVALID;
                customParameter.StorageType = StorageType.String;
                List<CommonParameter> parameters = CommonParameters.ToList();
                parameters.Insert(0, customParameter);
                CommonParametersForRules = parameters;
            }
            PopulateRules();
        }

        /// <summary>
        /// The steps apply in order and each needs the previous result to be true: the category
        /// must be checked; ElementsOption 2 requires the type to be in the active view and 3
        /// requires it to be selected, while other values add no limit; all checked rules must
        /// match; the search text must be found in the family name or the type name. The result is
        /// also stored in IsVisible, which SetStatus counts.
        /// </summary>
        public bool WorksetsTextFilter(object o)
        {
            FamilyTypeInfo familyType = o as FamilyTypeInfo;
            if (familyType == null)
                return false;

            bool result = Categories.Where(c => c.IsChecked == true).Select(c => c.Id).ToList().Contains(familyType.Category.Id);
            if (result)
            {
                if (ElementsOption == 2)
                    result = familyType.IsInActiveView;
                else if (ElementsOption == 3)
                    result = familyType.IsSelected;
            }

            List<Rule> checkedRules = new List<Rule>();
            foreach (Rule rule in RuleItemsSource)
            {
                if (rule.IsChecked)
                    checkedRules.Add(rule);
            }

            if (result && checkedRules.Count > 0)
                result = MatchesRules(familyType, checkedRules);

            if (result && !string.IsNullOrEmpty(TextSearchWS))
                result = familyType.FamilyInfo.Name.IndexOf(TextSearchWS, StringComparison.OrdinalIgnoreCase) >= 0 || familyType.TypeName.IndexOf(TextSearchWS, StringComparison.OrdinalIgnoreCase) >= 0;

            familyType.PassedFilter = result;
            return result;
        }

        /// <summary>
        /// All rules must match. For example, with rule A on Walls and rule B on all categories, a
        /// door type fails A's category test, so the result is false and B is never evaluated. A
        /// rule is evaluated only when its category matches. An empty list returns false, but the
        /// caller never passes one.
        /// </summary>
        private bool MatchesRules(FamilyTypeInfo familyType, List<Rule> rules)
        {
            bool result = false;
            foreach (Rule rule in rules)
            {
                bool categoryMatch = false;
                bool ruleMatch = false;
                if (rule.SelectedCategories.Contains(LangDictFR.AllCategories))
                {
                    categoryMatch = true;
                }
                else if (Categories.Where(c => rule.SelectedCategories.Contains(c.Name)).Select(c => c.Id).ToList().Contains(familyType.Category.Id))
                {
                    categoryMatch = true;
                }

                if (categoryMatch)
                    ruleMatch = rule.EvaluateRule(_documentInfoViewModel, familyType.ElementID);

                if (categoryMatch & ruleMatch)
                {
                    result = true;
                }
                else
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Option 1 reloads every type from the manager and re-links each workset by name through
        /// WorksetStore. Options 2 and 3 run the manager's view or selection collectors without
        /// reassigning the master list. Categories and the workset list are then rebuilt. Errors
        /// are logged, and the view is refreshed and the status recomputed in every case.
        /// </summary>
        [BindableMethod("ElementsOptionChanged")]
        public virtual void ElementsOptionChanged()
        {
            if (WorkSetList == null) return;

            try
            {
                if (ElementsOption == 1)
                {
                    WorksetListOfFamilyTypeInfo = _doc.GetAllFamilyTypes(false).ToList();
                    foreach (FamilyTypeInfo familyType in WorksetListOfFamilyTypeInfo)
                        familyType.Workset = WorksetStore.Find(familyType.OriginalWorkset.Name);
                }
                else if (ElementsOption == 2)
                {
                    _doc.GetCategoriesInActiveView(false);
                }
                else if (ElementsOption == 3)
                {
                    _doc.GetSelectedForWorset();
                }
                PopulateCategories();
                PopulateWorkSetList();
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }

            CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
            SetStatus();
        }

        /// <summary>
        /// Reloads only when the scope is active view and the view has changed, or the scope is
        /// selection and the current selection differs from the cached ids as a set, so order is
        /// ignored. A null cache counts as changed. The stored view id is updated on every call.
        /// </summary>
        public void RefreshTab()
        {
            UIDocument uidoc = new UIDocument(_document);
            View activeView = uidoc.ActiveView;
            if (ElementsOption == 2 && activeView.Id.Value != _activeViewId)
            {
                ReinitializeWorksets();
            }
            else if (ElementsOption == 3)
            {
                IList<Element> selectedElements = uidoc.Selection.GetElementIds().Select(_document.GetElement).ToList();
                IList<ElementId> cachedIds = _doc.PrevSelection;
                bool selectionChanged = cachedIds == null
                    || !EnumerableExtensions.SetEquals(cachedIds, selectedElements.Select(e => e.Id), new ElementIdComparer());
                if (selectionChanged)
                    ReinitializeWorksets();
            }
            _activeViewId = activeView.Id.Value;
        }

        [BindableMethod("ElementTextSearchChanged")]
        public void ElementTextSearchChanged()
        {
            if (WorkSetList != null)
            {
                CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
                SetStatus();
            }
        }

        /// <summary>
        /// Toggling a category re-filters the workset list and updates the counts.
        /// </summary>
        private void OnCategoryClick(object sender)
        {
            try
            {
                CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
                SetStatus();
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Rebuilds CurrentRule.SelectedCategories from the combo, with item 0 as the all-categories entry.
        /// For example, with items [All, Doors, Walls] and only Doors checked, the list becomes
        /// ["Doors"]. With All checked, only its name is stored. The workset list is not
        /// re-filtered here.
        /// </summary>
        private void OnRuleCategoryClick(object sender)
        {
            try
            {
                if (sender as IComboxItemModel == null)
                    return;

                if (CurrentRule != null)
                {
                    CurrentRule.SelectedCategories.Clear();
                    bool? allChecked = ComboBoxModelRuleCategory.Items[0].IsChecked;
                    if (allChecked.GetValueOrDefault())
                    {
                        CurrentRule.SelectedCategories.Add(ComboBoxModelRuleCategory.Items[0].Name);
                    }
                    else
                    {
                        foreach (IComboxItemModel item in ComboBoxModelRuleCategory.Items.Skip(1))
                        {
                            if (item.IsChecked == true)
                                CurrentRule.SelectedCategories.Add(item.Name);
                        }
                    }
                }
                CollectionViewSource.GetDefaultView(ComboBoxModelRuleCategory.Items).Refresh();
                SetStatus();
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        [BindableMethod("OnParameterChanged")]
        public void OnParameterChanged()
        {
            try
            {
                // Same value fill as CommonParamComboSelectionChanged, but for SelectedParam, and
                // it reads through RevitContext's active document instead of _document.
                CommonParameter selectedParam = SelectedParam;
                if (selectedParam != null)
                {
                    foreach (FamilyTypeInfo familyType in WorksetListOfFamilyTypeInfo)
                    {
                        ElementId typeId = new ElementId(familyType.ElementID);
                        Parameter parameter = RevitContext.CurrentUiDocument.Document.GetElement(typeId).get_Parameter(selectedParam.BuiltInParameter);
                        if (parameter != null)
                        {
                            ParameterValue value = _documentInfoViewModel.GetRevitParameterValue(RevitContext.CurrentUiDocument.Document, parameter);
                            familyType.CommonParameter = value.Value;
                        }
                        else
                        {
                            familyType.CommonParameter = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
            CollectionViewSource.GetDefaultView(WorkSetList).Refresh();
        }

        [BindableMethod("DatagridSelectionChanged")]
        public void DatagridSelectionChanged(SelectionChangedEventArgs e)
        {
            if (e.Source as DataGrid != null)
                SetStatus();
        }

        /// <summary>
        /// Collects the types whose WorksetId differs from OriginalWorksetId by integer value.
        /// Updating stays disabled and busy until OnCompleted. The cancel flag is reset, then the
        /// handlers are subscribed for this run and the list is handed over before the event is
        /// raised. The write itself runs in UpdateWorksetsHandler when Revit processes the event.
        /// </summary>
        public virtual void UpdateModel()
        {
            EnableUpdate = false;
            IsBusy = true;
            List<FamilyTypeInfo> changedTypes = new List<FamilyTypeInfo>();
            foreach (FamilyTypeInfo familyType in WorksetListOfFamilyTypeInfo)
            {
                if (familyType.Workset != null && familyType.OriginalWorkset.Id != familyType.Workset.Id)
                    changedTypes.Add(familyType);
            }

            WorkSetEventHandler.Instance.IsCancelled = false;
            WorkSetEventHandler.Instance.ProgressChanged += new WorkSetEventHandler.ProgressHandler(OnProgressChanged);
            WorkSetEventHandler.Instance.Completed += new WorkSetEventHandler.CompletedHandler(OnCompleted);
            WorkSetEventHandler.Instance.FamilyTypes = changedTypes;
            ExternalEventRequest request = WorkSetEventHandler.ExternalEvent.Raise();
        }

        /// <summary>
        /// Only sets the shared flag. OnCompleted reads it to choose between success and keeping
        /// the pending changes.
        /// </summary>
        internal override void OnCancel()
        {
            WorkSetEventHandler.Instance.IsCancelled = true;
        }

        /// <summary>
        /// Progress is applied on the window's dispatcher. The empty Invoke at Background priority
        /// afterwards lets pending rendering run, so the progress bar repaints.
        /// </summary>
        private void OnProgressChanged(int percent, string message)
        {
            Parent.Dispatcher.Invoke(new Action(() => UpdateProgress(percent, message)));
            object result = Parent.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        /// <summary>
        /// Completes the progress display with success equal to "not cancelled". The handlers are
        /// removed by building equal delegates, which unsubscribe the ones added in UpdateModel so
        /// a later run does not receive them twice. After a cancel, the undo stack and the update
        /// states are kept.
        /// </summary>
        private void OnCompleted()
        {
            EnableUpdate = true;
            IsBusy = false;
            Parent.Dispatcher.Invoke(new Action(() => ExportComplete("", !WorkSetEventHandler.Instance.IsCancelled)));
            object result = Parent.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            WorkSetEventHandler.Instance.ProgressChanged -= new WorkSetEventHandler.ProgressHandler(OnProgressChanged);
            WorkSetEventHandler.Instance.Completed -= new WorkSetEventHandler.CompletedHandler(OnCompleted);
            if (!WorkSetEventHandler.Instance.IsCancelled)
            {
                UndoCache.Clear();
                WorkSetEventHandler.Instance.FamilyTypes.ForEach(familyType => familyType.UpdateState = UpdateStates.None);
            }
        }

        /// <summary>
        /// Shows the count of visible types, taken from IsVisible as set by the filter, and the
        /// count of selected types. WorkSetList must already exist.
        /// </summary>
        public void SetStatus()
        {
            int selectedCount = 0;
            if (SelectedItems != null)
                selectedCount = SelectedItems.Count;
            StatusText = string.Format(LangDictFR.EditTabStatusMsg, WorkSetList.Count(familyType => familyType.PassedFilter), selectedCount);
        }

        public void AddToCache(FamilyTypeInfo family)
        {
            UndoCache.Push(family);
        }

        /// <summary>
        /// Restores the popped type to its original workset and undoes all of its edits at once.
        /// For example, a type moved from A to B and then to C is pushed twice: the first undo sets
        /// it back to A, and the second also sets A. Pop throws on an empty stack, which CanExecute
        /// prevents for the command.
        /// </summary>
        public virtual void Undo()
        {
            FamilyTypeInfo family = UndoCache.Pop();
            family.Workset = family.OriginalWorkset;
        }

        private bool CanExecute(object parameter)
        {
            return UndoCache.Any();
        }

        /// <summary>
        /// Reloads the types and rebuilds the parameters, which also runs PopulateRules. When a
        /// rules file is stored, any unsaved rule edits are replaced by its contents. The view id
        /// is then recorded again.
        /// </summary>
        internal void ReinitializeWorksets()
        {
            UIDocument uidoc = new UIDocument(_document);
            LoadFamilyTypes();
            InitializeParameters();
            _activeViewId = uidoc.ActiveView.Id.Value;
        }
        #endregion
    }
}
