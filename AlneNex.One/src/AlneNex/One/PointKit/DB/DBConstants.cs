/*
 * The identifier PointKit's point cloud engine is registered under; a point cloud type made with
 * it is read by that engine from the file its type identifier names.
 */
namespace AlneNex.One.PointKit.DB
{
    internal static class DBConstants
    {
        internal const string EngineIdentifier = "AlneNex_pts,AlneNex_xyz";
    }
}
