/*
 * Defines an abstract parameter base that serializes to XML, with the selection and revision
 * subtypes declared to the serializer. It also defines a counter parameter that adds a starting
 * number held as text.
 */
using System;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
namespace AlneNex.One.SheetGen.Models;

[XmlInclude(typeof(SelectionParameter))]
[XmlInclude(typeof(RevisionParameter))]
[Serializable]
public abstract class BaseParameter : ModelBase, IEquatable<BaseParameter>
{
    public string Name { get; set; }

    /// <summary>
    /// Two parameters are equal when their Name strings match ordinally; all other fields are
    /// ignored, and a null argument throws NullReferenceException.
    /// </summary>
    public bool Equals(BaseParameter parameter)
    {
        if (Name == parameter.Name) return true;
        return false;
    }
}

public class CounterParameter : SelectionParameter
{
    public string StartingNumber { get; set; }

    /// <summary>
    /// The starting number as a number; text that is not one counts as 0.
    /// </summary>
    public int Start => int.TryParse(StartingNumber, out var start) ? start : 0;

    /// <summary>
    /// The width numbers are padded to: the length of the starting number as typed, so "005" gives
    /// three digits.
    /// </summary>
    public int Digits => StartingNumber?.Trim().Length ?? 0;
}
