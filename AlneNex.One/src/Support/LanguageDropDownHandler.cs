/*
 * Offers translated option lists for integer parameters, with each handler carrying a normalized
 * language code and entries kept by language in a static dictionary. Reading turns the stored
 * integer into a label, writing turns a chosen label back into that integer, and drop-down configs
 * exist only for parameters that have an entry.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Entities;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Helpers;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;

namespace Support
{
    internal partial class LanguageDropDownHandler : ParameterValueHandler
    {
        private static string? _cachedLanguageCode;
        private readonly string _languageCode;

        public LanguageDropDownHandler(string languageCode)
        {
            _languageCode = NormalizeLanguageCode(languageCode);
        }

        private static readonly Dictionary<string, List<ParamEntry>> _entriesByLanguage = new Dictionary<string, List<ParamEntry>>();

        #region Custom Parameter Dispatch Functionality

        public override bool CanHandle(long parameterId, Parameter parameter, DropDownparamInfo? dropDownInfo = null, ParamValueInfo? paramValueInfo = null)
        {
            // A parameter is claimed exactly when an entry exists for its id; the other arguments
            // are ignored.
            return FindParamEntry(parameterId) != null;
        }

        public override ExportDto CollectValues(Document document, ParamValueInfo paramValueInfo)
        {
            return new ExportDto
            {
                ValueKind = ExportValueTypes.Enum,
                Values = GetExportValues(paramValueInfo.ParameterId)
            };
        }

        public override object? ResolveReadValue(Parameter parameter, Document document, bool isForPreview)
        {
            var parameterId = parameter.Id.ToLong();
            var intValue = parameter.AsInteger();
            // The stored integer is looked up first. When no label is known, the parameter's own
            // display text is used and remembered, so the next read of the same value finds it
            // directly.
            var label = FindLabel(parameterId, intValue);
            if (label.IsNullOrEmpty())
            {
                label = parameter.AsValueString();
                if (!label.IsNullOrEmpty())
                {
                    StoreLabel(parameterId, intValue, label);
                }
            }

            // Returns an empty string rather than null when neither source gives a label.
            return label ?? string.Empty;
        }

        public override ImExecutionResult WriteValue(Parameter parameter, string value, Document document, DropDownparamInfo? dropDownInfo = null)
        {
            // Text that maps to no integer and an integer the parameter refuses both end in
            // WriteFailed.
            if (TryGetIntValue(parameter.Id.ToLong(), value, out var intValue))
            {
                if (!parameter.Set(intValue))
                {
                    return ExecutionResult.Failure(ExecutionMessages.WriteFailed);
                }

                return ExecutionResult.Success;
            }

            return ExecutionResult.Failure(ExecutionMessages.WriteFailed);
        }

        public override DropDownparamInfo? GetDropdownInfo(long parameterId)
        {
            if (FindParamEntry(parameterId) == null)
            {
                return null;
            }

            return ((int)parameterId).GetDropdownParamConfigForAny(parameterId, BuiltInCategory.INVALID, false, false);
        }

        #endregion

        /// <summary>
        /// Pairs a parameter id with its option list; each ValueEntry ties a label to the integer
        /// stored in the parameter.
        /// </summary>
        internal class ParamEntry
        {
            public long ParamId { get; set; }

            public List<ValueEntry> Values { get; set; }
        }

        internal class ValueEntry
        {
            public string StringValue { get; set; }

            public int IntValue { get; set; }
        }
    }
}
