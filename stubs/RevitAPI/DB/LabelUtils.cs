// Revit API stand-in (host program): the user-visible names of groups, specs, units and built-in values.
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public static class LabelUtils
    {
        // The label is the identifier's own word, split into words: "autodesk.spec.aec:length-2.0.0" gives "Length".
        private static string Label(ForgeTypeId id)
        {
            if (id == null || id.Empty()) return string.Empty;
            var word = id.TypeId;
            var colon = word.LastIndexOf(':');
            if (colon >= 0) word = word.Substring(colon + 1);
            var dash = word.IndexOf('-');
            if (dash >= 0) word = word.Substring(0, dash);
            if (word.StartsWith("spec.")) word = word.Substring(5);
            word = Regex.Replace(word, "(?<=[a-z])(?=[A-Z0-9])", " ");
            return word.Length == 0 ? word : char.ToUpperInvariant(word[0]) + word.Substring(1);
        }

        public static string GetLabelForGroup(ForgeTypeId groupTypeId) => Label(groupTypeId);
        // Text is the one spec whose label is not its identifier's word ("spec.string").
        public static string GetLabelForSpec(ForgeTypeId specTypeId) => specTypeId == SpecTypeId.String.Text ? "Text" : Label(specTypeId);
        public static string GetLabelForUnit(ForgeTypeId unitTypeId) => Label(unitTypeId);
        public static string GetLabelForDiscipline(ForgeTypeId disciplineTypeId) => Label(disciplineTypeId);
        public static string GetLabelForBuiltInParameter(ForgeTypeId parameterTypeId) => Label(parameterTypeId);
        public static string GetLabelFor(BuiltInParameter parameter) => parameter.ToString();
        public static string GetLabelFor(BuiltInCategory category) => Category.DisplayName(category);
    }
}
