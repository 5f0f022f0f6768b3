// Revit API stand-in (host program): moves, rotates and copies elements of a document.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        /// <summary>Moves the element's location; a viewport moves its box centre, a placed schedule its point.</summary>
        public static void MoveElement(Document document, ElementId elementId, XYZ translation)
        {
            document.EnsureModifiable();
            var element = document.GetElement(elementId) ?? throw new Exceptions.ArgumentException("The element does not exist in the document.");
            switch (element)
            {
                case Viewport viewport: viewport.SetBoxCenter(viewport.GetBoxCenter() + translation); break;
                case ScheduleSheetInstance schedule: schedule.Point += translation; break;
                case Electrical.PanelScheduleSheetInstance panel: panel.Origin += translation; break;
                default: element.Location?.Move(translation); break;
            }
            if (element.BoundingBox != null) element.BoundingBox = new BoundingBoxXYZ { Min = element.BoundingBox.Min + translation, Max = element.BoundingBox.Max + translation };
        }

        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            document.EnsureModifiable();
            document.GetElement(elementId)?.Location?.Rotate(axis, angle);
        }

        public static ICollection<ElementId> CopyElement(Document document, ElementId elementId, XYZ translation)
        {
            document.EnsureModifiable();
            var copy = document.GetElement(elementId).CloneElement();
            document.Add(copy);
            MoveElement(document, copy.Id, translation);
            return new List<ElementId> { copy.Id };
        }

        /// <summary>Copies view-specific elements from one view into another (the copies belong to the target view).</summary>
        public static ICollection<ElementId> CopyElements(View sourceView, ICollection<ElementId> elementsToCopy, View destinationView, Transform additionalTransform, CopyPasteOptions options)
        {
            var document = destinationView.Document;
            document.EnsureModifiable();
            var copies = new List<ElementId>();
            foreach (var element in elementsToCopy.Select(sourceView.Document.GetElement).ToList())
            {
                if (element == null) throw new Exceptions.ArgumentException("One of the elements does not exist in the document.");
                var copy = element.CloneElement();
                copy.OwnerViewId = destinationView.Id;
                copies.Add(document.Add(copy).Id);
            }
            return copies;
        }
    }
}
