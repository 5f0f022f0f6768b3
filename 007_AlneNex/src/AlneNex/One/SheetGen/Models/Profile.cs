/*
 * Base for saved user profiles written to XML; the XmlInclude list tells the serializer which
 * derived and parameter types may appear when a Profile is written or read.
 */
using System;
using System.Windows.Controls;
using System.Xml.Serialization;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetGen.Models;

[Serializable]
[XmlInclude(typeof(ParameterIntegerValue))]
[XmlInclude(typeof(RevisionParameter))]
[XmlInclude(typeof(SelectionParameter))]
[XmlInclude(typeof(ParameterStringValue))]
[XmlInclude(typeof(ParameterIdValue))]
[XmlInclude(typeof(ParameterModel))]
[XmlInclude(typeof(VMProfile))]
[XmlInclude(typeof(SGProfile))]
public abstract class Profile
{
    public Profile()
    {
        // New profiles start valid until something marks them otherwise.
        IsValid = true;
    }
    public virtual string Name
    {
        get; set;
    }

    public virtual bool IsValid
    {
        get; set;
    }
    public virtual string FilePath
    {
        get; set;
    }
    public bool IsSelected
    {
        get; set;
    }
}
