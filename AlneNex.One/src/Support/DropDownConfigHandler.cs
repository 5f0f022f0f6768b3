/*
 * Looks up drop-down configs in a static list shared by all instances, filled through
 * EnsureConfigs before every access, and lists the elements of the category that a matching config
 * targets.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

using System.Linq;

namespace Support
{
    internal partial class DropDownConfigHandler : ParameterValueHandler
    {
        private static List<DropDownparamInfo>? _configs;

        #region Custom Parameter Dispatch Functionality
        public static List<DropDownparamInfo> GetAllConfigs()
        {
            EnsureConfigs();
            // The null-forgiving read relies on EnsureConfigs having filled the list.
            return _configs!;
        }

        public override bool CanHandle(long parameterId, Parameter? parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            EnsureConfigs();
            // Matching compares the config's parameter, as a long, with the id; the other
            // arguments play no part.
            return _configs!.Any(c => c.Parameter.ToLong() == parameterId);
        }

        public override DropDownparamInfo? GetDropdownInfo(long parameterId)
        {
            EnsureConfigs();
            return _configs!.FirstOrDefault(c => c.Parameter.ToLong() == parameterId);
        }

        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            var dropDownInfo = GetDropdownInfo(paramValueInfo.ParameterId);
            // The config's target category wins; value settings supply it only when no config
            // matches the id.
            var category = dropDownInfo != null ? dropDownInfo.TargetCategory : paramValueInfo.TargetCategory;

            return new ExportDto
            {
                ValueKind = ExportValueTypes.Element,
                Values = ExportValueState.CollectElementValues(document, paramValueInfo.IncludeAll, category) ?? new List<ExportValueDto>()
            };
        }
        #endregion
    }
}
