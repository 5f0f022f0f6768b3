/*
 * Parameter dialog for family documents. The scope provider is built with true. After the shared
 * base check, shared parameters map to binding index 1, project parameters to 2, and every other
 * type, built-in included, to 0. Unlike the project dialog, this one never uses index 3.
 */
using System.Windows;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;

namespace Support;

internal class FamilyParametersViewModel : ParameterSelectionViewModel
{
    public FamilyParametersViewModel(Window window)
    {
        OwnerWindow = window;
        Bindings = ParametersStorge.CreateFilters(true);
    }

    public override bool FilterParamters(ParameterInfo parameterInfo, string searchText, bool hideUnchecked, bool filterGroup = false)
    {
        bool flag = base.FilterParamters(parameterInfo, searchText, hideUnchecked, filterGroup);
        if (flag)
        {
            if (parameterInfo.SelectedBinding?.Storge == ParametersStorgeEnum.SharedParameter)
            {
                flag = Bindings[1].IsChecked;
            }
            else if (parameterInfo.SelectedBinding?.Storge == ParametersStorgeEnum.ProjectParameter)
            {
                flag = Bindings[2].IsChecked;
            }
            else
            {
                // Family parameters, built-in parameters and any other type land here.
                flag = Bindings[0].IsChecked;
            }
        }

        return flag;
    }
}
