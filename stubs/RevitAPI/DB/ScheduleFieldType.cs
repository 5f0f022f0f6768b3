// Revit API stand-in (host program): where a schedule field's value comes from.
namespace Autodesk.Revit.DB
{
    public enum ScheduleFieldType { Instance = 0, ElementType = 1, Count = 2, ViewBased = 3, Formula = 4, Percentage = 5, Room = 6, FromRoom = 7, ToRoom = 8, ProjectInfo = 9, Material = 10, MaterialQuantity = 11, RevitLinkInstance = 12, RevitLinkType = 13, StructuralMaterial = 14, Space = 15, Analytical = 16 }
}
