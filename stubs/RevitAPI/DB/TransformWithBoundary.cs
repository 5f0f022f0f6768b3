// Revit API stand-in (host program): a model-to-projection transform of a view with the model boundary it holds in.
namespace Autodesk.Revit.DB
{
    public class TransformWithBoundary : APIObject
    {
        private readonly Transform transform;
        internal TransformWithBoundary(Transform transform) { this.transform = transform; }
        public Transform GetTransform() => new Transform(transform);
        public CurveLoop GetBoundary() => null;
    }
}
