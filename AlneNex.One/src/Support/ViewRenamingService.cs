/*
 * Builds view names in one of two ways: by joining the values of chosen parameters, or by
 * appending a number to the current name until the result is free. Both paths end in
 * ApplyViewName. The numbering path reports through its ref argument where it stopped, so a caller
 * can keep counting from there.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using System.Collections.Generic;
using System.Text;

namespace Support
{
    internal partial class ViewRenamingService : IViewRenamingService
    {
        public void BuildName(ViewManagerView view, BuildNameRequest buildNameRequest)
        {
            List<Parameter> parameters = view.ParameterSource.GetParameters(false);
            var nameBuilder = new StringBuilder();

            for (int i = 0; i < buildNameRequest.Parameters.Count; i++)
            {
                SelectionParameter parameter = buildNameRequest.Parameters[i];
                string value = GetParameterValue(view, parameter, parameters);

                // A dummy separator removes the last character written, which is the separator
                // just added when the separator is one character long. After that, its own value
                // is appended.
                if (parameter.Type == SelectionParameterType.DummySeparator)
                {
                    if (buildNameRequest.IncludeSeparators && nameBuilder.Length > 0)
                        nameBuilder.Length = nameBuilder.Length - 1;
                }
                else if (buildNameRequest.IncludeSeparators)
                {
                    // Empty values and the last entry get no separator. With separator '-' and
                    // values L1, Plan and A, the name becomes L1-Plan-A.
                    if (i != buildNameRequest.Parameters.Count - 1 && !string.IsNullOrEmpty(value))
                        value = value + buildNameRequest.DefaultFieldSeparator;
                }

                nameBuilder.Append(value);
            }

            string name = nameBuilder.ToString().RemoveChars(ViewConstants.InvalidViewNameCharacters);
            ApplyViewName(view, name);
        }

        public void SetUniqueViewName(ViewManagerView view, HashSet<string> existingViewNames, ref int startNumber)
        {
            // Tries the name, a space and startNumber, then increments until the result is not in
            // existingViewNames. The set is only read here.
            string name = ComposeNumberedName(view.ViewName + " ", startNumber);
            while (existingViewNames.Contains(name))
            {
                startNumber = startNumber + 1;
                name = ComposeNumberedName(view.ViewName + " ", startNumber);
            }

            ApplyViewName(view, name);
        }
    }
}
