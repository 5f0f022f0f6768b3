// Revit API stand-in (host program): the definition of a parameter in a document.
namespace Autodesk.Revit.DB
{
    public class InternalDefinition : Definition
    {
        public InternalDefinition(string name, ForgeTypeId dataType) : base(name, dataType) { }
        public BuiltInParameter BuiltInParameter { get; set; } = BuiltInParameter.INVALID;
        public ElementId Id { get; set; } = ElementId.InvalidElementId;
        public bool VariesAcrossGroups { get; set; }
        public bool Visible { get; set; } = true;
        public ForgeTypeId GetParameterTypeId() => new ForgeTypeId(BuiltInParameter == BuiltInParameter.INVALID ? string.Empty : BuiltInParameter.ToString());
        public void SetAllowVaryBetweenGroups(Document document, bool allowVaryBetweenGroups) { VariesAcrossGroups = allowVaryBetweenGroups; }
    }
}
