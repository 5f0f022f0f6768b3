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
        HollowPrism.SetWindowOwner(this, window);
        QuillDial.SetFilterParameters(this, AppState2.GetScopeProvider(true));
    }

    public override bool FilterParamters(ParameterInfo parameterInfo, string searchText, bool hideUnchecked, bool filterGroup = false)
    {
        bool flag = SingletonHolder2973.FilterParamters(this, parameterInfo, searchText, hideUnchecked, filterGroup);
        if (flag)
        {
            if (InstanceHolder323.GetParaStorgeType(SharedHolder353.GetParameterDefinition(parameterInfo)) == ParametersStorgeEnum.SharedParameter)
            {
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 1));
            }
            else if (InstanceHolder323.GetParaStorgeType(SharedHolder353.GetParameterDefinition(parameterInfo)) == ParametersStorgeEnum.ProjectParameter)
            {
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 2));
            }
            else
            {
                // Family parameters, built-in parameters and any other type land here.
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 0));
            }
        }

        return flag;
    }
}
