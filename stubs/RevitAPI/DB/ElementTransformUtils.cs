// Revit API stand-in (host program): moves, rotates and copies elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            document.EnsureModifiable();
            var e = document.GetElement(elementToMove);
            if (e is Viewport vp) { vp.SetBoxCenter(vp.GetBoxCenter() + translation); return; }
            if (e is ScheduleSheetInstance s) { s.Point = s.Point + translation; return; }
            var old = e?.Location;
            if (old is LocationPoint lp) { var before = lp.Point; lp.Move(translation); document.RecordUndo(() => lp.Point = before); }
            else if (old is LocationCurve lc) { var before = lc.Curve; lc.Move(translation); document.RecordUndo(() => lc.Curve = before); }
            if (e?.BoundingBox is BoundingBoxXYZ box) e.BoundingBox = new BoundingBoxXYZ { Min = box.Min + translation, Max = box.Max + translation, Transform = box.Transform };
        }

        public static void MoveElements(Document document, ICollection<ElementId> elementsToMove, XYZ translation)
        {
            foreach (var id in elementsToMove) MoveElement(document, id, translation);
        }

        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
        {
            document.EnsureModifiable();
            document.GetElement(elementToRotate)?.Location?.Rotate(axis, angle);
        }

        public static void RotateElements(Document document, ICollection<ElementId> elementsToRotate, Line axis, double angle)
        {
            foreach (var id in elementsToRotate) RotateElement(document, id, axis, angle);
        }

        public static ICollection<ElementId> CopyElement(Document document, ElementId elementToCopy, XYZ translation)
        {
            document.EnsureModifiable();
            var copy = document.Add(document.GetElement(elementToCopy).CloneElement());
            MoveElement(document, copy.Id, translation);
            return new List<ElementId> { copy.Id };
        }

        public static ICollection<ElementId> CopyElements(Document document, ICollection<ElementId> elementsToCopy, XYZ translation) =>
            elementsToCopy.SelectMany(id => CopyElement(document, id, translation)).ToList();

        public static ICollection<ElementId> CopyElements(View sourceView, ICollection<ElementId> elementsToCopy, View destinationView, Transform additionalTransform, CopyPasteOptions options)
        {
            var document = destinationView.Document;
            document.EnsureModifiable();
            var result = new List<ElementId>();
            foreach (var id in elementsToCopy)
            {
                var copy = sourceView.Document.GetElement(id).CloneElement();
                if (copy.OwnerViewId == sourceView.Id) copy.OwnerViewId = destinationView.Id;
                result.Add(document.Add(copy).Id);
            }
            return result;
        }

        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            destinationDocument.EnsureModifiable();
            return elementsToCopy.Select(id => destinationDocument.Add(sourceDocument.GetElement(id).CloneElement()).Id).ToList();
        }
    }
}
