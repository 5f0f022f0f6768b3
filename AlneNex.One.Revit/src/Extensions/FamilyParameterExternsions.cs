/*
 * Converts family parameter values between Revit's internal units and other units, reading the
 * stored value from a given family type and using the parameter's unit id as the conversion
 * target. Both directions return zero and non-measurable data types unchanged and send every
 * measurable data type to UnitUtils, so ConvertToInternalUnits reverses ConvertFromInternalUnits
 * for the same parameter.
 */
using System;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Extensions;

public static class FamilyParameterExternsions
{
    public static string ExtractUnitTypeId(this FamilyParameter familyParameter)
    {
        var unitType = familyParameter.GetDataType().TypeId;
        // Contains is a substring test on the type id string, so the id is returned for the text
        // spec and for any id containing its id; every other data type gives an empty string.
        return unitType.Contains( SpecTypeId.String.Text.TypeId) ? unitType : string.Empty;
    }
    
    /// <summary>
    /// Converts the value from internal units of the Revit application to display units.
    /// </summary>
    /// <param name="familyParameter">The FamilyParameter instance used to retrieve the value.</param>
    /// <param name="familyType">The FamilyType instance to evaluate the value storage bearer.</param>
    /// <returns>The value of the parameter in display units, or 0 if the FamilyParameter does not store a value.</returns>
    public static double ConvertFromInternalUnits(this FamilyParameter familyParameter, FamilyType familyType)
    {
        // A family type that stores no value for this parameter gives null, which becomes 0.
        var value = familyType.AsDouble(familyParameter) ?? 0;
        // Zero returns at once, before the data type is read.
        if(value == 0) return value;
        var unitId = familyParameter.GetDataType();
        value = UnitUtils.IsMeasurableSpec(unitId) ? UnitUtils.ConvertFromInternalUnits(value,  familyParameter.GetUnitTypeId()) : value;
        
        return value;
    }

    /// <summary>
    /// Converts a value to the internal units of the Revit application.
    /// </summary>
    /// <param name="familyParameter">The FamilyParameter instance whose data type is used for the conversion.</param>
    /// <param name="value">The value to be converted.</param>
    /// <returns>The value in internal units.</returns>
    public static double ConvertToInternalUnits(this FamilyParameter familyParameter, double value)
    {
        if(value == 0) return value;
        var unitId = familyParameter.GetDataType(); 
        value = UnitUtils.IsMeasurableSpec(unitId) ?  UnitUtils.ConvertToInternalUnits(value,  familyParameter.GetUnitTypeId()) : value;
       
        return value;
    }

}
