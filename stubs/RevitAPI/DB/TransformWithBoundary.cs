// Revit API stand-in (host program): a transform from model to view projection with its boundary.
namespace Autodesk.Revit.DB
{
    public class TransformWithBoundary : APIObject
    {
        private readonly Transform transform;
        internal TransformWithBoundary(Transform transform) { this.transform = transform; }
        public Transform GetModelToProjectionTransform() => transform;
        public CurveLoop GetBoundary() => null;
    }
}
