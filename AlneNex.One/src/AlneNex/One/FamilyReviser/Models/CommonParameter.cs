/*
 * Describes a parameter by name, built-in identifier and storage type, and tests for numeric
 * storage and for the two names counted as the default choice.
 */
using Autodesk.Revit.DB;
using System;

namespace AlneNex.One.FamilyReviser.Models;

[Serializable]
public class CommonParameter
{
    public CommonParameter()
    {
        // Starts as INVALID, so a new instance does not point at a real built-in parameter.
        this.BuiltInParameter = BuiltInParameter.INVALID;
    }

    public string Name { get; set; }

    public BuiltInParameter BuiltInParameter { get; set; }
    public StorageType StorageType { get; set; }

    public bool IsNumber() => this.StorageType is StorageType.Integer or StorageType.Double;

    public bool IsDefault() => this.Name is "(none)" or "Common-AngleNone";
}
