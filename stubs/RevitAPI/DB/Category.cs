// Revit API stand-in (host program): an element category.
namespace Autodesk.Revit.DB
{
    public class Category : APIObject
    {
        public ElementId Id { get; set; } = ElementId.InvalidElementId;
        public string Name { get; set; } = string.Empty;
    }
}
