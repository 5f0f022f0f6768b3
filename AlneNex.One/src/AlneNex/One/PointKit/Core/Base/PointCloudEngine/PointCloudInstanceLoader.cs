/*
 * The point cloud instances among collected elements that a registered engine can read: those
 * whose type is a point cloud type of the document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.PointKit.Core.Base.PointCloudEngine
{
    internal static class PointCloudInstanceLoader
    {
        internal static List<PointCloudInstance> Load(Document doc, UIApplication uiApplication, List<Element> elements)
        {
            return elements.OfType<PointCloudInstance>()
                .Where(p => doc.GetElement(p.GetTypeId()) is PointCloudType)
                .ToList();
        }
    }
}
