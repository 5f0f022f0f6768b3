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

}
