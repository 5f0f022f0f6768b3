// Revit API stand-in (host program): options of SpatialElement.GetBoundarySegments.
namespace Autodesk.Revit.DB
{
    public class SpatialElementBoundaryOptions : APIObject
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; } = SpatialElementBoundaryLocation.Finish;
        public bool StoreFreeBoundaryFaces { get; set; }
    }

    public enum SpatialElementBoundaryLocation { Finish = 0, Center = 1, CoreBoundary = 2, CoreCenter = 3 }
}
