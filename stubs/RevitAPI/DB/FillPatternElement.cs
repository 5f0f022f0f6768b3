// Revit API stand-in (host program): the element of a fill pattern.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FillPatternElement : Element
    {
        private FillPattern pattern = new FillPattern();
        public FillPattern GetFillPattern() => pattern;
        public void SetFillPattern(FillPattern fillPattern) { pattern = fillPattern; Name = fillPattern.Name; }
        public static FillPatternElement GetFillPatternElementByName(Document document, FillPatternTarget target, string name) =>
            document.AllElements.OfType<FillPatternElement>().FirstOrDefault(f => f.Name == name && f.pattern.Target == target);
        public static FillPatternElement Create(Document document, FillPattern fillPattern)
        {
            var element = new FillPatternElement();
            element.SetFillPattern(fillPattern);
            return document.Add(element);
        }
    }
}
