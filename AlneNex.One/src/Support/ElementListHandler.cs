/*
 * Base for handlers whose choices are a list built from the document. Subclasses supply
 * GetExportValues and may change ValueKind, and CollectValues wraps them in an ExportDto, ignoring
 * the ParamValueInfo.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal abstract class ElementListHandler : ParameterValueHandler
    {
        protected abstract List<ExportValueDto> GetExportValues(Document document);

        protected ElementListHandler() { }
        protected virtual ExportValueTypes ValueKind => ExportValueTypes.Element;
        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            var exportDto = ExportDto.CreateInstance();
            exportDto.SetType(ValueKind);
            exportDto.SetValues(GetExportValues(document));
            return exportDto;
        }
        /// <summary>
        /// Always returns info, so the base read and write paths see non-null drop-down info with
        /// an INVALID category.
        /// </summary>
        public override DropDownparamInfo GetDropdownInfo(long parameterId)
        {
            return DropDownparamInfo.CreateInstance((int)parameterId, parameterId,
                BuiltInCategory.INVALID, false, false);
        }
    }
}
