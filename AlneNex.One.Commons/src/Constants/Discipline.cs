/*
 * The discipline names a parameter's data type is listed under: the general and common names
 * given by constant, every other discipline by its Revit discipline id (its label).
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Commons.Constants
{
    public static class Discipline
    {
        public const string GeneralName = "General";
        public const string CommonName = "Common";
    }

    public static class DisciplineType
    {
        public static string GetNameFor(string disciplineName) => disciplineName;

        public static string GetNameFor(ForgeTypeId disciplineTypeId) => LabelUtils.GetLabelForDiscipline(disciplineTypeId);
    }
}
