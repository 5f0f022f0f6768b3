// Revit API stand-in (host program): passes rooms.
namespace Autodesk.Revit.DB.Architecture
{
    public class RoomFilter : ElementSlowFilter
    {
        public RoomFilter() { }
        public RoomFilter(bool inverted) { Inverted = inverted; }
        protected override bool Test(Element element) => element is Room;
    }
}
