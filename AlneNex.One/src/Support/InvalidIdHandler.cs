/*
 * Routes mappings bound to one fixed category id to ElementListHandler, whether that category
 * comes from a drop-down config or from value settings.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal class InvalidIdHandler : ElementListHandler
    {
        #region Custom Parameter Dispatch Functionality

        public override bool CanHandle(long parameterId, Parameter? parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            // The drop-down config is checked first; when both infos are null the handler
            // declines.
            if (dropDownInfo is not null && (long)dropDownInfo.Category == -2009014)
            {
                return true;
            }

            if (paramValueInfo is not null && (long)paramValueInfo.TargetCategory == -2009014)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
