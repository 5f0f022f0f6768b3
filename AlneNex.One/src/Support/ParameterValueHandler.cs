/*
 * Translates between a parameter's stored value and the text shown in a spreadsheet, in both
 * directions. ResolveReadValue and WriteValue both build a ParamValueInfo from GetDropdownInfo and
 * ask the document's CollectValues extension for the allowed values. They then match by storage
 * type: string, integer or element id. Subclasses override CanHandle to claim parameters, and
 * override CollectValues or GetDropdownInfo to supply their own list; the base versions give an
 * empty Element list and no drop-down info. A listed value reads back as a drop-down value and is
 * written through GetResult; anything else reads as Revit's display string or is rejected on
 * write.
 */
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Enums;
using ExcelParamTypes = AlneNex.One.SheetLink.Enums.ExcelParamTypes;

namespace Support
{
    internal abstract partial class ParameterValueHandler : IParameterValueHandler
    {
        public abstract bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo dropDownInfo = null, ParamValueInfo paramValueInfo = null);
        protected ParameterValueHandler() { }

        public virtual ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            var exportDto = ExportDto.CreateInstance();
            exportDto.SetType(ExportValueTypes.Element);
            exportDto.SetValues(new List<ExportValueDto>());
            return exportDto;
        }

        public virtual object ResolveReadValue(Parameter parameter, Document document, bool isForPreview)
        {
            var parameterStorageType = parameter.StorageType;
            // An element id of -1 means the parameter points at nothing, so it reads as the empty
            // drop-down value before any list is collected.
            if (parameterStorageType == StorageType.ElementId && parameter.AsElementId().AsLong() == -1)
                return DropDownValue.Empty;

            var parameterId = parameter.Id.AsLong();
            var dropDownInfo = GetDropdownInfo(parameterId);
            var paramValueInfo = new ParamValueInfo
            {
                ParameterId = parameterId,
                CategoryId = dropDownInfo != null ? dropDownInfo.BuiltInCategoryInstance() : BuiltInCategory.INVALID,
                IsDropdownParam = dropDownInfo?.DropdownInstance() ?? false
            };

            var exportDto = document.CollectValues(paramValueInfo, parameter);

            // With no value list to match against, Revit's formatted display string is returned as
            // is.
            if (exportDto?.Values() == null)
                return parameter.AsValueString();

            if (parameterStorageType == StorageType.String)
            {
                var exportValueDto =
                    exportDto.Values().FirstOrDefault(x => x.ExportValue().AsString() == parameter.AsString());
                if (exportValueDto != null)
                    return exportValueDto.ToDropDownValue();
            }

            else if (parameterStorageType == StorageType.Integer)
            {
                var exportValueDto =
                    exportDto.Values().FirstOrDefault(x => x.ExportValue().AsInteger() == parameter.AsInteger());
                if (exportValueDto != null)
                    return exportValueDto.ToDropDownValue();
            }

            else if (parameterStorageType == StorageType.ElementId)
            {
                // Element ids compare as longs. When the id is not in the list, the referenced
                // element's name is shown instead, or TextValueHolder.Text if the document has no
                // such element; a blank name falls through to the display string.
                var exportValueDto = exportDto.Values()
                    .FirstOrDefault(x => x.ExportValue().AsElementId() == parameter.AsElementId()?.AsLong());
                if (exportValueDto != null)
                    return exportValueDto.ToDropDownValue();

                var elementId = parameter.AsElementId();
                var element = document.GetElement(elementId);
                var name = element == null ? TextValueHolder.Text : element.Name;
                if (!string.IsNullOrWhiteSpace(name))
                    return name;
            }

            return parameter.AsValueString();
        }

        public virtual ResultDto WriteValue(Parameter parameter, string value, Document document,
            DropDownparamInfo dropDownInfo = null)
        {
            // Null becomes an empty string and surrounding spaces are dropped, so " Common-None "
            // still counts as the none marker below.
            value = value?.Trim() ?? string.Empty;
            var parameterStorageType = parameter.StorageType;

            var parameterId = parameter.Id.AsLong();
            // The none marker only clears integer and element-id parameters, with no list lookup:
            // element ids get Constants.InvalidElementId and integers get -1. For a string
            // parameter the marker is looked up like any other text.
            if (value.IsNoneValue() && (parameterStorageType == StorageType.ElementId || parameterStorageType == StorageType.Integer))
            {
                var noneForDropDownValue =
                    parameterStorageType == StorageType.ElementId ? Constants.InvalidElementId.AsLong() : -1;
                return GetResult(parameter, parameterStorageType,
                    new ExportValueDto(noneForDropDownValue, string.Empty, TextValueHolder.Text), ExportValueTypes.Element);
            }

            var paramValueInfo = new ParamValueInfo
            {
                ParameterId = parameterId,
                CategoryId = dropDownInfo != null ? dropDownInfo.BuiltInCategoryInstance() : BuiltInCategory.INVALID,
                IsDropdownParam = dropDownInfo?.DropdownInstance() ?? false
            };
            var exportDto = document.CollectValues(paramValueInfo, parameter);

            var exportValueDto = exportDto?.Values()?.FirstOrDefault(x => x.ExportValue() == value);
            if (exportValueDto != null)
                return GetResult(parameter, parameterStorageType, exportValueDto, exportDto.Type());

            // A drop-down whose default is not -1 on an element-id parameter gets its own message,
            // separate from the general invalid-value result.
            if (dropDownInfo != null)
            {
                if (dropDownInfo.DefaultValueInstance() != -1 && parameterStorageType == StorageType.ElementId)
                    return Result<bool>.Invalid(MessageConstants.SHEETLINK_PARAM_VALUE_NONE_INVALID);
            }
            return Result<bool>.Invalid(MessageConstants.SHEETLINK_PARAM_VALUE_INVALID);
        }

        /// <summary>
        /// Returning null makes the ParamValueInfo carry BuiltInCategory.INVALID and
        /// IsDropdownParam false.
        /// </summary>
        public virtual DropDownparamInfo GetDropdownInfo(long parameterId)
        {
            return null;
        }
    }
}
