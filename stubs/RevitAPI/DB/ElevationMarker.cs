// Revit API stand-in (host program): an elevation marker holding up to four elevations, one per side.
// As in Revit, an unrotated marker's index 0 looks west, 1 north, 2 east and 3 south.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElevationMarker : Element
    {
        private static readonly XYZ[] LookDirections = { -XYZ.BasisX, XYZ.BasisY, XYZ.BasisX, -XYZ.BasisY };
        private readonly Dictionary<int, ElementId> views = new Dictionary<int, ElementId>();

        public int MaximumViewCount => 4;
        public int CurrentViewCount => views.Count;
        public bool HasElevations() => views.Count > 0;
        public bool IsAvailableIndex(int index) => index >= 0 && index < MaximumViewCount && !views.ContainsKey(index);
        public ElementId GetViewId(int index) => views.TryGetValue(index, out var id) ? id : ElementId.InvalidElementId;

        public static ElevationMarker CreateElevationMarker(Document document, ElementId viewFamilyTypeId, XYZ origin, int initialViewScale)
        {
            document.EnsureModifiable();
            return document.Add(new ElevationMarker { TypeId = viewFamilyTypeId, Location = new LocationPoint(origin), Category = Category.GetCategory(document, BuiltInCategory.OST_Elev) });
        }

        public ViewSection CreateElevation(Document document, ElementId viewPlanId, int index)
        {
            if (!(document.GetElement(viewPlanId) is ViewPlan)) throw new Exceptions.ArgumentException("The view is not a plan view.");
            if (!IsAvailableIndex(index)) throw new Exceptions.ArgumentException("The index is not available on the marker.");
            var look = LookDirections[index];
            var view = document.Add(new ViewSection
            {
                ViewType = ViewType.Elevation, TypeId = TypeId, Name = "Elevation " + (index + 1),
                Origin = (Location as LocationPoint)?.Point ?? XYZ.Zero, ViewDirection = -look, UpDirection = XYZ.BasisZ, RightDirection = look.CrossProduct(XYZ.BasisZ),
                Category = Category.GetCategory(document, BuiltInCategory.OST_Views)
            });
            views[index] = view.Id;
            return view;
        }
    }
}
