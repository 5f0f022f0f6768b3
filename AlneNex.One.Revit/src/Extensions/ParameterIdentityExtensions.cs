/*
 * Whether two parameters are the same parameter: the same definition name (what their hash codes
 * are built from in ParameterEqualityComparer).
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions
{
    public static class ParameterIdentityExtensions
    {
        public static bool IsSameAs(this Parameter parameter, Parameter other) => parameter.Definition.Name == other.Definition.Name;
    }
}
