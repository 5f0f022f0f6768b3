/*
 * Tells which kind of value a selection parameter holds, from its built-in id and flags, so the
 * grids know whether it is typed or chosen from a cached list.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.SheetGen;

public static class ParameterTypeHelper
{
    public static ParameterDataType ParametersType(SelectionParameter parameter)
    {
        if (parameter == null)
            return ParameterDataType.Other;
        if (parameter.ParameterId == Constants.TitleBlock.ParameterId)
            return ParameterDataType.TitleBlock;
        if (parameter.IsSheetCollection)
            return ParameterDataType.SheetCollection;

        switch ((long)parameter.Builtin())
        {
            case (long)BuiltInParameter.VIEW_TEMPLATE:
                return ParameterDataType.ViewTemplate;
            case (long)BuiltInParameter.SHEET_COLLECTION:
                return ParameterDataType.SheetCollection;
            case -1006964:
                return ParameterDataType.ScopeBox;
            case -1005112:
                return ParameterDataType.ViewDiscipline;
            case -1005110:
                return ParameterDataType.DetailLevel;
        }

        return parameter.IsBoolean ? ParameterDataType.Bool : ParameterDataType.Other;
    }
}
