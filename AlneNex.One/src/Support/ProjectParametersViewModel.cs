/*
 * Parameter dialog for project documents. The constructor sets the owner window and a scope
 * provider built with false. FilterParamters first runs the shared base check through
 * SingletonHolder2973. For rows that pass, it maps the storage type to a binding index: shared 1,
 * family 2, built-in 3, anything else 0. The bindings at that index, through Holder4102 and
 * BoolResultConverter, then decide whether the row stays visible.
 */
using System.Windows;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;

namespace Support;

internal class ProjectParametersViewModel : ParameterSelectionViewModel
{
    public ProjectParametersViewModel(Window window)
    {
        OwnerWindow = window;
        Bindings = ParametersStorge.CreateFilters(false);
    }

    public override bool FilterParamters(ParameterInfo parameterInfo, string searchText, bool hideUnchecked, bool filterGroup = false)
    {
        bool flag = base.FilterParamters(parameterInfo, searchText, hideUnchecked, filterGroup);
        // Rows that fail the base check return false without looking up the storage type.
        if (flag)
        {
            if (parameterInfo.SelectedBinding?.Storge == ParametersStorgeEnum.SharedParameter)
            {
                flag = Bindings[1].IsChecked;
            }
            else if (parameterInfo.SelectedBinding?.Storge == ParametersStorgeEnum.FamilyParameter)
            {
                flag = Bindings[2].IsChecked;
            }
            else if (parameterInfo.SelectedBinding?.Storge == ParametersStorgeEnum.BuiltIn)
            {
                flag = Bindings[3].IsChecked;
            }
            else
            {
                // Project parameters and any other storage type end up at index 0.
                flag = Bindings[0].IsChecked;
            }
        }

        return flag;
    }
}
