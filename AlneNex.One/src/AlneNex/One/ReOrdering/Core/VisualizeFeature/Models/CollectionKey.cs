/*
 * Value-type key for one parameter value on elements; with default struct equality, two keys match
 * only when all seven properties are equal.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;

public struct CollectionKey
{
    public string ParameterValue { get; set; }
    public double DoubleValue { get; set; }
    public string ParameterName { get; set; }
    public StorageType ParameterType { get; set; }
    public int CategoryId { get; set; }
    public string FamilyName { get; set; }
    public string TypeName { get; set; }
}
