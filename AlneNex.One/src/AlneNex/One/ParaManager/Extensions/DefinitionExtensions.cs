/*
 * Questions the nested family models and the family window ask of a Revit parameter definition,
 * and the name of the group that the "add a parameter" entries of an association list sit under
 * (a hidden text: the member gives its own name). Written from their
 * callers.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.ParaManager.Extensions
{
    public static class Constants
    {
        public const string AddParameter = nameof(AddParameter);
    }

    public static class DefinitionExtensions
    {
        /// <summary>True when the definition has no valid element id (an internal definition not bound to a parameter element).</summary>
        public static bool IsParameterHasInvalidId(this Definition definition) =>
            definition is InternalDefinition internalDefinition
            && internalDefinition.BuiltInParameter == BuiltInParameter.INVALID
            && internalDefinition.Id == ElementId.InvalidElementId;

        /// <summary>True for Revit's own parameters, which a family parameter cannot be associated with here.</summary>
        public static bool IsBultinInstanceParameter(this Definition definition) =>
            definition is InternalDefinition internalDefinition && internalDefinition.BuiltInParameter != BuiltInParameter.INVALID;

        /// <summary>The label of the definition's data type, such as "Length".</summary>
        public static string GetParameterTypeName(this Definition definition) => LabelUtils.GetLabelForSpec(definition.GetDataType());

        /// <summary>The label of the group the definition is under.</summary>
        public static string GetParameterGroupName(this Definition definition) => LabelUtils.GetLabelForGroup(definition.GetGroupTypeId());

        /// <summary>Left out of the family window's rows: an internal definition not bound to a parameter element.</summary>
        public static bool IsExcluded(this Definition definition) => definition.IsParameterHasInvalidId();

        /// <summary>A family type parameter: its data type is a category.</summary>
        public static bool IsFamilyTypeParameter(this Definition definition) => Category.IsBuiltInCategory(definition.GetDataType());

        /// <summary>A parameter whose value is of a category (its data type is a category).</summary>
        public static bool IsCategoryParameter(this Definition definition) => Category.IsBuiltInCategory(definition.GetDataType());
    }
}
