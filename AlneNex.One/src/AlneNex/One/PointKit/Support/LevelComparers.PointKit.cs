/*
 * The document checks PointKit's selection commands make before they start.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace Support
{
    internal static partial class LevelComparers
    {
        internal static bool IsFamilyDocument(Document doc)
        {
            return doc.IsFamilyDocument;
        }

        /// <summary>
        /// True when one point cloud type is placed more than once: its instances would share
        /// one selection.
        /// </summary>
        internal static bool HasMultiplePointCloudInstances(Document doc)
        {
            return new FilteredElementCollector(doc)
                .OfClass(typeof(PointCloudInstance))
                .GroupBy(e => e.GetTypeId())
                .Any(g => g.Count() > 1);
        }
    }
}
