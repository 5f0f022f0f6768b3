// Revit API stand-in (host program): an area of an area plan.
namespace Autodesk.Revit.DB
{
    public class Area : SpatialElement
    {
        public bool IsGrossInterior { get; set; }
    }
}
