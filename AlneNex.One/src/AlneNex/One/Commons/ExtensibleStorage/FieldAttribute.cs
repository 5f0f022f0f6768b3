/*
 * Marks a property with documentation text and a unit type for a stored field.
 */
namespace AlneNex.One.Commons.ExtensibleStorage;

using System;
using Autodesk.Revit.DB;

/// <summary>
/// Represents an attribute that specifies the documentation and unit type for a field.
/// </summary>
[AttributeUsage (AttributeTargets.Property)]
public class FieldAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FieldAttribute"/> class.
    /// </summary>
    public FieldAttribute ()
    {
        // A property without an explicit unit is treated as plain text. Setting UnitType in the
        // attribute usage overrides this default.
        this.UnitType = SpecTypeId.String.Text;
    }

    /// <summary>
    /// Gets or sets the documentation for the field.
    /// </summary>
    public string Documentation { get; set; }

    /// <summary>
    /// Gets or sets the unit type for the field.
    /// </summary>
    public ForgeTypeId UnitType { get; set; }
}
