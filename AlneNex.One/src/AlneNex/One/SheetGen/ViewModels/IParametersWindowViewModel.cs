/*
 * Read-only parameters-window view model extending ISwapParamsViewModel. It adds schedules with a
 * view and a selected index, a name-generation flag with its enabled state, the scope, and a
 * schedule-checked command.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace AlneNex.One.SheetGen.ViewModels;
public interface IParametersWindowViewModel : ISwapParamsViewModel
{
    IList<ScheduleForParameters> Schedules { get; }
    ICollectionView SchedulesView { get; }
    int SelectedScheduleIndex { get; }
    bool GenerateNamesFromSchedulesChecked { get; }
    bool GenerateNamesFromSchedulesEnabled { get; }
    ParametersScope Scope { get; }
    ICommand ScheduleCheckedCmd { get; }
}
