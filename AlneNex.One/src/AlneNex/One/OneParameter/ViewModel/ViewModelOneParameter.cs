/*
 * Backs a window for editing one element parameter across many elements. Building the view loads
 * visible categories and their parameters into a filtered, sorted collection view. Picking a
 * parameter and a search option narrows the list to matching elements. Edits are not made here:
 * each edit command puts a handler into the shared ProgramUpdates event slot and raises the
 * external event, so the model changes later on Revit's side. Searches on family parameters take
 * the same deferred path and return through a completion callback. Property setters are linked, so
 * one change can reset others (search option, replace option, text boxes).
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons;
using AlneNex.One.OneParameter.Core.ExternalEvents;
using AlneNex.One.OneParameter.Collectors;
using AlneNex.One.OneParameter.Enums;
using AlneNex.One.OneParameter.Extensions;
using AlneNex.One.OneParameter.Helpers;
using AlneNex.One.OneParameter.Model;
using AlneNex.One.OneParameter.Stores;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MessageBox = AlneNex.One.Commons.UI.Windows.ShowMessage;

namespace AlneNex.One.OneParameter.ViewModel
{
    public partial class ViewModelOneParameter : ViewModelBase
    {

      private ParameterInformation _currentParameterInformation;
      private List<ParameterInformation> _parameterInformationList;
      private string _searchParameterName;
      /// <summary>
      /// Read only through _isActiveView, which the SelectedMode setter keeps in step with it.
      /// </summary>
      private Mode _selectedMode;

      /// <summary>
      /// Passed to the category collector and parameter store, so it decides whether only
      /// active-view content is gathered.
      /// </summary>
      private bool _isActiveView;
      private bool _isFamilyDoc;

      private bool _toggleOption;
      private string _findTextBox;
      private string _prefixTextBox;
      private string _suffixTextBox;
      private string _replaceTextBox;
      private int _selectedItemCount;
      private string _statusText;


      private Dictionary<string, object> _parameterType;
      private Dictionary<string, object> _selectedParameterType;

      private SearchOption _selectedSearchOption;
      private ReplaceOption _selectedReplaceOption;
      /// <summary>
      /// Remembers the last replace option picked while replacing only the searched part was
      /// allowed, so switching back to Contains can restore it.
      /// </summary>
      private ReplaceOption _earlierSelectedReplaceOption;

      private Dictionary<string, object> _categories;
      private Dictionary<string, object> _selectedCategories;
      private List<ElementVM> _matchingElements;
      private readonly ParameterStore _paramStore;
      private readonly CategoriesCollector _categoriesCollector;

      /// <summary>
      /// Skips the -1 value that ChangeInViewOption stores for the "all categories" entry, so only
      /// real category ids reach the parameter store.
      /// </summary>
      private IEnumerable<long> GetSelectedCatIds =>
#pragma warning disable
         SelectedCategories.Values.Select(s => (long)s).Where(w => w != -1);
#pragma warning restore

      /// <summary>
      /// Null means the parameter list sorts by name only; a value adds OrderIndex as the first
      /// sort key.
      /// </summary>
      private ParameterSource? _sortingParameter;
      private List<ElementVM> _selectedMatchingElements;
      private Document _revitDoc;
      private UIDocument _uIDocument;
      private ProgressModel _progressModel;
      private ICollectionView _collectionView;
      private ICommand _clearNewValuesCmd;
      private ICommand _changeInViewOptionCmd;
      private ICommand _applyChangesCmd;
      private ICommand _replaceParameterCmd;
      private ICommand _addPrefix;
      private ICommand _parameterFind;
      private ICommand _refreshParametersCmd;
      private ICommand _resetCommand;
      private ICommand _showElementsCmd;

      public ViewModelOneParameter(ParameterStore paramStore, CategoriesCollector categoriesCollector)
      {
         // Order matters here: the collector and store must be assigned and the document read
         // before ChangeInViewOption, which uses them to fill Categories and
         // ParameterInformationList.
         Debug.WriteCaller();
         IsFamilyDoc = PluginContext2.IsFamilyDocument;
         _paramStore = paramStore;
         _categoriesCollector = categoriesCollector;
         uIDocument = PluginContext2.CurrentUIDocument;
         RevitDoc = uIDocument.Document;
         ChangeInViewOption();
         GetParameterTypeFilters();
         ProgressBar = new ProgressModel();
         ResetCommand = new CommandBase(ClearParameterCommand);
         ChangeInViewOptionCmd = new CommandBase(ChangeInViewOption);
         RefreshParametersCmd = new CommandBase(RefreshParameters);
         ApplyChangesCmd = new CommandBase(ApplyChangesCommand);
         ParameterFind = new CommandBase(IsSelectedParameterEmpty);
         ReplaceParameterCmd = new CommandBase(ReplaceTextCommand);
         ClearNewValuesCmd = new CommandBase(ClearNewValuesCommand);
         AddPrefix = new CommandBase(PrefixCommand);
         ShowElementsCmd = new CommandBase(ShowElements);
         Debug.WriteCallerEnd();
         // Runs last, after every command exists; ExecuteCommand sets the owner again before each
         // edit.
         ProgressBar.SetWindow(this.FindWindow());
      }

      public bool IsFamilyDoc
      {
         get => _isFamilyDoc;
         set => _isFamilyDoc = value;
      }

      public ParameterSource? IsSortParameter
      {
         get => _sortingParameter;
         set => _sortingParameter = value;
      }
      public List<ParameterInformation> ParameterInformationList
      {
         get => _parameterInformationList;
         set => SetProperty(ref _parameterInformationList, value);
      }
      public ParameterInformation CurrentParameterInformation
      {
         get => _currentParameterInformation;
         set
         {
            // A non-string parameter forces EntireValue, because replacing only the searched part
            // requires IsString; the notifications follow because both properties are computed
            // from this one.
            SetProperty(ref _currentParameterInformation, value);

            if (value is not null && !IsString)
               SelectedReplaceOption = ReplaceOption.EntireValue;

            OnPropertyChanged(nameof(IsString));
            OnPropertyChanged(nameof(IsReplaceOnlySearchedValueEnabled));

         }
      }
      public bool IsString
      {
         get
         {
            if (CurrentParameterInformation is null) return false;
            return CurrentParameterInformation.ParameterDefinition.ValueType == Enums.ValueType.String;
         }
      }

      public string SearchParameterName
      {
         get => _searchParameterName;
         set => SetProperty(ref _searchParameterName, value);
      }
      public Mode SelectedMode
      {
         get => _selectedMode;
         set
         {
            // _isActiveView must change before ChangeInViewOption runs, since that method reads it
            // to rebuild categories and parameters.
            if (SetProperty(ref _selectedMode, value))
            {
               _isActiveView = value == Mode.ActiveView;
               ChangeInViewOption();
            }
         }
      }
      public int SelectedItemCount
      {
         get => _selectedItemCount;
         // The callback keeps StatusText in step, but it runs only when the count actually
         // changes.
         set => SetProperty(ref _selectedItemCount, value, OnElementCounted);

      }
      public string StatusText
      {
         get => _statusText;
         set => SetProperty(ref _statusText, value);
      }
      public bool ToggleOption
      {
         get => _toggleOption;
         set => SetProperty(ref _toggleOption, value);
      }
      public SearchOption SelectedSearchOption
      {
         get => _selectedSearchOption;
         set
         {
            // Trace: a string parameter with Contains and a remembered option X, then a switch to
            // Match, forces EntireValue; X stays stored, because the replace-option setter sees
            // the feature disabled by then, and switching back to Contains restores X.
            if (SetProperty(ref _selectedSearchOption, value))
            {
               // Clears the text boxes only when the new option uses no search text (Empty or
               // NotEmpty).
               ClearFindTextBox();
               OnPropertyChanged(nameof(IsSearchTextEnabled));
               OnPropertyChanged(nameof(IsReplaceOnlySearchedValueEnabled));

               if (value != SearchOption.Contains)
                  SelectedReplaceOption = ReplaceOption.EntireValue;
               else
                  SelectedReplaceOption = IsString
                     ? _earlierSelectedReplaceOption
                     : ReplaceOption.EntireValue;
            }
         }
      }
      public bool IsSearchTextEnabled
      {
         get
         {
            return SelectedSearchOption != SearchOption.Empty &&
                   SelectedSearchOption != SearchOption.NotEmpty;
         }
      }
      public bool IsReplaceOnlySearchedValueEnabled
      {
         get
         {
            return IsString && SelectedSearchOption == SearchOption.Contains;
         }
      }
      public ReplaceOption SelectedReplaceOption
      {
         get => _selectedReplaceOption;
         set
         {
            // The nested if belongs to the SetProperty check, so an option is remembered only when
            // it changed while the feature was enabled.
            if (SetProperty(ref _selectedReplaceOption, value))

               if (IsReplaceOnlySearchedValueEnabled)
                  _earlierSelectedReplaceOption = value;

         }
      }
      public string PrefixTextBox
      {
         get => _prefixTextBox;
         set => SetProperty(ref _prefixTextBox, value);
      }
      public List<ElementVM> MatchingElements
      {
         get => _matchingElements;
         // Assigning a new list updates SelectedItemCount, which in turn updates StatusText.
         set => SetProperty(ref _matchingElements, value, OnElementsCounted);
      }
      public List<ElementVM> SelectedMatchingElements
      {
         get => _selectedMatchingElements;
         set => _selectedMatchingElements = value;
      }
      public string SuffixTextBox
      {
         get => _suffixTextBox;
         set => SetProperty(ref _suffixTextBox, value);
      }
      public string FindTextBox
      {
         get => _findTextBox;
         set => SetProperty(ref _findTextBox, value);
      }
      public string ReplaceTextBox
      {
         get => _replaceTextBox;
         set => SetProperty(ref _replaceTextBox, value);
      }
      public Dictionary<string, object> ParameterType
      {
         get => _parameterType;
         set => SetProperty(ref _parameterType, value);
      }

      public Dictionary<string, object> Categories
      {
         get => _categories;
         set => SetProperty(ref _categories, value);
      }
      public Dictionary<string, object> SelectedCategories
      {
         get => _selectedCategories;
         set => SetProperty(ref _selectedCategories, value);
      }
      public Document RevitDoc
      {
         get => _revitDoc;
         set => _revitDoc = value;
      }

      public Dictionary<string, object> SelectedParameterType
      {
         get => _selectedParameterType;
         set => SetProperty(ref _selectedParameterType, value);
      }
      public UIDocument uIDocument
      {
         get => _uIDocument;
         set => _uIDocument = value;
      }
      public ProgressModel ProgressBar
      {
         get => _progressModel;
         set => _progressModel = value;
      }
      public ICollectionView CollectionView
      {
         get => _collectionView;
         set => _collectionView = value;
      }

      public ICommand ClearNewValuesCmd
      {
         get => _clearNewValuesCmd;
         set => _clearNewValuesCmd = value;
      }
      public ICommand ChangeInViewOptionCmd
      {
         get => _changeInViewOptionCmd;
         set => _changeInViewOptionCmd = value;
      }
      public ICommand ApplyChangesCmd
      {
         get => _applyChangesCmd;
         set => _applyChangesCmd = value;
      }
      public ICommand ReplaceParameterCmd
      {
         get => _replaceParameterCmd;
         set => _replaceParameterCmd = value;
      }
      public ICommand AddPrefix
      {
         get => _addPrefix;
         set => _addPrefix = value;
      }
      public ICommand ParameterFind
      {
         get => _parameterFind;
         set => _parameterFind = value;
      }
      public ICommand RefreshParametersCmd
      {
         get => _refreshParametersCmd;
         set => _refreshParametersCmd = value;
      }
      public ICommand ResetCommand
      {
         get => _resetCommand;
         set => _resetCommand = value;
      }
      public ICommand ShowElementsCmd
      {
         get => _showElementsCmd;
         set => _showElementsCmd = value;
      }
      /// <summary>
      /// A new CommandBase is made on every get; the same holds for the two properties below.
      /// </summary>
      public CommandBase InstanceParameterSorting =>
         new(() => ParameterSorting(ParameterSource.Instance));

      public CommandBase TypeParameterSorting =>
         new(() => ParameterSorting(ParameterSource.Type));

      public CommandBase AddSuffix =>
         new(SuffixCommand);
      private void ShowElements()
      {
         // Nothing to show before a search or clear has filled MatchingElements, which starts as null.
         if (MatchingElements is null) return;
         var elementIds = MatchingElements.Select(s => new ElementId(s.Id)).ToList();
         uIDocument.ShowElements(elementIds);
         uIDocument.Selection.SetElementIds(elementIds);
      }
      private void ParameterSorting(ParameterSource source)
      {
         // Pressing the same source twice turns ordering off: Instance, then Instance again,
         // leaves IsSortParameter null and the list sorted by name only.
         if (IsSortParameter.HasValue && IsSortParameter.Value == source)
            IsSortParameter = null;
         else
            IsSortParameter = source;

         // SortOrder is always called with the pressed source, even when the toggle has just
         // cleared sorting.
         ParameterInformationList.ForEach(p => p.SortOrder(source));
         SortingCollection();
      }
      public void SortingCollection()
      {
         // With a source set, OrderIndex is the primary key and ParameterName breaks ties;
         // otherwise only the name sort is added back.
         CollectionView.SortDescriptions.Clear();
         if (IsSortParameter.HasValue) CollectionView.SortDescriptions.Add
               (new SortDescription("OrderIndex", ListSortDirection.Ascending));

         CollectionView.SortDescriptions.Add
         (new SortDescription("ParameterName", ListSortDirection.Ascending));
      }
      public Dictionary<string, object> GetParameterTypeFilters()
      {
         ParameterType = new Dictionary<string, object>();

         // The values 1 and 2 are boxed ints, which Filter casts back with (int).
         ParameterType.Add(GetDisplayName(ParameterSource.Instance), 1);
         ParameterType.Add(GetDisplayName(ParameterSource.Type), 2);

         // Copies the entries, so both parameter sources start out selected while ParameterType
         // keeps its own dictionary.
         SelectedParameterType = ParameterType.ToDictionary(s => s.Key, s => s.Value);

         return ParameterType;
      }

      /// <summary>
      /// Every source other than Type and All falls to the instance label, and Filter compares
      /// parameters through these labels.
      /// </summary>
      public string GetDisplayName(ParameterSource enumValue) =>
         enumValue switch
         {
            ParameterSource.Type => Strings.Type_Parameters,
            ParameterSource.All => Strings.All_Parameters,
            _ => Strings.Instance_Parameters
         };

      public void ClearFindTextBox()
      {
         // Leaves the boxes alone while the search option still uses text; they are cleared only
         // for Empty and NotEmpty.
         if (IsSearchTextEnabled) return;
         FindTextBox = string.Empty;
         ReplaceTextBox = string.Empty;
         PrefixTextBox = string.Empty;
      }

      private void IsSelectedParameterEmpty()
      {

         // Checks run in this order: search text, then a chosen parameter, then a numeric search
         // value for non-string parameters.
         if (string.IsNullOrWhiteSpace(FindTextBox) && IsSearchTextEnabled)
         {
            MessageBox.Show(Strings.ReplaceParameterCmdNoSearchParameter,
                       this.FindWindow(), MessageBoxButtons.OK);
            return;
         }

         if (CurrentParameterInformation is null)
         {
            MessageBox.Show(Strings.ReplaceParameterCmdSelectParameter,
                       this.FindWindow(), 350, MessageBoxButtons.OK);
            return;
         }

         if (!IsString)
         {
            // A non-number such as "abc" is rejected only when the option uses search text; with
            // Empty or NotEmpty the text is ignored.
            if (!double.TryParse(FindTextBox, out _))
            {
               if (IsSearchTextEnabled)
               {
                  MessageBox.Show(Strings.ReplaceParameterCmdSearchOrValue,
                            this.FindWindow(), MessageBoxButtons.OK);

                  return;
               }
            }
         }

         // ToggleOption on gives a case-sensitive match; off treats "Wall" and "WALL" as equal.
         var value = ToggleOption ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

         // Family parameters are searched through an external event, and the result comes back
         // later through a callback instead of MatchingElements being set here.
         if (CurrentParameterInformation.ParameterDefinition.IsFamilyParameter)
         {
            SearchingAndProcessingTypeInformationElements(FindTextBox, value);
            return;
         }

         // Elements are gathered for the selected categories and the view mode, kept when their
         // value passes the search, and reduced to display rows.
         MatchingElements =
            _paramStore.GetParameterCategoryElements(CurrentParameterInformation.ParameterDefinition,
                                                GetSelectedCatIds, _isActiveView)
               .Where(s => ApplyParameterValue(FindTextBox, value, s, SelectedSearchOption))
               .Select(s => new ElementVM(s, CurrentParameterInformation.ParameterDefinition)).ToList();
      }

      private void SearchingAndProcessingTypeInformationElements(string parameterValue, StringComparison stringComparison)
      {
         ParameterDefinition parameterDefinition = CurrentParameterInformation.ParameterDefinition;
         FamilyManager familyManager = PluginContext2.ActiveDocument.FamilyManager;
         var processor =
          new FamilyParameterExternalEvent(familyManager, parameterDefinition,
                                           parameterValue, stringComparison,
                                           SelectedSearchOption);

         // The shared handler slot is replaced, so whichever handler was assigned last is the one
         // the event runs.
         ProgramUpdates.EventHandler.Handler = processor;
         // Raise only queues the request; Revit runs the handler later, and its completion goes to
         // OnFamilyParametersProcessed with this processor.
         var externalEventRequest = ProgramUpdates.ExternalEvent.Raise();
         processor.OnFinsh = () => OnFamilyParametersProcessed(processor);

      }

      private bool ApplyParameterValue(string parameterValue, StringComparison stringComparison, Element element, Enums.SearchOption searchOption)
      {
         ParameterDefinition parameterDefinition = CurrentParameterInformation.ParameterDefinition;

         var selectedParameter = ParameterHelper.FindParameter(element, parameterDefinition);
         // Elements without the parameter never match, not even under Empty.
         if (selectedParameter is not null)
         {
            string elementValue = selectedParameter.GetStringValue(parameterDefinition);
            return ValidateValue(parameterValue, stringComparison, searchOption, elementValue);
         }
         return false;
      }

      private bool ValidateValue(string parameterValue, StringComparison stringComparison,
         Enums.SearchOption searchOption, string elementValue)
      {
         switch (searchOption)
         {
            case Enums.SearchOption.Contains:
               // Contains and Match both reject blank values first. Example: "A-10" contains "10"
               // and matches; with case ignored, "abc" matches "ABC", and with Ordinal it does
               // not.
               return !string.IsNullOrWhiteSpace(elementValue) &&
                      elementValue.IndexOf(parameterValue, stringComparison) >= 0;
            case Enums.SearchOption.Match:
               return !string.IsNullOrWhiteSpace(elementValue) &&
                      string.Equals(elementValue, parameterValue, stringComparison);
            case Enums.SearchOption.Empty:
               // Whitespace-only values such as "  " count as empty.
               return string.IsNullOrWhiteSpace(elementValue);
            case Enums.SearchOption.NotEmpty:
               return !string.IsNullOrWhiteSpace(elementValue);
            default:
               return false;
         }
      }
      private void PrefixCommand()
      {
         // A whitespace-only prefix counts as empty and shows the message instead of running the
         // edit.
         if (!string.IsNullOrWhiteSpace(PrefixTextBox))
         {
            ExecuteCommand(CommandName.AddPrefix);
            return;
         }

         MessageBox.Show(Strings.PrefixSuffixAreEmpty,
                  this.FindWindow(), MessageBoxButtons.OK);
      }
      private void SuffixCommand()
      {
         if (!string.IsNullOrWhiteSpace(SuffixTextBox))
         {
            ExecuteCommand(CommandName.AddSuffix);
            return;
         }

         MessageBox.Show(Strings.PrefixSuffixAreEmpty,
                  this.FindWindow(), MessageBoxButtons.OK);
      }

      private void ReplaceTextCommand()
      {
         // Checks the replacement text; for non-string parameters it must parse as a double in the
         // current culture, so "12.5" passes and "12a" is rejected.
         if (string.IsNullOrWhiteSpace(ReplaceTextBox))
         {
            MessageBox.Show(Strings.FindBoxIsEmpty,
                     this.FindWindow(), MessageBoxButtons.OK);
            return;
         }

         if (!IsString)
         {
            if (!double.TryParse(ReplaceTextBox, out _))
            {
               MessageBox.Show(Strings.ReplaceParameterCmdSearchOrValue,
                     this.FindWindow(), MessageBoxButtons.OK);
               return;
            }
         }

         ExecuteCommand(CommandName.ReplaceParameter);

      }
      private void ApplyChangesCommand()
      {
         ExecuteCommand(CommandName.ApplyParameterChanges);
      }
      private void ClearParameterCommand()
      {
         // The clear runs only when the user confirms with OK.
         if (MessageBox.Show(ClearValueText(Strings.ClearParameterValue), this.FindWindow(),
             350, MessageBoxButtons.OKCancel))

            ExecuteCommand(CommandName.ClearParameter);
      }
      private void ExecuteCommand(CommandName commandName)
      {
         // The CommandEvent receives this view model, so the deferred handler reads the current
         // parameter, text boxes and options at the time it runs.
         if (CurrentParameterInformation is not null)
         {
            ProgressBar.SetWindow(this.FindWindow());

            var updateValueEventHandler = new CommandEvent(this, commandName);
            ProgramUpdates.EventHandler.Handler = updateValueEventHandler;
            var externalEventRequest = ProgramUpdates.ExternalEvent.Raise();

         }
         else
            MessageBox.Show(Strings.ReplaceParameterCmdSelectParameter, this.FindWindow(), 350, MessageBoxButtons.OK);
      }
      private void ClearNewValuesCommand()
      {
         SearchParameterName = string.Empty;
         PrefixTextBox = string.Empty;
         FindTextBox = string.Empty;
         ReplaceTextBox = string.Empty;
         SuffixTextBox = string.Empty;

         // Resetting the parameter also forces the replace option through its setter logic and
         // refreshes the IsString bindings.
         CurrentParameterInformation = null;
         MatchingElements = new List<ElementVM>();
         // Called directly because the SelectedItemCount setter skips OnElementCounted when the
         // count is unchanged, for example when it was already 0.
         OnElementCounted();

         ProgressBar.Reset();
      }

      private void OnElementCounted() => StatusText = string.Format(Strings.SearchMatchingMsg, SelectedItemCount);

      private string ClearValueText(string message) =>
         string.Format("{0}\n{1}", message, Strings.DoYouWantToContinue);

      private bool Filter(object obj)
      {
         // A parameter stays visible only if it passes all three tests in turn: at least one
         // selected category, an allowed source, and the name search.
         if (obj is not ParameterInformation parameterInformation) return false;

         bool isVisible = false;
         if (!SelectedCategories.Any(kvp => parameterInformation.CategoryExist((long)kvp.Value)))
            return false;

         // A null selection, or any entry with value 3, lets every source through.
         if (SelectedParameterType is null || SelectedParameterType.Any(kvp => (int)kvp.Value == 3))
            isVisible = true;
         else
         {
            foreach (var parameterTypeName in SelectedParameterType.Select(kvp => kvp.Key))
            {
               // Sources are matched through their display labels, so these keys must be the
               // strings produced by GetDisplayName.
               isVisible = GetDisplayName(parameterInformation.Type) == parameterTypeName;
               if (isVisible) break;
            }
         }

         // The name search ignores case: "mark" finds "Mark" and "Type Mark".
         if (isVisible && !string.IsNullOrEmpty(SearchParameterName))
            isVisible = parameterInformation.ParameterName.Contains(SearchParameterName, StringComparison.OrdinalIgnoreCase);

         return isVisible;
      }

      public void RefreshParameters()
      {
         // GetDefaultView returns the same view for the same list, so this runs Filter again on
         // CollectionView after the category, type or name choices change.
         CollectionViewSource.GetDefaultView(ParameterInformationList).Refresh();
      }

      public void ChangeInViewOption()
      {
         Debug.WriteCaller();
         var categories = _categoriesCollector.GetCategoryDefinitions(_isActiveView);
         if (categories.Any())
         {
            var allCategories = new Dictionary<string, object>();
            // Stored as -1L so that the (long) unboxing in GetSelectedCatIds works on it as it
            // does on real ids.
            allCategories.Add(Strings.All_Categories, -1L);
            allCategories.AddKvpRange(categories.OrderBy(o => o.Name)
                                                .ToDictionary(c => c.Name, c => (object)c.Id));
            Categories = allCategories;

            // Starts with everything selected, the "all categories" entry included, as a separate
            // dictionary.
            SelectedCategories = Categories.ToDictionary(s => s.Key, s => s.Value);
         }
         else
         {
            SelectedCategories = new Dictionary<string, object>();
            Categories = new Dictionary<string, object>();
         }


         // Reads from categories and not SelectedCategories, so the list covers every visible
         // category and Filter narrows it.
         ParameterInformationList = _paramStore.GetParameters(categories.Select(s => (long)s.Id), _isActiveView)
                                       .Select(s => new ParameterInformation(s))
                                       .ToList();

         // Cleared because the previous selection belonged to the list that was just replaced.
         CurrentParameterInformation = null;

         // A new list gets a new view, so the filter and name sort are attached again, and any
         // IsSortParameter ordering is not.
         CollectionView = CollectionViewSource.GetDefaultView(ParameterInformationList);
         CollectionView.Filter = Filter;
         CollectionView.SortDescriptions.Add
         (new SortDescription("ParameterName", ListSortDirection.Ascending));
         Debug.WriteCallerEnd();
      }

      [BindableMethod("OnSelectedElementsChanges")]
      public void OnSelectedElementsChanges(object sender)
      {
         // The sender must be a DataGrid; rows that are not ElementVM items are dropped by OfType.
         var selectedItems = (IList)((DataGrid)sender).SelectedItems;
         SelectedMatchingElements = selectedItems.OfType<ElementVM>().ToList();

      }

      public bool SetProperty<T>(ref T field, T newValue, Action action = null,
                              [CallerMemberName] string propertyName = null)
      {
         // Returns false without notifying when the value is equal, so callers use the result to
         // skip their follow-up work.
         if (EqualityComparer<T>.Default.Equals(field, newValue))
            return false;
         field = newValue;
         // The callback runs before PropertyChanged, so dependent values such as StatusText are
         // already updated when bindings react.
         action?.Invoke();
         OnPropertyChanged(propertyName);
         return true;
      }
      private void OnElementsCounted()
      {
         SelectedItemCount = _matchingElements.Count;
      }
   }
}
