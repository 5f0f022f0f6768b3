// Revit API stand-in (host program): a placed link of another Revit model.
namespace Autodesk.Revit.DB
{
    public class RevitLinkInstance : Element
    {
        private Transform transform = Transform.Identity;
        /// <summary>Stand-in: the linked model (what GetLinkDocument returns); null when not loaded.</summary>
        public Document LinkDocument { get; set; }
        public Document GetLinkDocument() => LinkDocument;
        public Transform GetTotalTransform() => transform;
        public Transform GetTransform() => transform;
        public void SetTransform(Transform value) => transform = value;
    }
}
