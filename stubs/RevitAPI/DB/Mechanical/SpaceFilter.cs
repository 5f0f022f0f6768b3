// Revit API stand-in (host program): passes spaces.
namespace Autodesk.Revit.DB.Mechanical
{
    public class SpaceFilter : ElementSlowFilter
    {
        public SpaceFilter() { }
        public SpaceFilter(bool inverted) { Inverted = inverted; }
        protected override bool Test(Element element) => element is Space;
    }
}
