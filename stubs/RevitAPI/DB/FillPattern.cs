// Revit API stand-in (host program): a fill pattern's definition.
namespace Autodesk.Revit.DB
{
    public class FillPattern : APIObject
    {
        public FillPattern() { }
        public FillPattern(string name, FillPatternTarget target, FillPatternHostOrientation hostOrientation) { Name = name; Target = target; }
        public string Name { get; set; } = string.Empty;
        public FillPatternTarget Target { get; set; } = FillPatternTarget.Drafting;
        public bool IsSolidFill { get; set; }
    }

    public enum FillPatternHostOrientation { ToView = 0, ToHost = 1, AlignToHost = 2 }
}
