/*
 * Plain struct of the values naming a container: document, element id, category id, family name
 * and type name.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.ContainsFeature.Models
{
    public struct ContainerKey
    {
        public Document Document { get; set; }

        public long Id { get; set; }

        public long CategoryId { get; set; }

        public string FamilyName { get; set; }

        public string TypeName { get; set; }
    }
}
