/*
 * Base class for the parameter-picking dialogs. It holds the parameter list and bindings and
 * decides which rows a list shows. FilterParamters matches the search text against the parameter
 * name and, if asked, against its group's display name, then can hide unchecked rows. Subclasses
 * add scope checks on top of this. OkCommand is enabled while at least one parameter is checked.
 * Execute refuses to close while a checked parameter is in the group held by ParameterGroupHolder.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ParaManager.Models;

namespace Support;

internal abstract class ParameterSelectionViewModel : ViewModelBase
{
    private List<ParametersStorge> bindings;

    public List<ParameterInfo> Parameters = new List<ParameterInfo>();

    public List<ParametersStorge> Bindings
    {
        get
        {
            return bindings;
        }
        set
        {
            bindings = value;
        }
    }

    public virtual bool FilterParamters(ParameterInfo parameterInfo, string searchText, bool hideUnchecked, bool filterGroup = false)
    {
        // Empty or whitespace search text matches everything. For example, search "wall" with
        // filterGroup true passes a parameter named "Height" whose group display name contains
        // "Wall".
        bool flag = true;
        if (!Singleton107.IsNullOrWhiteSpace(searchText))
        {
            flag = StringUtility.ContainsIgnoreCase(ParameterNameProvider.GetName(parameterInfo), searchText);
            if (filterGroup && !flag && StringUtility.ContainsIgnoreCase(SingletonHolder1424.GetGroupDisplayName(ParameterStorageResolver.GetDefinitionGroup(parameterInfo)), searchText))
            {
                flag = true;
            }
        }

        // hideUnchecked can only remove a row; it never brings back one that failed the search.
        if (flag && hideUnchecked && !ScheduleFloorOption.IsChecked(parameterInfo))
        {
            flag = false;
        }

        return flag;
    }

    public CommandBase OkCommand => InstanceHolder3944.CreateCommand(Execute, CanProceed);

    public bool CanProceed(object obj)
    {
        if (Parameters.Any((ParameterInfo a) => ScheduleFloorOption.IsChecked(a)))
        {
            return true;
        }

        return false;
    }

    public void Execute()
    {
        // Group identity is compared by reference. A hit shows the message and returns, so the
        // dialog stays open with no result set.
        if (Parameters.Where((ParameterInfo a) => ScheduleFloorOption.IsChecked(a)).Any((ParameterInfo a) => ReferenceEquals(ParameterStorageResolver.GetDefinitionGroup(a), ParameterGroupHolder.ParameterGroup)))
        {
            bool num = AlertService.ShowNoSelectionMessage(Holder060.GetAssignParaWithNoGroupMessage());
            return;
        }

        // DialogResult is set to true before closing so the caller can tell OK from cancel.
        WindowCloser.SetDialogResult(WindowFinder.FindWindow(this), true);
        InstanceHolder378.Close(WindowFinder.FindWindow(this));
    }
}
