// Revit API stand-in (host program): a plan view of a level.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewPlan : View
    {
        public ViewPlan() : base(ViewType.FloorPlan) { }
        public PlanViewRange GetViewRange() => new PlanViewRange();
        public void SetViewRange(PlanViewRange viewRange) { }
        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            var level = document.GetElement(levelId) as Level;
            var type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            var viewType = type?.ViewFamily == ViewFamily.CeilingPlan ? ViewType.CeilingPlan : type?.ViewFamily == ViewFamily.AreaPlan ? ViewType.AreaPlan : ViewType.FloorPlan;
            return document.Add(new ViewPlan { ViewType = viewType, GenLevel = level, LevelId = levelId, Name = level?.Name ?? "Plan", TypeId = viewFamilyTypeId, Category = Category.GetCategory(document, BuiltInCategory.OST_Views) });
        }
    }
}
