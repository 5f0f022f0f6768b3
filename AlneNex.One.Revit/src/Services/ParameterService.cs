/*
 * Turns a Revit parameter's value into text and parses user text back into a number, using the
 * owning document's unit settings. GetValueAsString dispatches on the storage type and hands
 * doubles to GetDoubleAsString. IsValidValue and ParseValue both go through
 * UnitFormatUtils.TryParse, and only for length specs. Each method catches exceptions from the API
 * calls and logs them through the optional logger. It then falls back to a default: the raw
 * number, false or 0. The only exception is ParseValue, which rethrows when throwOnError is set.
 */
using System;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Services;

public class ParameterService
{
    /// <summary>
    /// Retrieves the value of a parameter as a string representation.
    /// </summary>
    /// <param name="param">The parameter to retrieve the value from.</param>
    /// <returns>
    /// A string representation of the parameter's value, or an empty string if the parameter is null
    /// or its value is not set. The string format depends on the storage type
    /// (e.g., double, integer, string, or ElementId).
    /// </returns>
    /// <remarks>
    /// Handles different storage types:
    /// StorageType.Double - formats the value with the document units
    /// StorageType.Integer - returns the value string for specific built-in parameters, otherwise the integer as string
    /// StorageType.String - returns as is
    /// StorageType.ElementId - returns the value string
    /// </remarks>
    public static string GetValueAsString(Parameter? param, Commons.Interfaces.ICustomLogger? customLogger) {
        // The empty string is also the result for any storage type the switch does not handle,
        // such as None.
        string sValue = "";

        if (param is null) {
            return sValue;
        }

        switch (param.StorageType) {
            case StorageType.Double:
                sValue = GetDoubleAsString(param, customLogger);
                break;
            case StorageType.Integer:
                // Only for these two fixed parameter ids is the display string used; every other
                // integer parameter is printed as its raw number.
                if (param.Id.Value == -1002053 || param.Id.Value == -1005169) {
                    sValue = param.AsValueString();
                } else {
                    sValue = param.AsInteger().ToString();
                }
                break;
            case StorageType.String:
                sValue = param.AsString();
                break;
            case StorageType.ElementId:
                sValue = param.AsValueString();
                break;
            default:
                break;
        }

        return sValue;
    }

    /// <summary>
    /// Converts a parameter value to its string representation based on the parameter's unit type and document units.
    /// </summary>
    /// <param name="param">The parameter to convert.</param>
    /// <param name="customLogger">Optional logger for tracking conversion issues.</param>
    /// <returns>
    /// The formatted string representation of the parameter value.
    /// For length parameters, the value is formatted according to the document's unit settings.
    /// If the value cannot be formatted with units, returns the raw double value.
    /// </returns>
    public static string GetDoubleAsString(Parameter param, Commons.Interfaces.ICustomLogger? customLogger) {
        // Starting at 0 means the fallback returns "0" if AsDouble itself throws.
        double value = 0;
        try {
            value = param.AsDouble();
            var doc = param.Element.Document;
            var unitTypeId = param.Definition.GetDataType();
            // Zero values and non-length specs skip formatting and fall through to
            // value.ToString(), which gives the internal number; for example, a length of 0 yields
            // "0" rather than a unit-formatted string.
            if (value != 0 && unitTypeId == SpecTypeId.Length) {
                return UnitFormatUtils.Format(doc.GetUnits(), unitTypeId, value, true);
            }
        } catch (Exception ex) {
            customLogger?.Error(ex);
        }
        // double.ToString uses the current culture, so the decimal separator follows the machine's
        // settings rather than the document units.
        return value.ToString();
    }

    /// <summary>
    /// Determines whether the specified text can be parsed into a valid double value for the given parameter.
    /// </summary>
    /// <param name="param">The parameter whose data type will be used for parsing.</param>
    /// <param name="value">The text to parse into a double value.</param>
    /// <param name="customLogger">An optional logger for recording errors during parsing.</param>
    /// <returns>
    /// true if the text can be successfully parsed into a valid double value; otherwise, false.
    /// </returns>
    public static bool IsValidValue(Parameter param, string value, Commons.Interfaces.ICustomLogger customLogger) {
        try {
            var doc = param.Element.Document;
            var unitTypeId = param.Definition.GetDataType();
            // Only length specs are checked; any other data type returns false, even for text such
            // as "12".
            if (unitTypeId == SpecTypeId.Length) {
                return UnitFormatUtils.TryParse(doc.GetUnits(), unitTypeId, value, out _);
            }
        } catch (Exception ex) {
            customLogger?.Error(ex);
        }
        return false;
    }

    /// <summary>
    /// Parses a string value into a double based on the parameter's data type.
    /// </summary>
    /// <param name="param">The parameter whose data type will be used for parsing.</param>
    /// <param name="value">The string value to parse.</param>
    /// <param name="customLogger">Optional logger for logging parsing errors.</param>
    /// <returns>
    /// The parsed double value if successful; otherwise, 0.
    /// </returns>
    /// <remarks>
    /// For length parameters, the value is parsed according to the document's unit settings.
    /// For other parameter types, returns 0.
    /// </remarks>
    public static double ParseValue(Parameter param, string value, Commons.Interfaces.ICustomLogger? customLogger, bool throwOnError = false) {
        try {
            var doc = param.Element.Document;
            var unitTypeId = param.Definition.GetDataType();
            // The parsed value comes back in Revit's internal units, not in the display units the
            // text was written in.
            if (unitTypeId == SpecTypeId.Length) {
                if (UnitFormatUtils.TryParse(doc.GetUnits(), unitTypeId, value, out double parsedValue)) {
                    return parsedValue;
                }
            }
        } catch (Exception ex) {
            customLogger?.Error(ex);
            // Only exceptions from the API calls are rethrown; text that fails to parse, or a
            // non-length spec, still returns 0, so 0 cannot tell a parsed zero from a failure.
            if (throwOnError) {
                throw;
            }
        }
        return 0;
    }
}
