/*
 * What PointKit derives from the clouds in a view: the cloud a command works on, the clip planes
 * of a level-wise cut and a new cloud of the points inside a picked box. Planes are in model
 * coordinates; a filter point passes when it lies on the side a plane's normal points to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.PointKit.Core.Base.PointCloudEngine;
using AlneNex.One.PointKit.Core.Helpers;
using AlneNex.One.PointKit.DB;

namespace Support
{
    internal static class DerivativeProvider
    {
        private const int MaxPoints = 1000000;
        private const double PointSpacing = 0.01;

        /// <summary>
        /// The band between the two levels, each moved by its offset, cut to the clouds' elevation
        /// range: a plane facing up at its bottom and one facing down at its top. Empty when the two
        /// heights are the same or the band misses the clouds.
        /// </summary>
        internal static List<Plane> ComputeLevelwisePlanes(double firstLevelElevation, double nextLevelElevation, double firstLevelOffset,
            double nextLevelOffset, double pointCloudMinElevation, double pointCloudMaxElevation)
        {
            var first = firstLevelElevation + firstLevelOffset;
            var next = nextLevelElevation + nextLevelOffset;
            var bottom = Math.Max(Math.Min(first, next), pointCloudMinElevation);
            var top = Math.Min(Math.Max(first, next), pointCloudMaxElevation);

            if (Math.Abs(first - next) < 1e-9 || bottom > top) return new List<Plane>();

            return new List<Plane>
            {
                Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, bottom)),
                Plane.CreateByNormalAndOrigin(-XYZ.BasisZ, new XYZ(0, 0, top))
            };
        }

        /// <summary>
        /// The cloud the user has selected among the given elements; else the only cloud there is;
        /// else one the user picks. Null when the pick is cancelled.
        /// </summary>
        internal static PointCloudInstance GetSelectedPointCloud(Document doc, UIApplication uiApp, List<Element> pointClouds)
        {
            var clouds = pointClouds.OfType<PointCloudInstance>().ToList();
            var selectedIds = uiApp.ActiveUIDocument.Selection.GetElementIds();
            var selected = clouds.FirstOrDefault(c => selectedIds.Contains(c.Id));
            if (selected != null) return selected;
            if (clouds.Count == 1) return clouds[0];

            try
            {
                var reference = uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element, new PointCloudSelectionFilter(),
                    LangCore.GetLangstr("PK-PleaseSelectPointCloudInstance", "Please select point cloud instance."));
                return doc.GetElement(reference) as PointCloudInstance;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks for a box in the active view and makes a new cloud of the points of the given
        /// clouds that lie inside it in plan, placed like the first cloud. The points go to a .pts
        /// file in the PointKit temp folder, which the registered engine reads. Null when the pick
        /// is cancelled or the box holds no point.
        /// </summary>
        internal static PointCloudInstance CreateNewPointCloud(this Document doc, UIApplication uiApp, List<Element> pointClouds)
        {
            var clouds = pointClouds.OfType<PointCloudInstance>().ToList();
            if (clouds.Count == 0) return null;

            PickedBox box;
            try
            {
                box = uiApp.ActiveUIDocument.Selection.PickBox(PickBoxStyle.Enclosing,
                    LangCore.GetLangstr("PK-SelectRegionCloudForHighlighting", "Select region of cloud for highlighting"));
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }

            var min = new XYZ(Math.Min(box.Min.X, box.Max.X), Math.Min(box.Min.Y, box.Max.Y), 0);
            var max = new XYZ(Math.Max(box.Min.X, box.Max.X), Math.Max(box.Min.Y, box.Max.Y), 0);
            var boxPlanes = new List<Plane>
            {
                Plane.CreateByNormalAndOrigin(XYZ.BasisX, min),
                Plane.CreateByNormalAndOrigin(XYZ.BasisY, min),
                Plane.CreateByNormalAndOrigin(-XYZ.BasisX, max),
                Plane.CreateByNormalAndOrigin(-XYZ.BasisY, max)
            };

            // The points are written in the first cloud's coordinates, since the new cloud takes
            // its placement.
            var toFirst = clouds[0].GetTransform().Inverse;
            var lines = new List<string>();
            foreach (var cloud in clouds)
            {
                var toCloud = cloud.GetTransform().Inverse;
                var planes = boxPlanes.Select(p => Plane.CreateByNormalAndOrigin(toCloud.OfVector(p.Normal), toCloud.OfPoint(p.Origin))).ToList();
                foreach (CloudPoint point in cloud.GetPoints(PointCloudFilterFactory.CreateMultiPlaneFilter(planes), PointSpacing, MaxPoints))
                {
                    var p = toFirst.OfPoint(cloud.GetTransform().OfPoint(point));
                    lines.Add(string.Join(" ", ((float)p.X).ToString("R", CultureInfo.InvariantCulture), ((float)p.Y).ToString("R", CultureInfo.InvariantCulture),
                        ((float)p.Z).ToString("R", CultureInfo.InvariantCulture), point.Color.ToString(CultureInfo.InvariantCulture)));
                }
            }
            if (lines.Count == 0) return null;

            var folder = Directory.CreateDirectory(Utilities.TempFolder).FullName;
            string fileName;
            var number = 0;
            do
            {
                number++;
                fileName = Path.Combine(folder, clouds[0].Name + "(" + number + ").pts");
            } while (File.Exists(fileName));
            File.WriteAllLines(fileName, new[] { lines.Count.ToString(CultureInfo.InvariantCulture) }.Concat(lines));

            PointCloudInstance created;
            using (var transaction = new Transaction(doc, "PointKit_CreatePC"))
            {
                transaction.Start();
                AddInstanceCommandBase.AddInstance(doc, DBConstants.EngineIdentifier, fileName, clouds[0], out created);
                transaction.Commit();
            }
            return created;
        }

        /// <summary>
        /// Lets a pick take point clouds only.
        /// </summary>
        private sealed class PointCloudSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element elem) => elem is PointCloudInstance;

            public bool AllowReference(Reference reference, XYZ position) => false;
        }
    }
}
