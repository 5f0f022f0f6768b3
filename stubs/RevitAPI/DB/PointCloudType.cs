// Revit API stand-in (host program): the type of a point cloud: the engine and the file it reads.
using Autodesk.Revit.DB.PointClouds;

namespace Autodesk.Revit.DB
{
    public class PointCloudType : ElementType
    {
        public string EngineIdentifier { get; private set; }
        public string TypeIdentifier { get; private set; }
        public double Scale { get; set; } = 1.0;
        public XYZ Offset { get; set; } = XYZ.Zero;

        public static PointCloudType Create(Document document, string engineIdentifier, string typeIdentifier)
        {
            if (PointCloudEngineRegistry.Find(engineIdentifier) == null) throw new Exceptions.ArgumentException("No point cloud engine is registered under " + engineIdentifier + ".");
            return document.Add(new PointCloudType { EngineIdentifier = engineIdentifier, TypeIdentifier = typeIdentifier, Name = System.IO.Path.GetFileName(typeIdentifier) });
        }

        internal IPointCloudAccess CreateAccess() => PointCloudEngineRegistry.Find(EngineIdentifier)?.CreatePointCloudAccess(TypeIdentifier);
    }
}
