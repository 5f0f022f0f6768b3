/*
 * Questions the ParaManager models ask of parameter definitions and the hidden text holders they
 * read. Written from their callers.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.ParaManager
{
    public static class CommonUtils
    {
        /// <summary>True for Revit's own parameters.</summary>
        public static bool IsBuiltInParameter(Definition definition) =>
            definition is InternalDefinition internalDefinition && internalDefinition.BuiltInParameter != BuiltInParameter.INVALID;

        /// <summary>True for the built-in parameters of reference planes, which a family's parameter lists leave out.</summary>
        public static bool IsReferencePlane(Definition definition) =>
            definition is InternalDefinition internalDefinition && internalDefinition.BuiltInParameter.ToString().Contains("REFERENCE");
    }

    public static class ConstantsData
    {
        public static string Yes() => nameof(Yes);

        public static string No() => nameof(No);
    }

    public static class TextValueHolder
    {
        public static string Text => nameof(Text);
    }
}
