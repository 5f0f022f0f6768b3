/*
 * Profile kind that keeps view manager parameters as a list of lists of selection parameters,
 * overriding the base properties without adding behavior and registering the parameter types for
 * XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace AlneNex.One.SheetGen.Models;

[Serializable]
[XmlInclude(typeof(ParameterIntegerValue))]
[XmlInclude(typeof(RevisionParameter))]
[XmlInclude(typeof(ParameterModel))]
[XmlInclude(typeof(ParameterStringValue))]
[XmlInclude(typeof(ParameterIdValue))]
[XmlInclude(typeof(SelectionParameter))]
public class VMProfile : Profile
{
    public VMProfile()
    {
        IsValid = true;
    }

    public override string Name
    {
        get; set;
    }
    public override bool IsValid
    {
        get; set;
    }

    public override string FilePath
    {
        get; set;
    }
    /// <summary>
    /// Null until assigned, since no constructor sets it.
    /// </summary>
    public List<List<SelectionParameter>> ViewManagerParameters
    {
        get; set;
    }
}
