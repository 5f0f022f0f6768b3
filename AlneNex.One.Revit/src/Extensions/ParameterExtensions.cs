/*
 * Holds UnitOption, the settings that FormatOptionsExtensions.GetFormatString turns into a number
 * format string, along with helpers on Parameter and Definition. The helpers read a definition's
 * data type and group and compare them with known spec and group ids or with another definition.
 * They turn types and groups into labels through LabelUtils, and they convert parameter values to
 * and from internal units the same way the family parameter helpers do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Constants;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Revit.Extensions;

    /// <summary>
    /// Plain settings with no validation; UnitSymbol is compared literally by IsFeet and IsInch and
    /// written into the format string.
    /// </summary>
    public class UnitOption()
    {
        public string UnitSymbol { get; set; }

        public bool UseDigitGrouping { get; set; }

        /// <summary>
        /// Zero or less means GetFormatString emits no decimal part.
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// When true, GetFormatString returns an empty string whatever the other settings are.
        /// </summary>
        public bool IsMeasurableSpec { get; set; }

        public bool RemoveUnitSymbol { get; set; }

        /// <summary>
        /// Read by GetFormatString only when the symbol is not the inch mark.
        /// </summary>
        public bool IsFeetAndFractional { get; set; }

        public bool IsFeet()
        {
            // Exact match against a single apostrophe, so a symbol such as ft gives false.
            return UnitSymbol == "'";
        }

        public bool IsInch()
        {
            return UnitSymbol == "\"";
        }
    }

    public static class ParameterExtensions
    {
        /// <summary>
        /// Extracts the data type ID from a parameter if it contains the text spec ID.
        /// </summary>
        /// <param name="p">The parameter to extract the data type ID from.</param>
        /// <returns>The data type ID if it contains the text spec ID; otherwise, an empty string.</returns>
        public static string ExtractUnitTypeId(this Parameter p, ICustomLogger? logger = null)
        {
            // Any exception from GetDataType or the string test goes to the optional logger and is
            // swallowed, and the method falls through to an empty string.
            try {
                var unitType = p.Definition.GetDataType().TypeId;
                return unitType.Contains(SpecTypeId.String.Text.TypeId) ? unitType : string.Empty;
            }
            catch (Exception ex)
            {
                logger?.LogError(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether the specified parameter ID is a built-in parameter.
        /// </summary>
        /// <param name="parameterId">The parameter ID to check.</param>
        /// <returns>True if the parameter ID is a built-in parameter; otherwise, false.</returns>
        public static bool IsBuiltInParameter(this int parameterId)
        {
            // Scans every BuiltInParameter value on each call, widening the int to long; true when
            // any defined member has exactly that number.
            return ((IEnumerable<BuiltInParameter>)Enum.GetValues(typeof(BuiltInParameter))).Any(e => (long)e == parameterId);
        }

        /// <summary>
        /// Determines whether the specified parameter ID is a built-in parameter.
        /// </summary>
        /// <param name="parameterId">The parameter ID to check.</param>
        /// <returns>True if the parameter ID is a built-in parameter; otherwise, false.</returns>
        public static bool IsBuiltInParameter(this long parameterId)
        {
            // Same scan as the int overload, with no widening needed.
            return ((IEnumerable<BuiltInParameter>)Enum.GetValues(typeof(BuiltInParameter))).Any(e => (long)e == parameterId);
        }
        // Definition types
        
        public static bool IsFillPattern(this Definition definition) => definition.GetDataType() == SpecTypeId.Reference.FillPattern;

        public static bool IsBoolean(this Definition definition) => definition.GetDataType() == SpecTypeId.Boolean.YesNo;

        public static bool IsMaterial(this Definition definition) => definition.GetDataType() == SpecTypeId.Reference.Material;

        /// <summary>
        /// True when the data type id is a category id, which is how family-type parameters are
        /// typed.
        /// </summary>
        public static bool IsFamilyAndType(this Definition definition) => definition.GetDataType().IsFamilyType();

        /// <summary>
        /// Compares data type ids, so two definitions with the same spec match whatever their names
        /// or groups.
        /// </summary>
        public static bool HasEqualParameterType(this Definition p, Definition q) => p.GetDataType() == q.GetDataType();

        /// <summary>
        /// Only these seven exact, case-sensitive names are recognized; any other string returns
        /// false.
        /// </summary>
        public static bool CheckParameterType(this Definition p, string parameterType) => parameterType switch
        {
            "Length" => p.GetDataType() == SpecTypeId.Length,
            "Angle" => p.GetDataType() == SpecTypeId.Angle,
            "Slope" => p.GetDataType() == SpecTypeId.Slope,
            "Number" => p.GetDataType() == SpecTypeId.Number,
            "Text" => p.GetDataType() == SpecTypeId.String.Text,
            "Material" => p.GetDataType() == SpecTypeId.Reference.Material,
            "Integer" => p.GetDataType() == SpecTypeId.Int.Integer,
            _ => false
        };

        public static string GetLabelForSpec(this ForgeTypeId parameterType) => LabelUtils.GetLabelForSpec(parameterType);

        public static string GetLabelForSpec(this Definition definition) => LabelUtils.GetLabelForSpec(definition.GetDataType());

        public static bool IsMaterialParameterGroup(this Definition definition) => definition.GetGroupTypeId() == GroupTypeId.Materials;

        // Group Types
        public static string? BuiltInParameterGroupAsString(this Definition definition)
        {
            // A null group gives null; otherwise the raw type id string, which
            // AsBuiltInParameterGroup turns back into a ForgeTypeId.
            var group = definition.GetGroupTypeId();

            return group switch
            {
                null => null,
                _ => group.TypeId
            };
        }

        public static bool HasSameGroup(this Definition p, Definition q) => p.GetGroupTypeId() == q.GetGroupTypeId();

        public static string BuiltInParameterGroupDisplayValue(this Definition definition) => LabelUtils.GetLabelForGroup(definition.GetGroupTypeId());

        /// <summary>
        /// Accepts the string form produced by BuiltInParameterGroupAsString.
        /// </summary>
        public static string BuiltInParameterGroupDisplayValue(this string parameterGroup) => LabelUtils.GetLabelForGroup(parameterGroup.AsBuiltInParameterGroup());

        public static ForgeTypeId AsBuiltInParameterGroup(this string parameterGroup) => new ForgeTypeId(parameterGroup);

        public static double ConvertFromInternalUnits(this Parameter parameter)
        {
            var internalValue = parameter.AsDouble();
            // Zero returns before the data type is read.
            if (internalValue == 0) return internalValue;
            var unitId = parameter.Definition.GetDataType();
            // Non-measurable data types come back unconverted; measurable ones go to UnitUtils with
            // the parameter's unit id.
            if (UnitUtils.IsMeasurableSpec(unitId))
            {
                return UnitUtils.ConvertFromInternalUnits(internalValue, parameter.GetUnitTypeId());
            }

            return internalValue;
        }

        public static double ConvertToInternalUnits(this Parameter parameter, double value)
        {
            // Mirrors ConvertFromInternalUnits: zero and non-measurable data types pass through unchanged.
            if (value == 0) return value;
            var unitId = parameter.Definition.GetDataType();
            if (UnitUtils.IsMeasurableSpec(unitId))
            {
                 return UnitUtils.ConvertToInternalUnits(value, parameter.GetUnitTypeId());
            }

            return value;
        }
    }
