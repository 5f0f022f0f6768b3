/*
 * The rest of RevitDataReader: reads a parameter of an element by name and checks its value
 * against a rule's evaluation text, for the workset rules.
 */
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;

namespace Support
{
    internal partial class RevitDataReader
    {
        /// <summary>
        /// The value of the element's parameter of that name, as the Parameter overload of
        /// GetRevitParameterValue gives it; Parameter stays null when the element or the parameter
        /// is missing.
        /// </summary>
        public ParameterValue GetParameterValue(long elementId, string parameterName)
        {
            Parameter parameter = doc.GetElement(new ElementId(elementId))?.LookupParameter(parameterName);
            ParameterValue value = GetRevitParameterValue(doc, parameter);
            value.Parameter = parameter;
            return value;
        }

        private static string SanitizeValue(string value) => value ?? "";

        public bool CompareParameterValue(ParameterValue value, string userValue, string evaluation)
            => IsParameterValueIsGood(value, userValue, RuleConditions.Parse(evaluation));
    }
}
