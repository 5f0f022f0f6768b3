/*
 * Pairs a profile name with its file path; the empty constructor lets XmlSerializer create it.
 */
using System;
using System.Xml.Serialization;

namespace AlneNex.One.SheetGen.Models;

[Serializable]
public class ProfileMap
{
    public ProfileMap()
    {
    }

    public string Name
    {
        get; set;
    }
    public string FilePath
    {
        get; set;
    }

    /// <summary>
    /// The names the profiles service reads: ProfileName is Name, ProfilePath is FilePath.
    /// </summary>
    [XmlIgnore]
    public string ProfileName { get => Name; set => Name = value; }

    [XmlIgnore]
    public string ProfilePath { get => FilePath; set => FilePath = value; }

}
