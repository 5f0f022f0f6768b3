/*
 * Parameter dialog for export. Filtering is only the shared base check, with no storage-type step,
 * and the constructor sets no scope provider. IsExport is a flag that raises a change notification
 * and starts as true.
 */
using System.Windows;
using AlneNex.One.ParaManager.Models;

namespace Support;

internal class ExportParametersViewModel : ParameterSelectionViewModel
{
    private bool isExport = true;

    public bool IsExport
    {
        get
        {
            return isExport;
        }
        set
        {
            isExport = value;
            OnPropertyChanged("IsExport");
        }
    }

    public ExportParametersViewModel(Window window)
    {
        OwnerWindow = window;
    }

    public override bool FilterParamters(ParameterInfo parameterInfo, string searchText, bool hideUnchecked, bool filterGroup = false)
    {
        return base.FilterParamters(parameterInfo, searchText, hideUnchecked, filterGroup);
    }
}
