// Revit API stand-in (host program): a view placed on a sheet at a box centre.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Viewport : Element
    {
        private XYZ boxCenter = XYZ.Zero;
        public ElementId SheetId { get; internal set; } = ElementId.InvalidElementId;
        public ElementId ViewId { get; internal set; } = ElementId.InvalidElementId;
        public ViewportRotation Rotation { get; set; } = ViewportRotation.None;
        /// <summary>Stand-in: half the width and height of the viewport's box on the sheet (feet).</summary>
        public XYZ HalfSize { get; set; } = new XYZ(0.25, 0.25, 0);
        public XYZ LabelOffset { get; set; } = XYZ.Zero;
        public double LabelLineLength { get; set; }

        public XYZ GetBoxCenter() => boxCenter;
        public void SetBoxCenter(XYZ newCenterPoint)
        {
            var old = boxCenter;
            boxCenter = newCenterPoint;
            Document?.RecordUndo(() => boxCenter = old);
        }
        public Outline GetBoxOutline() => new Outline(boxCenter - HalfSize, boxCenter + HalfSize);
        public Outline GetLabelOutline() => new Outline(boxCenter - HalfSize - new XYZ(0, 0.05, 0), boxCenter - HalfSize);
        public Transform GetProjectionToSheetTransform() => Transform.CreateTranslation(boxCenter);
        public ElementId GetTypeIdOfViewport() => TypeId;

        public static bool CanAddViewToSheet(Document document, ElementId viewSheetId, ElementId viewId) =>
            document.GetElement(viewSheetId) is ViewSheet && document.GetElement(viewId) is View v && !(v is ViewSheet) && !(v is ViewSchedule) && !v.IsTemplate
            && !document.AllElements.OfType<Viewport>().Any(p => p.ViewId == viewId);

        public static Viewport Create(Document document, ElementId viewSheetId, ElementId viewId, XYZ point)
        {
            if (!CanAddViewToSheet(document, viewSheetId, viewId)) throw new Exceptions.ArgumentException("The view cannot be added to the sheet.");
            // As in Revit, the view then reports the number of the sheet it is placed on.
            document.GetElement(viewId).AddParameter(new Parameter(BuiltInParameter.VIEWPORT_SHEET_NUMBER, StorageType.String, ((ViewSheet)document.GetElement(viewSheetId)).SheetNumber));
            return document.Add(new Viewport { SheetId = viewSheetId, ViewId = viewId, OwnerViewId = viewSheetId, boxCenter = point, Category = Category.GetCategory(document, BuiltInCategory.OST_Viewports) });
        }

        internal override bool DependsOn(Element element) => element.Id == SheetId || element.Id == ViewId;
    }
}
