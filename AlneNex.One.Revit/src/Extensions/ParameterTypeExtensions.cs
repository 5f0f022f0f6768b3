/*
 * Parses parameter type strings into ForgeTypeId, classifies definitions and data types as family,
 * invalid or custom types, and gives them spec labels and discipline names. The discipline lookups
 * sort a data type into three cases. Single-line and multi-line text get the general name, and a
 * fixed list of common specs gets the common name. Anything else gets an empty string from
 * GetDiscipline or, from GetAllDiscipline, the discipline that UnitUtils reports for a measurable
 * spec and the common name for any other.
 * DisciplineType.GetNameFor supplies every name, from either a constant or a ForgeTypeId.
 */
using System;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Constants;

namespace AlneNex.One.Revit.Extensions;

    /// <summary>
    /// Provides extension methods for the ForgeTypeId class related to parameter types.
    /// </summary>
    public static class ParameterTypeExtensions
    {
        /// <summary>
        /// Represents a method that parses a parameter type string and returns a ForgeTypeId object.
        /// </summary>
        /// <param name="parameterType">The parameter type string to parse.</param>
        /// <returns>The parsed ForgeTypeId object.</returns>
        public static ForgeTypeId ParseParameterType(this string parameterType) => new(parameterType);

        /// <summary>
        /// Parses the data type of a forge type definition and returns the forge type ID.
        /// </summary>
        /// <param name="definition">The forge type definition.</param>
        /// <returns>The forge type ID of the parsed data type.</returns>
        public static ForgeTypeId ParaseParameterType(this Definition definition) => definition.GetDataType();

        /// <summary>
        /// Checks if the given parameter type is a family type.
        /// </summary>
        /// <param name="parameterType">The parameter type to check.</param>
        /// <returns>True if the parameter type is a family type; otherwise, false.</returns>
        public static bool IsFamilyType(this string parameterType) => parameterType.ParseParameterType().IsFamilyType();

        /// <summary>
        /// Determines if the given definition is of a family type.
        /// </summary>
        /// <param name="definition">The definition to check.</param>
        /// <returns>True if the definition is of a family type; otherwise, false.</returns>
        public static bool IsFamilyType(this Definition definition) => definition.GetDataType().IsFamilyType();

        /// <summary>
        /// Determines whether the specified definition is of an invalid type.
        /// </summary>
        /// <param name="definition">The definition to check.</param>
        /// <returns>True if the definition is of an invalid type; otherwise, false.</returns>
        public static bool IsInvalidType(this Definition definition) => definition.GetDataType() == new ForgeTypeId();

        /// <summary>
        /// Determines whether the specified parameter type is a custom type.
        /// </summary>
        /// <param name="parameterType">The parameter type to check.</param>
        /// <returns>True if the parameter type is a custom type; otherwise, false.</returns>
        public static bool IsCustomType(this string parameterType) => parameterType.ParseParameterType() == new ForgeTypeId("autodesk.spec:custom");

        /// <summary>
        /// Determines if the specified definition is a custom type.
        /// </summary>
        /// <param name="definition">The definition to check.</param>
        /// <returns>True if the specified definition is a custom type; otherwise, false.</returns>
        public static bool IsCustomType(this Definition definition) => definition.GetDataType() == new ForgeTypeId("autodesk.spec:custom");
        
        /// <summary>
        /// Retrieves the discipline associated with the given parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <returns>The discipline associated with the parameter type.</returns>
        public static string GetDiscipline(this ForgeTypeId parameterType)
        {
            // Stays empty for any spec outside both lists, such as Length or Area, so callers get
            // an empty string instead of a discipline.
            var discipline = "";
            // Single-line and multi-line text are matched first and take the general name.
            if (parameterType == SpecTypeId.String.Text || parameterType == SpecTypeId.String.MultilineText)
            {
                discipline = DisciplineType.GetNameFor(Discipline.GeneralName);
            }
            else if (parameterType == SpecTypeId.String.Text || parameterType == SpecTypeId.Boolean.YesNo ||
                     parameterType == SpecTypeId.Int.Integer || parameterType == SpecTypeId.Reference.Material ||
                     parameterType == SpecTypeId.Number || parameterType == SpecTypeId.String.MultilineText ||
                     parameterType == SpecTypeId.String.Text || parameterType == SpecTypeId.AreaForce ||
                     parameterType == SpecTypeId.Mass || parameterType == SpecTypeId.Reference.FillPattern)
            {
                // Reached by Yes/No, Integer, Material, Number, Area Force, Mass and Fill Pattern
                // specs.
                discipline = DisciplineType.GetNameFor(Discipline.CommonName);
            }
            // The result is the general name, the common name, or empty.
            return discipline;

        }
        /// <summary>
        /// Retrieves all disciplines associated with the parameter type.
        /// </summary>
        /// <param name="parameterType">The parameter type.</param>
        /// <returns>The discipline associated with the parameter type.</returns>
        public static string GetAllDiscipline(this ForgeTypeId parameterType)
        {

            // Assigned in every branch below, so no default value is needed.
            string discipline;
            if (parameterType == SpecTypeId.String.Text || parameterType == SpecTypeId.String.MultilineText)
            {
                discipline = DisciplineType.GetNameFor(Discipline.GeneralName);
            }
            else if (parameterType == SpecTypeId.String.Text || parameterType == SpecTypeId.Boolean.YesNo ||
                     parameterType == SpecTypeId.Int.Integer || parameterType == SpecTypeId.Reference.Material ||
                     parameterType == SpecTypeId.Number || parameterType == SpecTypeId.String.MultilineText ||
                     parameterType == SpecTypeId.String.Text || parameterType == SpecTypeId.AreaForce ||
                     parameterType == SpecTypeId.Mass || parameterType == SpecTypeId.Reference.FillPattern || parameterType.IsFamilyType())
            {
                // The same list as GetDiscipline plus any family-type data type, that is, a
                // category id, which also gets the common name.
                discipline = DisciplineType.GetNameFor(Discipline.CommonName);
            }
            else if (!UnitUtils.IsMeasurableSpec(parameterType))
            {
                discipline = DisciplineType.GetNameFor(Discipline.CommonName);
            }
            else
            {
                // Every other measurable spec asks UnitUtils for its discipline id and names that; Length
                // gets the discipline UnitUtils reports for it, where GetDiscipline would give an
                // empty string.
                discipline = DisciplineType.GetNameFor(UnitUtils.GetDiscipline(parameterType));
            }

            return discipline;
        }
        
        /// <summary>
        /// Retrieves the labels for a spec of the forge type definition as a string.
        /// </summary>
        /// <param name="definition">The forge type definition.</param>
        /// <returns>The labels for a spec of the forge type definition.</returns>
        public static string GetTypeAsString(this Definition definition) => LabelUtils.GetLabelForSpec(definition.GetDataType());
        
        /// Method to convert ForgeTypeId parameterType to string
        public static string GetTypeAsString(this ForgeTypeId parameterType) => LabelUtils.GetLabelForSpec(parameterType);

        /// <summary>
        /// Passes the data type itself to GetNameFor without first resolving its discipline, as
        /// GetAllDiscipline does.
        /// </summary>
        public static string GetDisciplineAsString(this ForgeTypeId parameterType) => DisciplineType.GetNameFor(parameterType);

        /// <summary>
        /// Gives the same result as GetTypeAsString for a definition: the spec's label from
        /// LabelUtils.
        /// </summary>
        public static string GetTypeToString(this Definition definition) => LabelUtils.GetLabelForSpec(definition.GetDataType());
        
    }
