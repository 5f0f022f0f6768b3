/*
 * Copies a Revit parameter's id value and definition name, and keeps the Parameter itself for
 * later reads.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.ContainsFeature.Models;

public class ParameterInfo
{
    public ParameterInfo(Parameter parameter)
    {
        Id = parameter.Id.Value;
        Name = parameter.Definition.Name;
        Param = parameter;
    }
    public long Id { get; set; }
    public string Name { get; set; }
    public Parameter Param { get; set; }
}
