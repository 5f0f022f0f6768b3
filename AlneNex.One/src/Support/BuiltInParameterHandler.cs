/*
 * Matches a parameter only by comparing its id with the subclass's BuiltInParameter value; the
 * parameter and info arguments are ignored.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal abstract class BuiltInParameterHandler : ElementListHandler
    {
        protected abstract BuiltInParameter BuiltInParameterId { get; }

        protected BuiltInParameterHandler() { }

        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo dropDownInfo = null, ParamValueInfo paramValueInfo = null)
        {
            return parameterId == (long)BuiltInParameterId;
        }
    }
}
