// Revit API stand-in (host program): the groups of element types with a document default.
namespace Autodesk.Revit.DB
{
    public enum ElementTypeGroup { None = -1, TextNoteType = 0, ViewTypeSchedule = 50, ViewTypeSheet = 51, ViewType3D = 52, ViewTypeFloorPlan = 53, ViewTypeSection = 55, ViewTypeDrafting = 58, TitleBlock = 60 }
}
