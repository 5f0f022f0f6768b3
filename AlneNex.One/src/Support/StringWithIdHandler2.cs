/*
 * Claims two fixed parameter ids and reports their value list as the StringWithId kind; the list
 * and the drop-down info come through ElementListHandler.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal partial class StringWithIdHandler2 : ElementListHandler
    {
        public StringWithIdHandler2()
        {
        }

        protected override ExportValueTypes ValueKind => ExportValueTypes.StringWithId;

        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo dropDownInfo = null, ParamValueInfo paramValueInfo = null)
        {
            return parameterId == -1114147L ||
                   parameterId == -1140230L;
        }
    }
}
