/*
 * Value type carrying the parameter value, its numeric form, parameter name, storage type,
 * category id, family and type names that identify one element group.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    public struct CollectionKey
    {
        public string ParameterValue { get; set; }

        public double DoubleValue { get; set; }

        public string ParameterName { get; set; }

        public StorageType ParameterType { get; set; }

        public long CategoryId { get; set; }

        public string FamilyName { get; set; }

        public string TypeName { get; set; }
    }
}
