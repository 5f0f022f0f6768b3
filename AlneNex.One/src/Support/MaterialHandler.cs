/*
 * Links parameters to project materials. It recognizes material mappings or built-in material
 * parameters, always lists elements of the materials category, shows a stored material by name and
 * writes a chosen name back as a material id. WriteValue reuses CollectValues to turn text into an
 * id, so reading and writing see the same list.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Entities;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.SheetLink.Helpers;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.Revit.Extensions;

using System.Linq;

namespace Support
{
    internal class MaterialHandler : ParameterValueHandler
    {
        #region Custom Parameter Dispatch Functionality
        public static List<DropDownparamInfo> GetAllConfigs()
        {
            var result = new List<DropDownparamInfo>();
            result.Add(GetMaterialsParamConfig(9, BuiltInCategory.OST_Materials));
            return result;
        }

        public override bool CanHandle(long parameterId, Parameter? parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            if (dropDownInfo is not null && dropDownInfo.IsMaterialMapping())
            {
                return true;
            }

            if (paramValueInfo is not null && paramValueInfo.IsMaterialMapping())
            {
                return true;
            }

            // As a last resort, an element-id parameter counts only when its definition is built
            // in and the check with "Material" passes; a definition that is not built in falls
            // through to false.
            if (parameter is not null && parameter.StorageType == StorageType.ElementId)
            {
                var parameterDefinition = parameter.Definition;
                if (parameterDefinition.IsBuiltInParameter())
                {
                    return parameterDefinition.IsBuiltInParameter("Material");
                }
            }

            return false;
        }

        /// <summary>
        /// Ignores the id and returns the same config that GetAllConfigs lists.
        /// </summary>
        public override DropDownparamInfo? GetDropdownInfo(long parameterId)
        {
            return GetMaterialsParamConfig(9, BuiltInCategory.OST_Materials);
        }

        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            // The category in the value settings is ignored; only materials are ever listed.
            return new ExportDto
            {
                ValueKind = ExportValueTypes.Element,
                Values = ExportValueState.CollectElementValues(document, paramValueInfo.IncludeAll, BuiltInCategory.OST_Materials) ?? new List<ExportValueDto>()
            };
        }

        public override object? ResolveReadValue(Parameter parameter, Document document, bool isForPreview)
        {
            if (parameter.StorageType == StorageType.ElementId)
            {
                var materialId = parameter.AsElementId();
                // A -1 id yields the None marker, unlike the Empty marker the element and list
                // handlers return.
                if (materialId.ToLong() == -1)
                {
                    return ReadValueMarkers.None;
                }

                // The name comes from the display text, then from the element itself, and finally
                // the raw id; for example, an unnamed element with id 12345 reads back as "12345".
                var materialName = parameter.AsValueString();
                if (materialName.IsNullOrEmpty())
                {
                    var material = document.GetElement(materialId);
                    materialName = material?.GetName();
                }

                if (!materialName.IsNullOrEmpty())
                {
                    return materialName;
                }

                var id = materialId.ToLong();
                return id.ToString();
            }

            return parameter.AsValueString();
        }

        public override ImExecutionResult WriteValue(Parameter parameter, string value, Document document, DropDownparamInfo? dropDownInfo = null)
        {
            // Read-only parameters fail before any value is examined.
            if (parameter.IsReadOnly)
            {
                return ExecutionResult.Failure(ExecutionMessages.WriteFailed);
            }

            value = value?.Trim() ?? string.Empty;
            // Blank text and the none or unused markers clear the reference; for storage other
            // than element id nothing is written and the call still succeeds.
            if (value.IsNullOrEmpty() || value.IsNone() || value.IsUnuse())
            {
                if (parameter.StorageType == StorageType.ElementId)
                {
                    return WriteElementIdValue(parameter, parameter.StorageType,
                                                      new ExportValueDto(Constants.InvalidElementId.ToLong(), string.Empty),
                                                      ExportValueTypes.Element);
                }

                return ExecutionResult.Success;
            }

            // The settings pin the materials category so the lookup lists the same candidates as
            // the drop-down.
            var paramValueSettings = new ParamValueInfo
            {
                ParameterId = parameter.Id.ToLong(),
                TargetCategory = BuiltInCategory.OST_Materials,
                IsCategoryType = dropDownInfo != null ? dropDownInfo.IsCategoryType : false,
                IsResult = true
            };

            var data = CollectValues(document, paramValueSettings);
            // The trimmed text must equal an option's Value exactly; no match returns WriteFailed.
            var valueInfo = data.Values.FirstOrDefault(e => e.Value == value);
            if (valueInfo is not null)
            {
                return WriteElementIdValue(parameter, parameter.StorageType, valueInfo, ExportValueTypes.Element);
            }

            return ExecutionResult.Failure(ExecutionMessages.WriteFailed);
        }
        #endregion
    }
}
