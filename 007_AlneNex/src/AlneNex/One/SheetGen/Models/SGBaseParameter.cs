/*
 * Defines an abstract parameter base that serializes to XML, with the selection and revision
 * subtypes declared to the serializer. It also defines a counter parameter that adds a starting
 * number held as text.
 */
using System;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Revit.Managers;
using AlneNex.One.SheetGen.Comparers;
using AlneNex.One.SheetGen.Extensions;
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
}
