// Revit API stand-in (host program): passes areas.
namespace Autodesk.Revit.DB
{
    public class AreaFilter : ElementSlowFilter
    {
        public AreaFilter() { }
        public AreaFilter(bool inverted) { Inverted = inverted; }
        protected override bool Test(Element element) => element is Area;
    }
}
