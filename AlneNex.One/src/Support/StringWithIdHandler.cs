/*
 * Claims exactly two fixed parameter ids and reports their values as strings with ids, leaving
 * listing and reading to ElementListHandler.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal class StringWithIdHandler : ElementListHandler
    {
        protected override ExportValueTypes ValueKind => ExportValueTypes.StringWithId;

        #region Custom Parameter Dispatch Functionality

        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            // The parameter and both info arguments are ignored; only the id decides.
            return parameterId == -1114146
                || parameterId == -1114136;
        }

        #endregion
    }
}
