/*
 * Project parameter model that adds the ids of the categories it is bound to and a unique id
 * string; the Definition constructor leaves all setup to ParameterBase.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace AlneNex.One.ParaManager.Core.Models;

public class ProjectParameterInfo : ParameterBase
{
    private List<int> _categories;
    private string _uniqueId;

    public ProjectParameterInfo()
    {
    }

    public ProjectParameterInfo(Definition definition) : base(definition)
    {
    }

    public List<int> Categories
    {
        get => _categories;
        set => _categories = value;
    }

    public string UniqueId
    {
        get => _uniqueId;
        set => _uniqueId = value;
    }
}
