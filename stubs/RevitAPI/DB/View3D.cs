// Revit API stand-in (host program): a 3D view with its section box.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class View3D : View
    {
        private BoundingBoxXYZ sectionBox;
        public View3D() : base(ViewType.ThreeD) { }
        public bool IsPerspective { get; set; }
        public bool IsLocked { get; set; }
        public bool IsSectionBoxActive { get => sectionBox != null && sectionBox.Enabled; set { if (value) sectionBox ??= new BoundingBoxXYZ(); else sectionBox = null; } }

        public BoundingBoxXYZ GetSectionBox() => sectionBox == null ? new BoundingBoxXYZ { Enabled = false } : new BoundingBoxXYZ { Min = sectionBox.Min, Max = sectionBox.Max, Transform = new Transform(sectionBox.Transform), Enabled = true };
        public void SetSectionBox(BoundingBoxXYZ boundingBox) =>
            sectionBox = boundingBox == null ? null : new BoundingBoxXYZ { Min = boundingBox.Min, Max = boundingBox.Max, Transform = new Transform(boundingBox.Transform), Enabled = true };

        public ViewOrientation3D GetOrientation() => new ViewOrientation3D(Origin, UpDirection, ViewDirection.Negate());
        public void SetOrientation(ViewOrientation3D orientation) { Origin = orientation.EyePosition; UpDirection = orientation.UpDirection; ViewDirection = orientation.ForwardDirection.Negate(); }
        public void SaveOrientationAndLock() { IsLocked = true; }
        public void Unlock() { IsLocked = false; }

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId) =>
            document.Add(new View3D { Name = "{3D} " + (document.AllElements.OfType<View3D>().Count() + 1), TypeId = viewFamilyTypeId, Category = Category.GetCategory(document, BuiltInCategory.OST_Views) });
        public static View3D CreatePerspective(Document document, ElementId viewFamilyTypeId)
        {
            var v = CreateIsometric(document, viewFamilyTypeId);
            v.IsPerspective = true;
            return v;
        }
    }
}
