/*
 * Supplies the choices for line style columns: any mapping whose settings mark it as line styles
 * gets the fixed numbers 1 to 16.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal class LineStyleHandler : ParameterValueHandler
    {
        #region Custom Parameter Dispatch Functionality

        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            // Without value settings there is no type to check, so the handler declines.
            if (paramValueInfo == null)
            {
                return false;
            }

            return paramValueInfo.ParamType == ExcelParamTypes.LineStyles;
        }

        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            var result = new List<ExportValueDto>();
            // Each entry uses the number as both value and text, giving sixteen pairs from (1,
            // "1") to (16, "16").
            for (int i = 1; i <= 16; i++)
            {
                result.Add(new ExportValueDto(i, i.ToString()));
            }

            return new ExportDto { ValueKind = ExportValueTypes.Value, Values = result };
        }
        #endregion
    }
}
