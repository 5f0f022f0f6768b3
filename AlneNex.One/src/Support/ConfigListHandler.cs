/*
 * Serves drop-downs built from configured lists. Each list entry becomes a category-based config
 * cached statically, its name-to-id pairs form the choices, and a chosen text is written back as
 * the paired id. The cache lives until ClearCache, and GetDropdownInfo finds nothing before
 * GetAllConfigs has run.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Entities;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Helpers;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

using System.Linq;

namespace Support
{
    internal class ConfigListHandler : ParameterValueHandler
    {
        private static List<DropDownparamInfo>? ResultCache;

        #region Custom Parameter Dispatch Functionality
        public override bool CanHandle(long parameterId, Parameter? parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            // Either info marked as an asset is enough; the parameter itself is not checked.
            if (dropDownInfo is not null && dropDownInfo.IsAsset())
            {
                return true;
            }

            if (paramValueInfo is not null && paramValueInfo.IsAsset())
            {
                return true;
            }

            return false;
        }

        public static List<DropDownparamInfo> GetAllConfigs(Document document, bool isFromPreview, ref int maxIndex)
        {
            // Once built, the cache is returned as is, so a later document or preview flag has no
            // effect and maxIndex is left unchanged.
            if(ResultCache is not null) return ResultCache;

            ResultCache = new List<DropDownparamInfo>();
            foreach (var entry in ConfigEntry.Collect(document, isFromPreview))
            {
                // maxIndex advances twice per entry, once after use and once below: starting at 10
                // with two entries, the configs get 10 and 12 and maxIndex ends at 14.
                var config = (maxIndex++).GetDropdownParamConfigForAny(entry.Id, BuiltInCategory.INVALID, true, false);
                config.IsCategoryBased = true;
                ResultCache.Add(config);
                maxIndex = maxIndex + 1;
            }

            return ResultCache;
        }

        /// <summary>
        /// Matches the id against the first key of each config's parameter pairs.
        /// </summary>
        public override DropDownparamInfo? GetDropdownInfo(long parameterId) => ResultCache?.FirstOrDefault(c => c.Parameter.Pairs.First().Key == parameterId);

        public static void ClearCache() => ResultCache = null;

        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            var values = new List<ExportValueDto>();
            // The list is found by its name equalling the source drop-down's text; no such list
            // leaves the values empty.
            var entry = ConfigEntry.Collect(document, false).FirstOrDefault(e => e.Name == paramValueInfo.SourceDropownParam!.Text);
            if (entry is not null)
                values = entry.Pairs.Select(p => new ExportValueDto(p.Key, p.Value)).ToList();

            return new ExportDto { ValueKind = ExportValueTypes.Value, Values = values };
        }

        public override object? ResolveReadValue(Parameter parameter, Document document, bool isForPreview)
        {
            var elementId = parameter.AsElementId();

            // Unset references give the Empty marker; otherwise the display text, then the
            // element's name, then the bare id are tried in turn.
            if (elementId.ToLong() == -1) return ReadValueMarkers.Empty;

            var valueString = parameter.AsValueString();
            if (valueString.IsNullOrEmpty())
            {
                var element = document.GetElement(elementId);
                valueString = element?.GetName();
            }

            if (!valueString.IsNullOrEmpty()) return valueString;

            var id = elementId.ToLong();
            return id.ToString();
        }

        public override ImExecutionResult WriteValue(Parameter parameter, string value, Document document, DropDownparamInfo? dropDownInfo = null)
        {
            var entry = ConfigEntry.Collect(document, false).FirstOrDefault(e => e.Name == dropDownInfo!.Text);

            if (entry is not null)
            {
                var pair = entry.Pairs.FirstOrDefault(p => p.Value == value);
                // A pair with a null Value is what FirstOrDefault gives back when no label
                // matched.
                if (pair.Value == null)
                {
                    return ExecutionResult.Failure(ExecutionMessages.ValueNotFound);
                }

                if (!parameter.Set(new ElementId(pair.Key)))
                {
                    return ExecutionResult.Failure(ExecutionMessages.WriteFailed);
                }

                return ExecutionResult.Success;
            }

            return ExecutionResult.Failure(ExecutionMessages.ValueNotFound);
        }
        #endregion
    }
}
