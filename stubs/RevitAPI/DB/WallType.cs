// Revit API stand-in (host program): a type of walls.
namespace Autodesk.Revit.DB
{
    public class WallType : HostObjAttributes
    {
        public WallKind Kind { get; set; } = WallKind.Basic;
        public double Width { get; set; }
    }

    public enum WallKind { Unknown = -1, Basic = 0, Curtain = 1, Stacked = 2 }
}
