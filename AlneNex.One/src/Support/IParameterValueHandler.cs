/*
 * Strategy for one kind of parameter. CanHandle decides whether this handler applies to a
 * parameter. The handler then reads a value for display or preview, writes a string value back,
 * collects values into an export object and supplies dropdown details; the optional info arguments
 * default to null.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
	internal interface IParameterValueHandler
	{
		bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo dropDownInfo = null, ParamValueInfo paramValueInfo = null);

		object ResolveReadValue(Parameter parameter, Document document, bool isForPreview);

		ParameterWriteResult WriteValue(Parameter parameter, string value, Document document, DropDownparamInfo dropDownInfo = null);

		ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo);

		DropDownparamInfo GetDropdownInfo(long parameterId);
	}
}
