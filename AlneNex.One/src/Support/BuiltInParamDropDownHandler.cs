/*
 * Serves one built-in parameter as a drop-down. The constructor fixes the parameter, the value
 * kind reported through ValueKind and an optional flag, and GetDropdownInfo turns a parameter id
 * into a drop-down config that carries that flag.
 */
using Autodesk.Revit.DB;

using AlneNex.One.SheetLink.Helpers;
using AlneNex.One.SheetLink.Mapping;

namespace Support
{

    internal class BuiltInParamDropDownHandler : BuiltInParameterHandler
    {
        private readonly BuiltInParameter _targetParameter;
        private readonly Func<Document, List<ExportValueDto>> _getValuesFunc;
        private readonly ExportValueTypes _exportType;
        private readonly bool _isOptional;


        public BuiltInParamDropDownHandler(BuiltInParameter targetParameter, Func<Document, List<ExportValueDto>> getValuesFunc, ExportValueTypes exportType = ExportValueTypes.Element, bool isOptional = false)
        {
            _targetParameter = targetParameter;
            _getValuesFunc = getValuesFunc;
            _exportType = exportType;
            _isOptional = isOptional;
        }

        protected override BuiltInParameter BuiltInParameterId => _targetParameter;

        protected override ExportValueTypes ValueKind => _exportType;

        public override DropDownparamInfo? GetDropdownInfo(long parameterId)
        {
            // The id serves both as the int receiver and as the parameter id, and passing INVALID
            // leaves the config unbound to any category.
            return ((int)parameterId).GetDropdownParamConfigForAny(parameterId, BuiltInCategory.INVALID, false, _isOptional);
        }
    }
}
