/*
 * Holds the shared state of a two-list parameter picker: an available list and an ordered used
 * list, each shown through a filtered collection view. Commands move the selected items between
 * the lists, return all used items, or reorder the used selection as a block. Subclasses supply
 * the initial lists and the apply step. OnWindowLoaded must run before any other command, because
 * it creates both collections and their views.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AlneNex.One.SheetGen;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Models;

namespace Support
{
    abstract internal class ParametersViewModelBase : ViewModelBase
    {
        #region Fields
        private bool _isProjInfoIncluded;

        private ICollectionView _usedParamsCollectionView;
        private ICollectionView _availableParamsCollectionView;

        /// <summary>
        /// Both collections are null until OnWindowLoaded and are replaced on every load, which
        /// also replaces the views.
        /// </summary>
        protected ObservableCollection<SelectionParameter> AvailableParameters;
        protected ObservableCollection<SelectionParameter> UsedParameters;

        /// <summary>
        /// Set by the view without change notification; commands read them only when they run.
        /// </summary>
        private IList<SelectionParameter> _selectedUsedParams;
        private IList<SelectionParameter> _selectedAvailableParams;


        private readonly ICommand _addToUsedCmd;
        private readonly ICommand _removeFromUsedCmd;

        private readonly ICommand _moveToBeginningCmd;
        private readonly ICommand _moveUpCmd;
        private readonly ICommand _moveDownCmd;
        private readonly ICommand _moveToEndCmd;

        private readonly ICommand _reloadCmd;

        private readonly ICommand _windowLoadedCmd;
        private readonly ICommand _applyChangesCmd;
        #endregion Fields



        public ParametersViewModelBase()
        {
            _addToUsedCmd = new CommandBase(ExecuteAddToUsed, CanExecuteCommon);
            _removeFromUsedCmd = new CommandBase(ExecuteRemoveFromUsed, CanExecuteCommon);

            _moveToBeginningCmd = new CommandBase(ExecuteMoveToBeginning, CanExecuteCommon);
            _moveUpCmd = new CommandBase(ExecuteMoveUp, CanExecuteCommon);
            _moveDownCmd = new CommandBase(ExecuteMoveDown, CanExecuteCommon);
            _moveToEndCmd = new CommandBase(ExecuteMoveToEnd, CanExecuteCommon);

            _reloadCmd = new CommandBase(ExecuteReload, CanExecuteCommon);

            _windowLoadedCmd = new CommandBase(OnWindowLoaded, CanExecuteCommon);
            // Every command except apply shares CanExecuteCommon; apply uses CanApplyChanges,
            // which allows it by default.
            _applyChangesCmd = new CommandBase(ApplyChanges, CanApplyChanges);
        }


        public IList<SelectionParameter> SelectedUsedParams
        {
            get => _selectedUsedParams;
            set => _selectedUsedParams = value;
        }

        public IList<SelectionParameter> SelectedAvailableParams
        {
            get => _selectedAvailableParams;
            set => _selectedAvailableParams = value;
        }

        public bool IncludeProjInfoChecked
        {
            get => _isProjInfoIncluded;
            set
            {
                // Refresh only on a real change, so the filter runs again and project information
                // parameters are shown or hidden.
                if (SetProperty(ref _isProjInfoIncluded, value))
                {
                    AvailableParamsCollectionView.Refresh();
                }
            }
        }

        public ICollectionView UsedParamsCollectionView
        {
            get => _usedParamsCollectionView;
            set => SetProperty(ref _usedParamsCollectionView, value);
        }

        public ICollectionView AvailableParamsCollectionView
        {
            get => _availableParamsCollectionView;
            set => SetProperty(ref _availableParamsCollectionView, value);
        }



        public ICommand AddToUsedCmd => _addToUsedCmd;
        public ICommand RemoveFromUsedCmd => _removeFromUsedCmd;

        public ICommand MoveToBeginningCmd => _moveToBeginningCmd;
        public ICommand MoveUpCmd => _moveUpCmd;
        public ICommand MoveDownCmd => _moveDownCmd;
        public ICommand MoveToEndCmd => _moveToEndCmd;

        public ICommand ReloadCmd => _reloadCmd;

        public ICommand WindowLoadedCmd => _windowLoadedCmd;
        public ICommand ApplyChangesCmd => _applyChangesCmd;





        #region Params methods
        /// <summary>
        /// Returns every used item except dummy and counter items to the available list, then
        /// clears the used list, so dummy and counter items are dropped.
        /// </summary>
        private void ExecuteReload()
        {
            foreach (var p in UsedParameters.Where(NotCounter))
            {
                AvailableParameters.Add(p);
            }

            UsedParameters.Clear();
        }


        private void ExecuteAddToUsed()
        {
            if (SelectedAvailableParams != null)
            {
                AddToUsed(SelectedAvailableParams);
            }
        }

        private void ExecuteRemoveFromUsed()
        {
            if (SelectedUsedParams != null)
            {
                RemoveFromUsed(SelectedUsedParams);
            }
        }

        /// <summary>
        /// Sorting by current index and moving each item to the next slot from the top keeps their
        /// relative order. Example: used A,B,C,D with C and A selected sorts to A,C; A goes to 0, C
        /// to 1, giving A,C,B,D.
        /// </summary>
        private void ExecuteMoveToBeginning()
        {
            if (SelectedUsedParams == null)
            {
                return;
            }

            var sortedParams = SelectedUsedParams
                .OrderBy(x => UsedParameters.IndexOf(x))
                .ToList();

            int j = 0;
            foreach (var param in sortedParams)
            {
                UsedParameters.Move(UsedParameters.IndexOf(param), j++);
            }
        }

        private void ExecuteMoveUp()
        {
            if (SelectedUsedParams == null)
            {
                return;
            }

            // Items are moved top first, so each one rises into the slot its predecessor left.
            // Example: A,B,C with B and C selected gives B,A,C and then B,C,A.
            var sortedParams = SelectedUsedParams
                .OrderBy(x => UsedParameters.IndexOf(x))
                .ToList();

            foreach (var p in sortedParams)
            {
                int i = UsedParameters.IndexOf(p);
                int j = i - 1;

                // When the topmost selected item is already first the loop stops, so none of the
                // selection moves, even items lower down.
                if (j < 0)
                    break;

                UsedParameters.Move(i, j);
            }
        }

        private void ExecuteMoveDown()
        {
            if (SelectedUsedParams == null)
            {
                return;
            }

            // Items are moved bottom first so they do not pass each other; when the lowest
            // selected item is already last, the whole move stops.
            var sortedParams = SelectedUsedParams
                .OrderByDescending(x => UsedParameters.IndexOf(x))
                .ToList();

            foreach (var p in sortedParams)
            {
                int i = UsedParameters.IndexOf(p);
                int j = i + 1;

                if (j >= UsedParameters.Count)
                    break;

                UsedParameters.Move(i, j);
            }
        }

        private void ExecuteMoveToEnd()
        {
            if (SelectedUsedParams == null)
            {
                return;
            }

            // Items are taken from the bottom up and filled backward from the end, keeping their
            // order. Example: A,B,C,D with A and C selected gives A,B,D,C and then B,D,A,C.
            var sortedParams = SelectedUsedParams
                .OrderByDescending(x => UsedParameters.IndexOf(x))
                .ToList();

            int j = UsedParameters.Count - 1;
            foreach (var param in sortedParams)
            {
                UsedParameters.Move(UsedParameters.IndexOf(param), j--);
            }
        }



        /// <summary>
        /// P is copied first so the loop is not affected if P changes along with the collections,
        /// as a selection list can. Dummy and counter items are removed without returning to the
        /// available list.
        /// </summary>
        protected virtual void RemoveFromUsed(IEnumerable<SelectionParameter> P)
        {
            foreach (var p in P.ToList())
            {
                UsedParameters.Remove(p);

                if (!IsDummyOrCounter(p.Type))
                    AvailableParameters.Add(p);
            }
        }

        /// <summary>
        /// Items are appended to the end of the used list; removing an item that is not in the
        /// available list has no effect.
        /// </summary>
        protected virtual void AddToUsed(IEnumerable<SelectionParameter> P)
        {
            foreach (var p in P.ToList())
            {
                UsedParameters.Add(p);
                AvailableParameters.Remove(p);
            }
        }





        #region Populate parameters

        abstract protected IEnumerable<SelectionParameter> LoadUsedParameters();

        abstract protected IEnumerable<SelectionParameter> LoadAvailableParameters();

        #endregion Populate parameters
        #endregion Params methods


        /// <summary>
        /// The available view sorts by Type and then Name, while the used view keeps the list
        /// order, which the move commands change and which gets saved.
        /// </summary>
        protected virtual void OnWindowLoaded()
        {
            UsedParameters = new ObservableCollection<SelectionParameter>(LoadUsedParameters());
            UsedParamsCollectionView = CollectionViewSource.GetDefaultView(UsedParameters);
            UsedParamsCollectionView.Filter = IsSelectableUsed;

            AvailableParameters = new ObservableCollection<SelectionParameter>(LoadAvailableParameters());
            AvailableParamsCollectionView = CollectionViewSource.GetDefaultView(AvailableParameters);
            AvailableParamsCollectionView.Filter = IsSelectableAvailable;

            AvailableParamsCollectionView.SortDescriptions.Add(new SortDescription(nameof(SelectionParameter.Type), ListSortDirection.Ascending));
            AvailableParamsCollectionView.SortDescriptions.Add(new SortDescription(nameof(SelectionParameter.Name), ListSortDirection.Ascending));
        }

        protected virtual void ApplyChanges()
        {

        }

        /// <summary>
        /// The list commands can run once the window has built the lists.
        /// </summary>
        protected virtual bool CanExecuteCommon(object parameter)
        {
            return true;
        }

        protected virtual bool CanApplyChanges(object obj)
        {
            return true;
        }

        /// <summary>
        /// Schedule items are always hidden from the available list; project information items show
        /// only while the include option is checked.
        /// </summary>
        protected bool IsSelectableAvailable(object P)
        {
            var p = P as SelectionParameter;
            if (p == null) return false;

            if (p.Type == SelectionParameterType.Schedule)
                return false;

            return IncludeProjInfoChecked ? true : p.Type != SelectionParameterType.ProjectInformation;
        }

        /// <summary>
        /// Schedule items are hidden from the used list as well, though they stay in the
        /// collection.
        /// </summary>
        protected bool IsSelectableUsed(object P)
        {
            var p = P as SelectionParameter;
            if (p == null) return false;

            return p.Type != SelectionParameterType.Schedule;
        }

        protected bool IsDummyOrCounter(SelectionParameterType P)
        {
            switch (P)
            {
                case SelectionParameterType.DummySeparator:
                case SelectionParameterType.DummyField:
                case SelectionParameterType.Counter:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// True for every type except dummy separator, dummy field and counter.
        /// </summary>
        private bool NotCounter(SelectionParameter P)
        {
            return !IsDummyOrCounter(P.Type);
        }
    }
}
