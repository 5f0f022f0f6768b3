// Revit API stand-in (host program): whether an engine reads files or something else.
namespace Autodesk.Revit.DB.PointClouds
{
    public enum PointCloudEngineType { RCEngine = 0, FileBased = 1, NonFileBased = 2 }
}
