/*
 * Handles any mapping bound to a real category: it offers that category's elements as choices and
 * shows a stored element reference as its display text.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Helpers;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal class ElementValueHandler : ParameterValueHandler
    {
        #region Custom Parameter Dispatch Functionality

        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            // Either source with a category other than INVALID is enough; the parameter itself is
            // never inspected.
            if (dropDownInfo is not null && dropDownInfo.Category != BuiltInCategory.INVALID)
            {
                return true;
            }

            if (paramValueInfo is not null && paramValueInfo.TargetCategory != BuiltInCategory.INVALID)
            {
                return true;
            }

            return false;
        }

        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            return new ExportDto
            {
                ValueKind = ExportValueTypes.Element,
                Values = ExportValueState.CollectElementValues(document, paramValueInfo.IncludeAll, paramValueInfo.TargetCategory) ?? new List<ExportValueDto>()
            };
        }

        public override object? ResolveReadValue(Parameter parameter, Document document, bool isForPreview)
        {
            if (parameter.StorageType == StorageType.ElementId)
            {
                // An id of -1 means no element is set, so the Empty marker is returned instead of
                // blank text.
                if (parameter.AsElementId().ToLong() == -1)
                {
                    return ReadValueMarkers.Empty;
                }

                return parameter.AsValueString();
            }

            return parameter.AsValueString();
        }

        #endregion
    }
}
