// Revit API stand-in (host program): a folder of the project browser: the grouping parameter and its value.
namespace Autodesk.Revit.DB
{
    public class FolderItemInfo : APIObject
    {
        public FolderItemInfo(ElementId elementId, string name) { ElementId = elementId; Name = name; }
        public ElementId ElementId { get; }
        public string Name { get; }
    }
}
