// Revit API stand-in (host program): a level with its elevation (feet).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        public double Elevation { get; set; }
        public double ProjectElevation => Elevation;
        public static Level Create(Document document, double elevation) =>
            document.Add(new Level { Elevation = elevation, Name = "Level " + (document.AllElements.OfType<Level>().Count() + 1), Category = Category.GetCategory(document, BuiltInCategory.OST_Levels) });
        public ElementId FindAssociatedPlanViewId() => Document?.AllElements.OfType<ViewPlan>().FirstOrDefault(v => v.GenLevel == this && !v.IsTemplate)?.Id ?? ElementId.InvalidElementId;
    }
}
