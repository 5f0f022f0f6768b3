/*
 * Drives the element reordering window by turning checked grid rows into Revit element ids and
 * passing them to singleton helpers that show, select, isolate or write values in the active
 * document. Work that changes the model is never done here directly: isolate and apply build an
 * event object, hand it to ExternalEventManager with SetRequest and then call Raise, so the
 * request must be stored before raising, and the result arrives later through TaskFinished or
 * ApplyFinished. Most bindable setters skip equal values, and several cascade into checkbox
 * handlers, row order flags or counts. ReloadCategories and ResetParameters rebuild categories,
 * navigators and the filtered view, and isLoading keeps the data entry handler quiet while a
 * reload runs.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Revit;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.UI.Windows;
using AlneNex.One.UIBehaviours.Extensions;
using Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace AlneNex.One.ReOrdering.Core.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Acts only on rows that are both in the grid's current selection and checked. The nested
        /// guards return silently when SelectedItems is null, empty or has no checked rows, so
        /// OrderingManager is never called with an empty id list. Cast&lt;Instance&gt; requires
        /// every selected item to be an Instance.
        /// </summary>
        [BindableMethod(nameof(ShowHighlightedElements))]
        public void ShowHighlightedElements()
        {
            if (SelectedItems != null)
            {
                if (SelectedItems.Count > 0)
                {
                    var elementIds = SelectedItems
                       .Cast<Instance>()
                       .Where(x => x.IsSelected == true)
                       .Select(x => x.Element.Id)
                       .ToList();

                    if (elementIds.Count() > 0)
                    {
                        AppState.ActiveUIDocument.ShowElements(elementIds);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same filter as ShowHighlightedElements, but the ids go to ViewHandler and are
        /// selected in the view that FindRevitView returns for the active document.
        /// </summary>
        [BindableMethod(nameof(SelectHighlightedElements))]
        public void SelectHighlightedElements()
        {
            if (SelectedItems != null)
            {
                if (SelectedItems.Count > 0)
                {
                    var elementIds = SelectedItems
                       .Cast<Instance>()
                       .Where(x => x.IsSelected == true)
                       .Select(x => x.Element.Id)
                       .ToList();

                    if (elementIds.Count() > 0)
                    {
                        AppState.ActiveUIDocument.Selection.SetElementIds(elementIds);
                    }
                }
            }
        }

        /// <summary>
        /// The isIsolated flag picks the direction. When it is true and the active view type is not
        /// in AllowLockedView, the checked filtered rows are sent as a locked temporary isolate.
        /// When it is false, or the view type is allowed, control falls through to an unlock
        /// request. Both events flip the flag through ToggleIsolate only once Revit has run them,
        /// so the next click takes the other branch.
        /// </summary>
        [BindableMethod(nameof(IsolateCommand))]
        public void IsolateCommand()
        {
            if (isIsolated)
            {
                if (AppState.ActiveUIDocument.ActiveView.CanUseTemporaryVisibilityModes())
                {
                    // With no filtered rows the method returns before any event is queued, so
                    // isIsolated keeps its value.
                    if (FilteredInstances == null || FilteredInstances.Count() < 1)
                    {
                        return;
                    }

                    var instances = FilteredInstances
                        .Where(x => x.IsSelected == true);

                    // No checked rows shows the isolate warning and returns, so the view is
                    // neither locked nor reset.
                    if (instances == null || !instances.Any())
                    {
                        var showResult = ShowMessage.Show(LangDictRO.PleaseSelectOneOrMoreElementsToIsolate, Window);
                        return;
                    }

                    var elementsIds = instances.Select(x => x.Element.Id).ToList();

                    // The request is stored before Raise so the external event handler picks up
                    // this event when Revit calls it. ToggleIsolate is attached before raising so
                    // it cannot miss completion.
                    TempIsolateEvent isolateEvent = new TempIsolateEvent();

                    isolateEvent.lstEles = elementsIds.ToList();
                    isolateEvent.isIsolate = true;
                    isolateEvent.TaskFinished += ToggleIsolate;
                    RevitController.Instance.ExternalEventManager.AddRequest(isolateEvent);
                    ExternalEventRequest request = RevitController.Instance.ExternalEvent.Raise();

                    return;
                }
            }

            // Reset path: isIsolate false with no ids releases the temporary isolation, and
            // the flag is toggled back when the event finishes.
            var resetView = new TempIsolateEvent();
            resetView.isIsolate = false;

            resetView.TaskFinished += ToggleIsolate;
            RevitController.Instance.ExternalEventManager.AddRequest(resetView);
            ExternalEventRequest resetRequest = RevitController.Instance.ExternalEvent.Raise();
        }

        /// <summary>
        /// selectedItems is the grid's selection passed as the command parameter and must be an
        /// IList. Every item is added to the list sent to the dialog, and an empty selection
        /// returns before any window opens.
        /// </summary>
        [BindableMethod(nameof(ColorizeHighlightedItems))]
        public void ColorizeHighlightedItems(object selectedItems)
        {
            List<Instance> instances = new List<Instance>();
            foreach (var selectedItem in selectedItems as IList)
            {
                var instance = (selectedItem as Instance)!;
                instances.Add(instance);
            }

            if (!instances.Any())
            {
                return;
            }
            // ShowDialog blocks until the colour window closes. The dialog result is not checked,
            // and colorHandler then repaints every filtered row, not just the edited ones, so
            // colours of rows outside the selection are reapplied too.
            ColorizeRowWindow colorWindow = new ColorizeRowWindow(instances);
            colorWindow.Owner = Window;
            var result = colorWindow.ShowDialog();
            colorHandler.UpdateAppliedColorSet(FilteredInstances);
        }

        /// <summary>
        /// Runs as the TaskFinished handler of both the lock and the unlock events, so the flag
        /// changes only after Revit has processed the request.
        /// </summary>
        private void ToggleIsolate()
        {
            isIsolated = !isIsolated;
        }

        /// <summary>
        /// Shows Batch Buttons
        /// </summary>
        public bool EnableBatchButtons
        {
            get => batchEnabled;
            set
            {
                if (batchEnabled == value)
                {
                    return;
                }
                batchEnabled = value;
                OnPropertyChanged(() => EnableBatchButtons);
            }
        }
        public bool EnableOrderButton
        {
            get => isExpanded;
            set
            {
                if (isExpanded == value)
                {
                    return;
                }
                isExpanded = value;
                OnPropertyChanged(() => EnableOrderButton);
            }
        }
        public bool EnableLineOrderButton
        {
            get => isSortAscending;
            set
            {
                if (isSortAscending == value)
                {
                    return;
                }
                isSortAscending = value;
                OnPropertyChanged(() => EnableLineOrderButton);
            }
        }
        /// <summary>
        /// A real change notifies and then calls OnFamiliesCheckBoxChanged(false) whichever way the
        /// checkbox moved, so family handling reruns on both check and uncheck.
        /// </summary>
        public bool IsFamiliesEnabled
        {
            get => familiesEnabled;
            set
            {
                if (familiesEnabled == value)
                {
                    return;
                }
                familiesEnabled = value;
                OnPropertyChanged(() => IsFamiliesEnabled);
                OnFamiliesCheckBoxChanged(false);
            }
        }

        /// <summary>
        /// Works like IsFamiliesEnabled, but calls OnTypesCheckBoxChanged(false) after notifying.
        /// </summary>
        public bool IsTypesEnabled
        {
            get => isSearchEnabled;
            set
            {
                if (isSearchEnabled == value)
                {
                    return;
                }
                isSearchEnabled = value;
                OnPropertyChanged(() => IsTypesEnabled);
                OnTypesCheckBoxChanged(false);
            }
        }

        /// <summary>
        /// With no equality guard, every assignment raises a change notification, even for the same
        /// value.
        /// </summary>
        public bool IsTypesSelectionEnabled
        {
            get => isInstanceListVisible;
            set
            {
                isInstanceListVisible = value;
                OnPropertyChanged(() => IsTypesSelectionEnabled);
            }
        }

        /// <summary>
        /// Turning data entry off calls OnDataEntryCheckBoxChanged(false) only outside a reload,
        /// which ReloadCategories marks with isLoading. UpdateSelectionState runs on every real
        /// change in either direction.
        /// </summary>
        public bool IsDataEntryEnabled
        {
            get => dataEntryEnabled;
            set
            {
                if (dataEntryEnabled == value)
                {
                    return;
                }
                dataEntryEnabled = value;
                OnPropertyChanged(() => IsDataEntryEnabled);
                if (dataEntryEnabled == false && !isLoading)
                {
                    OnDataEntryCheckBoxChanged(false);
                }
                UpdateSelectedStatus();
            }
        }

        public bool IsFamilyExpanded
        {
            get => familyExpanded;
            set
            {
                if (familyExpanded == value)
                {
                    return;
                }
                familyExpanded = value;
                OnPropertyChanged(() => IsFamilyExpanded);
            }
        }

        public bool IsTypeExpanded
        {
            get => isGroupedByCategory;
            set
            {
                if (isGroupedByCategory == value)
                {
                    return;
                }
                isGroupedByCategory = value;
                OnPropertyChanged(() => IsTypeExpanded);
            }
        }

        /// <summary>
        /// Each read of the property builds a new CommandBase gated by CanCommandExecute. The same
        /// applies to the save, reset, apply and clear commands below.
        /// </summary>
        public CommandBase ExpandCommand => new CommandBase(ToggleExpand, CanCommandExecute);

        public bool DataGridVisibility
        {
            get => dataGridVisible;
            set
            {
                if (dataGridVisible == value)
                {
                    return;
                }
                dataGridVisible = value;
                OnPropertyChanged(() => DataGridVisibility);
            }
        }

        public string ExpanderLabel
        {
            get => expanderText;
            set
            {
                if (expanderText == value)
                {
                    return;
                }
                expanderText = value;
                OnPropertyChanged(() => ExpanderLabel);
            }
        }

        /// <summary>
        /// Only the label changes: a visible grid gives "&lt;" and a hidden one gives "&gt;".
        /// DataGridVisibility itself is left as it is.
        /// </summary>
        private void ToggleExpand()
        {
            ExpanderLabel = DataGridVisibility ? "<" : ">";
        }

        public CommandBase SaveSelectionCommand => new CommandBase(SaveSelection, CanCommandExecute);

        public CommandBase ResetCommand => new CommandBase(ResetParameters, CanCommandExecute);

        public CommandBase ApplyCommand => new CommandBase(ApplyModifications, CanCommandExecute);

        public CommandBase ClearParmaetersCommand => new CommandBase(ClearParameters, CanCommandExecute);

        public int NoOfElements { get => elementCount; set { if (elementCount == value) return; elementCount = value; OnPropertyChanged(() => NoOfElements); } }
        public int NoOfSelectedElements
        {
            get => selectedElementCount; set
            {
                if (selectedElementCount == value) return;
                selectedElementCount = value;
                OnPropertyChanged(() => NoOfSelectedElements);
            }
        }

        public string NumberingHeaderName
        {
            get => defaultViewName; set
            {
                if (defaultViewName == value)
                {
                    return;
                }

                defaultViewName = value;
                OnPropertyChanged(() => NumberingHeaderName);
            }
        }
        /// <summary>
        /// AllowActiveView is recomputed before the option change is announced. It is true only
        /// when IsDataGridVisible is true and the new option is CurrentState.ActiveView.
        /// </summary>
        public CurrentState ElementsOption
        {
            get => currentState;
            set
            {
                if (currentState == value)
                {
                    return;
                }
                currentState = value;
                AllowActiveView = DataGridVisibility && currentState == CurrentState.ActiveView;

                OnPropertyChanged(() => ElementsOption);
            }
        }

        public ObservableCollection<ParameterInfo> CommonParameters
        {
            get => commonParametersList; set
            {
                if (commonParametersList == value)
                {
                    return;
                }
                commonParametersList = value;
                OnPropertyChanged(() => CommonParameters);
            }
        }
        /// <summary>
        /// The setter only stores the value, so bindings are not told when the whole list is
        /// replaced.
        /// </summary>
        public ObservableCollection<ParameterInfo> AllCommonParameters { get => allCommonParameters; set => allCommonParameters = value; }

        public ParameterInfo SelectedCommonParameter
        {
            get => selectedCommonParameter; set
            {
                if (selectedCommonParameter == value)
                {
                    return;
                }
                selectedCommonParameter = value;
                OnPropertyChanged(() => SelectedCommonParameter);
            }
        }

        public bool AllowActiveView
        {
            get => allowActiveView; set
            {
                if (allowActiveView == value)
                {
                    return;
                }
                allowActiveView = value;
                OnPropertyChanged(() => AllowActiveView);
            }
        }

        /// <summary>
        /// Tri-state select-all. A null (indeterminate) value is stored and announced only. True or
        /// false is pushed to every filtered row through UpdateOrder and then passed to
        /// OnDataEntryCheckBoxChanged. Nothing is pushed when FilteredInstances is null.
        /// </summary>
        public bool? IsSelectAllChecked
        {
            get => hasPendingChanges;
            set
            {
                if (hasPendingChanges == value)
                {
                    return;
                }
                hasPendingChanges = value;
                OnPropertyChanged(() => IsSelectAllChecked);
                if (FilteredInstances != null && IsSelectAllChecked.HasValue)
                {
                    foreach (Instance instance in FilteredInstances)
                    {
                        instance.UpdateOrder(IsSelectAllChecked.Value);
                    }
                    OnDataEntryCheckBoxChanged(hasPendingChanges.Value);
                }
            }
        }

        /// <summary>
        /// Replacing the list refreshes NumberOfCategories from Instances and NoOfElements from
        /// FilteredInstances, then calls ReorderInstances. Setting the same reference does nothing.
        /// </summary>
        public ObservableCollection<Instance> Instances
        {
            get => filteredInstances;
            set
            {
                if (filteredInstances == value)
                {
                    return;
                }
                filteredInstances = value;
                NumberOfCategories = Instances.Count();
                NoOfElements = FilteredInstances.Count();
                ReorderInstances();
            }
        }
        public ICollectionView InstancesView { get => instancesView; set { instancesView = value; OnPropertyChanged(); } }

        public ObservableCollection<Instance> FilteredInstances
        {
            get => filteredInstancesList;
            set
            {
                if (filteredInstancesList == value)
                {
                    return;
                }
                filteredInstancesList = value;
                OnPropertyChanged(() => FilteredInstances);
            }
        }

        public IList SelectedItems
        {
            get => selectedItems; set
            {
                selectedItems = value;
                OnPropertyChanged(() => SelectedItems);
            }
        }

        /// <summary>
        /// Each read returns a new one-item list that sorts ascending on the path
        /// "SelectedParameter.Value".
        /// </summary>
        public IEnumerable<SortDescription> SortDescriptions
        {
            get
            {
                IEnumerable<SortDescription> sortDescriptions = new List<SortDescription>();
                (sortDescriptions as List<SortDescription>).Add(new SortDescription("SelectedParameter.Value", ListSortDirection.Ascending));
                return sortDescriptions;
            }
        }
        public bool EnableViewOptions { get => canApply; set { canApply = value; OnPropertyChanged(); } }
        public bool IsEnableMainWindow { get => canReset; set { canReset = value; OnPropertyChanged(); } }
        public bool IsolateChecked { get => isDirty; set { isDirty = value; OnPropertyChanged(); } }

        /// <summary>
        /// Acts only on checked rows. If none are checked, the snackbar tells an empty list apart
        /// from a list with no checked rows. Once the user confirms with OK, each checked row is
        /// cleared and ApplyModifications sends the change, which runs ValidateApply again. A
        /// cleared row is sent only if it then reports IsModified.
        /// </summary>
        private void ClearParameters()
        {
            var checkedElements = FilteredInstances.Where(x => x.IsSelected == true);
            if (!checkedElements.Any())
            {
                bool isEmpty = FilteredInstances != null && FilteredInstances.Count == 0;
                var showResult = ShowMessage.Show(isEmpty
                    ? LangDictRO.NoAvailableElementsInCurrentView
                    : LangDictRO.PleaseSelectAtLeastOneElementClearParaVal, Window, 250);
                return;
            }
            // Cancel leaves every row untouched. Only OK in the OKCancel box makes the dialog call
            // return true.
            if (ShowMessage.Show(LangDictRO.SureToRemoveValueParaInModel,
                Window, 300, Commons.Enums.MessageBoxButtons.OKCancel))
            {
                checkedElements.ToList().ForEach(x => x.ClearValue());
                ApplyModifications();
            }
        }

        /// <summary>
        /// Sends only rows that are both checked and modified. ToList fixes the payload when the
        /// event is built, so row edits made after this call are not included. The command id and
        /// task data are attached, and OnApplyFinished is subscribed before Raise so completion is
        /// always seen.
        /// </summary>
        private void ApplyModifications()
        {
            if (!ValidateApply())
            {
                return;
            }
            var selectedElements = FilteredInstances
                .Where(x => x.IsSelected == true && x.IsModified);

            ApplyOrderingValueEvent applyEvent = new ApplyOrderingValueEvent();
            applyEvent.Instances = selectedElements.ToList();
            applyEvent.Window = Window;
            applyEvent.TransactionName = "ReOrdering_ApplyModifcations";
            // No numbering: the pending edits themselves are written.
            applyEvent.Numbering = null;

            applyEvent.ApplyFinished += OnApplyFinished;
            RevitController.Instance.ExternalEventManager.AddRequest(applyEvent);
            ExternalEventRequest request = RevitController.Instance.ExternalEvent.Raise();
        }

        /// <summary>
        /// Makes two checks, each ending in its own snackbar: at least one checked row, then at
        /// least one modified row. The second check looks at all filtered rows, not just the
        /// checked ones. Example: row A is checked but unchanged and row B is changed but
        /// unchecked; both checks pass, yet the filter in ApplyModifications picks neither row.
        /// </summary>
        private bool ValidateApply()
        {
            if (!FilteredInstances.Where(x => x.IsSelected == true).Any())
            {
                bool isEmpty = FilteredInstances != null && FilteredInstances.Count == 0;
                var showResult = ShowMessage.Show(isEmpty
                    ? LangDictRO.NoAvailableElementsInCurrentView
                    : LangDictRO.PleaseSelectAtLeastOneElementApplyOrder, Window, 250);
                return false;
            }
            if (!FilteredInstances.Where(x => x.IsModified).Any())
            {
                var showResult = ShowMessage.Show(LangDictRO.NoChangesFound,
                    Window, 250);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every modified instance returned by FilterInstances(x =&gt; true) is reset first. The
        /// grid is then emptied and rebuilt, the change tracker is cleared, the buttons are
        /// disabled, both counts go to zero, each category's order flag is cleared and the family
        /// navigator is unchecked.
        /// </summary>
        private void ResetParameters()
        {
            FilterInstances(x => true)
                .ToList()
                .Where(x => x.IsModified)
                .ToList()
                .ForEach(x => x.ResetValue());

            FilteredInstances = new ObservableCollection<Instance>();
            // The view wraps a ToList copy of the new empty collection, so items added to
            // FilteredInstances later are not seen until InstancesView is rebuilt. The
            // MatchesSearch filter and InstanceParameterComparer(true) sort are set before the
            // first Refresh.
            ListCollectionView view = new ListCollectionView(FilteredInstances.ToList());
            view.Filter += MatchesSearch;
            view.CustomSort = new InstanceParameterComparer(true);
            view.Refresh();
            InstancesView = view;

            Instances?.ToList().ForEach(x => x.UpdateStates = UpdateStates.Existing);
            EnableBatchButtons = false;
            EnableOrderButton = false;
            NoOfElements = 0;
            NoOfSelectedElements = 0;
            EnableLineOrderButton = false;
            foreach (InstanceCategory category in FilteredInstanceCategories)
            {
                category.UpdateOrder(false);
            }
            FamilyNavigatorViewModel.IsSelectAllChecked = false;
        }

        /// <summary>
        /// Keeps only categories that have at least one instance, and uses an empty set when
        /// InstanceCategories is null. The navigators must be built before their IsSelectAllChecked
        /// flags are set. The three AllItemsChecked tasks are started and not awaited, so isLoading goes back to

        /// false right after they start, and any refresh work that runs later sees it as false.
        /// </summary>
        private void ReloadCategories()
        {
            isLoading = true;
            IEnumerable<InstanceCategory> categories = InstanceCategories == null
                ? Enumerable.Empty<InstanceCategory>()
                : InstanceCategories.Where(x => x.Instances.Any());
            FilteredInstanceCategories = new ObservableCollection<InstanceCategory>(categories);
            BuildNavigators();
            FamilyNavigatorViewModel.IsSelectAllChecked = true;
            _ = FamilyNavigatorViewModel.AllItemsChecked();
            TypeNavigatorViewModel.IsSelectAllChecked = true;
            _ = TypeNavigatorViewModel.AllItemsChecked();
            CategoryNavigatorViewModel.IsSelectAllChecked = true;
            _ = CategoryNavigatorViewModel.AllItemsChecked();

            UpdateExpanderStates();
            isLoading = false;
        }

        /// <summary>
        /// Recounts the checked filtered rows. Only IsSelected equal to true is counted.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateSelectedStatus()
        {
            NoOfSelectedElements = FilteredInstances.Count(x => x.IsSelected == true);
        }
    }
}
