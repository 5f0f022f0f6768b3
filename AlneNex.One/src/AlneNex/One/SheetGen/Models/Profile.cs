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

    /// <summary>
    /// The names the profiles service reads: ProfileName is Name, SavePath is FilePath; a custom
    /// profile is one kept in a file of its own (the default profile has none).
    /// </summary>
    [XmlIgnore]
    public string ProfileName { get => Name; set => Name = value; }

    [XmlIgnore]
    public string SavePath { get => FilePath; set => FilePath = value; }

    public bool IsCustom => !string.IsNullOrEmpty(FilePath);

    /// <summary>
    /// The sheet manager's or the view manager's side of the profile, null when it is the other's.
    /// </summary>
    public SGProfile SGProfile => this as SGProfile;

    public VMProfile VMProfile => this as VMProfile;
}
