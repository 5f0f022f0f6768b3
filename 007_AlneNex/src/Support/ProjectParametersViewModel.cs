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
        HollowPrism.SetWindowOwner(this, window);
        QuillDial.SetFilterParameters(this, AppState2.GetScopeProvider(false));
    }

    public override bool FilterParamters(ParameterInfo parameterInfo, string searchText, bool hideUnchecked, bool filterGroup = false)
    {
        bool flag = SingletonHolder2973.FilterParamters(this, parameterInfo, searchText, hideUnchecked, filterGroup);
        // Rows that fail the base check return false without looking up the storage type.
        if (flag)
        {
            if (InstanceHolder323.GetParaStorgeType(SharedHolder353.GetParameterDefinition(parameterInfo)) == ParametersStorgeEnum.SharedParameter)
            {
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 1));
            }
            else if (InstanceHolder323.GetParaStorgeType(SharedHolder353.GetParameterDefinition(parameterInfo)) == ParametersStorgeEnum.FamilyParameter)
            {
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 2));
            }
            else if (InstanceHolder323.GetParaStorgeType(SharedHolder353.GetParameterDefinition(parameterInfo)) == ParametersStorgeEnum.BuiltIn)
            {
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 3));
            }
            else
            {
                // Project parameters and any other storage type end up at index 0.
                flag = BoolResultConverter.UncheckParameterType(Holder4102.ShowParameterType(Holder102.GetBindings(this), 0));
            }
        }

        return flag;
    }
}
