// Revit API stand-in (host program): one folder of the project browser path of an element.
namespace Autodesk.Revit.DB
{
    public class FolderItemInfo : APIObject
    {
        public FolderItemInfo(ElementId elementId, string folderName) { ElementId = elementId; Name = folderName; }
        public ElementId ElementId { get; }
        public string Name { get; }
    }
}
