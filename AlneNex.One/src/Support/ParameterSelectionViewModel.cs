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

internal abstract partial class ParameterSelectionViewModel : ViewModelBase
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
        if (!string.IsNullOrWhiteSpace(searchText))
        {
            flag = parameterInfo.Name?.IndexOf(searchText, System.StringComparison.OrdinalIgnoreCase) >= 0;
            if (filterGroup && !flag && parameterInfo.ParameterGroup?.DisplayName?.IndexOf(searchText, System.StringComparison.OrdinalIgnoreCase) >= 0)
            {
                flag = true;
            }
        }

        // hideUnchecked can only remove a row; it never brings back one that failed the search.
        if (flag && hideUnchecked && !parameterInfo.IsCheckedForExport)
        {
            flag = false;
        }

        return flag;
    }

    public CommandBase OkCommand => new CommandBase(Execute, CanProceed);

    public bool CanProceed(object obj)
    {
        if (Parameters.Any((ParameterInfo a) => a.IsCheckedForExport))
        {
            return true;
        }

        return false;
    }

    public void Execute()
    {
        // Group identity is compared by reference. A hit shows the message and returns, so the
        // dialog stays open with no result set.
        if (Parameters.Where((ParameterInfo a) => a.IsCheckedForExport).Any((ParameterInfo a) => ReferenceEquals(a.ParameterGroup, ParameterGroupHolder.ParameterGroup)))
        {
            bool num = AlertService.ShowNoSelectionMessage(AlneNex.One.LanguageDictionary.LangDictPM.PleaseFillSelectedParaGroups);
            return;
        }

        // DialogResult is set to true before closing so the caller can tell OK from cancel.
        OwnerWindow.DialogResult = true;
        OwnerWindow.Close();
    }
}
