/*
 * Handles yes/no parameters. They are recognised either from the spreadsheet side's ParamType or
 * from a Revit definition whose data type is the Boolean yes/no spec; either test alone is enough,
 * and a null parameter or null info simply fails its own test.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.Enums;

namespace Support
{
    internal class YesNoHandler : ParameterValueHandler
    {
        public YesNoHandler() { }
        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo dropDownInfo = null, ParamValueInfo paramValueInfo = null)
        {
            return
                //excel
                paramValueInfo?.ParamType() is ExcelParamTypes.YesNo ||
                parameter?.Definition is Definition definition && definition.GetDataType() == SpecTypeId.Boolean.YesNo;
        }
        /// <summary>
        /// Offers three fixed choices, true, false and an empty entry, as the Enum kind; reading
        /// and writing then go through the base class's matching.
        /// </summary>
        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            var exportDto = ExportDto.CreateInstance();
            exportDto.SetType(ExportValueTypes.Enum);
            exportDto.SetValues(new List<ExportValueDto>
            {
                true.ToEnumValueDto(),
                false.ToEnumValueDto(),
                "".ToEnumValueDto()
            });
            return exportDto;
        }
    }
}
