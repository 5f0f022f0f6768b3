/*
 * Drives the parameter dialog for one sheet kind, chosen by the type argument T, adding a list of
 * schedules to the shared available/used parameter lists. On window load it fills the schedule
 * list and refreshes the set of checked schedule ids. Checking a schedule moves its matching
 * available parameters into the used list. Apply saves the selection through the subclass,
 * refreshes the id set, then publishes a dialog result for the scope.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.ViewModels;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.Commons.Models;

namespace Support
{
    abstract internal class ScopedParametersViewModel<T> : ParametersViewModelBase, IParametersWindowViewModel<T>, IParametersWindowViewModel, ISwapParamsViewModel
        where T : ISheetModel
    {
        /// <summary>
        /// Set on window load from ScheduleForParameters.ProcessResources; null until then.
        /// </summary>
        private IList<ScheduleForParameters> _schedules;
        private ICollectionView _schedulesView;
        private int _selectedScheduleIndex;
        private bool _generateNamesFromSchedulesChecked;
        private bool _generateNamesFromSchedulesEnabled;

        /// <summary>
        /// Ids of the schedules that were checked at the last RefreshSchedulesParameters call;
        /// checking a schedule does not update it.
        /// </summary>
        private HashSet<long> _idsOfSchedulesWithParameters = new HashSet<long>();
        private readonly IPlaceholderSheetSource _dataCollector;
        private readonly ParametersScope _scope;
        private readonly ICommand _scheduleCheckedCmd;

        protected abstract void SaveSelection();

        public IList<ScheduleForParameters> Schedules
        {
            get => _schedules;
            set => SetProperty(ref _schedules, value);
        }

        public ICollectionView SchedulesView
        {
            get => _schedulesView;
            set => SetProperty(ref _schedulesView, value);
        }

        public int SelectedScheduleIndex
        {
            get => _selectedScheduleIndex;
            set => SetProperty(ref _selectedScheduleIndex, value);
        }

        public bool GenerateNamesFromSchedulesChecked
        {
            get => _generateNamesFromSchedulesChecked;
            set => SetProperty(ref _generateNamesFromSchedulesChecked, value);
        }

        public bool GenerateNamesFromSchedulesEnabled
        {
            get => _generateNamesFromSchedulesEnabled;
            // Turning the option off also clears its checked state, so a disabled checkbox never
            // stays ticked.
            set
            {
                SetProperty(ref _generateNamesFromSchedulesEnabled, value);
                if (!value)
                    GenerateNamesFromSchedulesChecked = false;
            }
        }

        public ParametersScope Scope => _scope;

        public ICommand ScheduleCheckedCmd => _scheduleCheckedCmd;



        /// <summary>
        /// The scope is derived from T: SheetInfo gives Sheets and any other sheet model gives
        /// Placeholders.
        /// </summary>
        public ScopedParametersViewModel(IPlaceholderSheetSource dataCollector)
        {
            _dataCollector = dataCollector;
            // The command parameter is expected to be a ScheduleForParameters; anything else is
            // ignored by the handler.
            _scheduleCheckedCmd = new CommandBase<object>(OnReloadSchedulesParameters);

            if (typeof(T) == typeof(SheetInfo))
                _scope = ParametersScope.Sheets;
            else
                _scope = ParametersScope.Placeholders;
        }



        /// <summary>
        /// The base call must run first because it creates AvailableParameters, which the loop
        /// below counts.
        /// </summary>
        protected override void OnWindowLoaded()
        {
            base.OnWindowLoaded();

            var schedules = new List<ScheduleForParameters>();
            schedules.AddRange(_dataCollector.CollectSheetSchedules());
            Schedules = schedules;

            // Only schedules whose ids were recorded by an earlier RefreshSchedulesParameters call
            // are visited.
            foreach (var sch in Schedules.Where(IsScheduleWithParameters))
            {
                var scheduleParams = _dataCollector.GetSheetParametersFromSheetSchedule(sch.ScheduleId, Scope == ParametersScope.Placeholders)
                            .ToList();

                // forceAdd is true when none of the still-available parameters equals any of this
                // schedule's parameters, for example when all of them are already in the used
                // list.
                bool forceAdd = (AvailableParameters.Count(par =>
                {
                    return scheduleParams.Any(x => x == par);
                })) == 0;

                sch.CheckStatus = forceAdd;
            }

            // With an empty list the index is -1, meaning no selection.
            SelectedScheduleIndex = Schedules.Any() ? 0 : -1;
            RefreshSchedulesParameters();
        }

        #region Apply changes

        protected override void ApplyChanges()
        {
            // The order matters: the subclass persists the lists, the checked-id set is refreshed,
            // and only then are listeners told the dialog closed with success for this scope.
            SaveSelection();
            RefreshSchedulesParameters();

            EventAggregator.Instance.Publish(new ParametersDialogResult(true, Scope));
        }

        #endregion Apply changes

        /// <summary>
        /// Checking a schedule moves every available parameter that equals one of its parameters
        /// into the used list, selects that schedule and enables name generation. Unchecking only
        /// refreshes the id set and leaves the used list as it is.
        /// </summary>
        private void OnReloadSchedulesParameters(object obj)
        {
            var schedule = obj as ScheduleForParameters;
            if (schedule == null)
                return;

            var scheduleParams = _dataCollector.GetSheetParametersFromSheetSchedule(schedule.ScheduleId, Scope == ParametersScope.Placeholders)
                        .ToList();

            if (schedule.CheckStatus)
            {
                var matchedParams = AvailableParameters
                .Where(par => scheduleParams.Any(x => x == par))
                .ToList();

                AddToUsed(matchedParams);

                SelectedScheduleIndex = Schedules.IndexOf(schedule);
                GenerateNamesFromSchedulesEnabled = true;
            }
            else
                RefreshSchedulesParameters();
        }

        /// <summary>
        /// Rebuilds the id set from scratch from the schedules that are checked now; a duplicate id
        /// is stored once.
        /// </summary>
        private void RefreshSchedulesParameters()
        {
            var ids = new HashSet<long>();

            foreach (var schedule in Schedules.Where(x => x.CheckStatus).Select(x => x.ScheduleId))
            {
                ids.Add(schedule);
            }

            _idsOfSchedulesWithParameters = ids;
        }

        #region Params methods

        /// <summary>
        /// Besides moving the items, marks them as used so other views can show the flag.
        /// </summary>
        protected override void AddToUsed(IEnumerable<SelectionParameter> param)
        {
            base.AddToUsed(param);

            foreach (var p in param)
                p.IsUsed = true;
        }

        /// <summary>
        /// Clears the used flag on every removed item, including dummy and counter items that the
        /// base method drops instead of returning to the available list.
        /// </summary>
        protected override void RemoveFromUsed(IEnumerable<SelectionParameter> p)
        {
            base.RemoveFromUsed(p);

            foreach (var x in p)
                x.IsUsed = false;
        }

        /// <summary>
        /// Both lists come from the parameters manager service for T's sheet kind and differ only
        /// by the set action type.
        /// </summary>
        protected override IEnumerable<SelectionParameter> LoadUsedParameters()
        {
            return ParametersManagerService.Instance
                .GetParametersForInstanceType<T>(SetActionType.Used);
        }

        protected override IEnumerable<SelectionParameter> LoadAvailableParameters()
        {
            return ParametersManagerService.Instance
                .GetParametersForInstanceType<T>(SetActionType.Available);
        }

        private bool IsScheduleWithParameters(ScheduleForParameters x)
        {
            return _idsOfSchedulesWithParameters.Contains(x.ScheduleId);
        }

        #endregion Params methods
    }
}
