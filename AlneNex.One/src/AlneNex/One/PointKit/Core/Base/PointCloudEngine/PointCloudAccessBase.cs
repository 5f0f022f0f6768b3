/*
 * Loads an ASCII .pts or .xyz file into memory and serves its points to Revit as an
 * IPointCloudAccess. The constructor does all the work. It parses every line into a CloudPoint
 * carrying either a packed RGB color or an intensity, and finds the overall bounding box. It then
 * sorts the points into a 10 by 10 by 10 grid and turns each non-empty grid cell into a
 * PointCloudCellStorage with its own tight box, growing _extent as it goes. Revit later pulls
 * points through ReadPoints or PointCloudIterator, which walk the cells in list order against its
 * filter.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.LanguageDictionary;
using Support;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AlneNex.One.PointKit.Core.Base.PointCloudEngine
{
    public class PointCloudAccessBase : IPointCloudAccess
    {
        /// <summary>
        /// Starts as the union of all cell boxes built while loading. A call to the public
        /// GetExtent replaces it with an outline taken from the active view, and ReadSomePoints
        /// passes whichever value is current to PrepareForCell.
        /// </summary>
        private Outline _extent;
        /// <summary>
        /// Every parsed point in file order; this list is kept after the cells are built.
        /// </summary>
        private readonly List<CloudPoint> _cloudPoints;
        /// <summary>
        /// Holds cells in the order Voxelize visits them: x slice, then y, then z. ReadSomePoints
        /// counts its start index across this order.
        /// </summary>
        private readonly List<PointCloudCellStorage> _pointCloudCellStorage;

        /// <summary>
        /// A failure to open the file or to read the .pts header line is caught at the end, logged
        /// and shown, and no cells are built.
        /// </summary>
        public PointCloudAccessBase(string fileName)
        {
            try
            {
                if (_pointCloudCellStorage == null)
                {
                    _pointCloudCellStorage = new List<PointCloudCellStorage>();

                    _cloudPoints = new List<CloudPoint>();

                    // An empty file name skips loading entirely, leaving both lists empty and
                    // _extent null.
                    if (fileName != "")
                    {
                        // The dot is stripped so the extension can be matched as pts or xyz,
                        // ignoring case. Any other extension reads no lines, and the later steps
                        // then run on an empty list.
                        var extension = Path.GetExtension(fileName).Replace(".", "");

                        // FileShare.ReadWrite lets the file open even while another process has it
                        // open for writing.
                        using (FileStream fs = new FileStream(path: fileName, FileMode.Open, FileAccess.Read,
                            FileShare.ReadWrite))
                        {
                            using (var bs = new BufferedStream(fs))
                            {
                                using (var sr = new StreamReader(bs))
                                {
                                    var ctr = 0;

                                    if (extension.Equals("pts", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // A .pts file starts with its point count on its own line;
                                        // exactly that many following lines are read, and any
                                        // lines after them are ignored.
                                        var count = Convert.ToInt32(sr.ReadLine());

                                        for (int i = 0; i < count; i++)
                                        {
                                            string line = sr.ReadLine();

                                            GetPointCoordinates(line, out var x, out var y, out var z, out var rValue,
                                                out var gValue, out var bValue, out int intensity);

                                            // A value of -1 means no fourth intensity column was
                                            // parsed, so the packed color is stored instead. Lines
                                            // with only three values get color 0 because all three
                                            // channels stay 0.
                                            if (intensity == -1)
                                            {
                                                _cloudPoints.Add(new CloudPoint(x, y, z, GetRgbValue(rValue, gValue, bValue)));
                                            }
                                            else
                                            {
                                                _cloudPoints.Add(new CloudPoint(x, y, z, intensity));
                                            }

                                            // TrimExcess shrinks the list's capacity to its count.
                                            // ctr is checked before it is incremented, so the
                                            // first trim happens on the 3001st point and later
                                            // ones every 3000 points.
                                            if (ctr == 3000)
                                            {
                                                _cloudPoints.TrimExcess();
                                                ctr = 0;
                                            }

                                            ctr++;
                                        }
                                    }
                                    else if (extension.Equals("xyz", StringComparison.OrdinalIgnoreCase))
                                    {
                                        string line = string.Empty;

                                        // .xyz files have no header, so lines are read until the
                                        // end of the file.
                                        while ((line = sr.ReadLine()) != null)
                                        {
                                            GetPointCoordinates(line, out var x, out var y, out var z, out var rValue,
                                                out var gValue, out var bValue, out int intensity);

                                            if (intensity == -1)
                                            {
                                                _cloudPoints.Add(new CloudPoint(x, y, z, GetRgbValue(rValue, gValue, bValue)));
                                            }
                                            else
                                            {
                                                _cloudPoints.Add(new CloudPoint(x, y, z, intensity));
                                            }

                                            if (ctr == 3000)
                                            {
                                                _cloudPoints.TrimExcess();
                                                ctr = 0;
                                            }
                                            ctr++;
                                        }
                                    }
                                }
                            }
                        }

                        // The overall box is what the grid divides; each cell's box is recomputed
                        // further down.
                        GetBoundingBox(_cloudPoints, out var minX, out var minY, out var minZ, out var maxX, out var maxY, out var maxZ);

                        var XYZPtVoxelMins = new XYZ(minX, minY, minZ);
                        var XYZPtVoxelMaxs = new XYZ(maxX, maxY, maxZ);

                        // Ten divisions per axis give 1000 grid cells, and Voxelize makes one full
                        // pass over all points for each of them.
                        var iDivCount = 10;
                        var jDivCount = 10;
                        var kDivCount = 10;

                        var cloudPointVoxels = new List<CloudPoint>(_cloudPoints);
                        var dividedPoints = Voxelize(iDivCount, jDivCount, kDivCount, XYZPtVoxelMins, XYZPtVoxelMaxs, cloudPointVoxels);

                        foreach (var IndividualPointList in dividedPoints)
                        {
                            // Grid cells that received no points stay null in the array and
                            // produce no storage.
                            if (IndividualPointList != null)
                            {
                                var cloudPoints = new List<CloudPoint>(IndividualPointList);

                                // The box is rebuilt from the cell's own points, so it can be
                                // smaller than its grid cell; TestCell later tests this tighter
                                // box.
                                GetBoundingBox(cloudPoints, out minX, out minY, out minZ, out maxX, out maxY, out maxZ);

                                XYZPtVoxelMins = new XYZ(minX, minY, minZ);
                                XYZPtVoxelMaxs = new XYZ(maxX, maxY, maxZ);

                                // Create storage object and populate
                                PointCloudCellStorage newCell = new PointCloudCellStorage(XYZPtVoxelMins, XYZPtVoxelMaxs, GetRgbValue(1, 1, 1), false);

                                newCell.AddPoints(cloudPoints);

                                _pointCloudCellStorage.Add(newCell);

                                // Widens _extent so it also covers this cell's box.
                                GetExtent(newCell);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.LogError(ex);
                InfoTexts.ErrorMessage(LangValueManager.Current, ex, true);
            }
        }

        private static bool _needToApplyUnits = true;
        /// <summary>
        /// The flag is static, so one value is shared by every instance; AddInstanceCommandBase
        /// sets it before each type is created.
        /// </summary>
        internal static bool NeedToApplyUnits
        {
            get => _needToApplyUnits;
            set => _needToApplyUnits = value;
        }

        /// <summary>
        /// Makes six LINQ passes, one per bound. All outputs start at 0, so an empty list, where
        /// Min throws, leaves a zero box after the error is logged and shown.
        /// </summary>
        private void GetBoundingBox(List<CloudPoint> cloudPoints, out double minX, out double minY, out double minZ,
            out double maxX,
            out double maxY, out double maxZ)
        {
            minX = minY = minZ = maxX = maxY = maxZ = 0;

            try
            {

                minX = cloudPoints.Min(_ => _.X);
                minY = cloudPoints.Min(_ => _.Y);
                minZ = cloudPoints.Min(_ => _.Z);

                maxX = cloudPoints.Max(_ => _.X);
                maxY = cloudPoints.Max(_ => _.Y);
                maxZ = cloudPoints.Max(_ => _.Z);
            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.LogError(ex);
                InfoTexts.ErrorMessage(LangValueManager.Current, ex, true);
            }
        }

        /// <summary>
        /// Returns an i×j×k array of point lists, where each cell spans an equal share of the box
        /// on each axis. Example: X from 0 to 50 with i = 10 gives dimensionX = 5, so d1 = 3 takes
        /// X in 15..20. The upper bound is left to the next cell, except in the last slice, which
        /// also takes the box's upper face, so every point lands in exactly one cell; on an axis
        /// of zero width all points land in the last slice. PLINQ without AsOrdered leaves the
        /// order of points within a cell unspecified.
        /// </summary>
        private List<CloudPoint>[,,] Voxelize(int i, int j, int k, XYZ XYZPtVoxelMins, XYZ XYZPtVoxelMaxs, List<CloudPoint> cloudPoints)
        {
            List<CloudPoint>[,,] cloudPointListArray = new List<CloudPoint>[i, j, k];

            try
            {
                var dimensionX = (XYZPtVoxelMaxs.X - XYZPtVoxelMins.X) / i;
                var dimensionY = (XYZPtVoxelMaxs.Y - XYZPtVoxelMins.Y) / j;
                var dimensionZ = (XYZPtVoxelMaxs.Z - XYZPtVoxelMins.Z) / k;

                for (int d1 = 0; d1 < i; d1++)
                {
                    for (int d2 = 0; d2 < j; d2++)
                    {
                        for (int d3 = 0; d3 < k; d3++)
                        {
                            var cloudPointsPerVoxel = cloudPoints
                                .AsParallel()
                                .Where(_ => _.X >= (XYZPtVoxelMins.X + (d1 * dimensionX)) && (_.X < (XYZPtVoxelMins.X + ((d1 + 1) * dimensionX)) || d1 == i - 1 && _.X <= XYZPtVoxelMaxs.X)
                                            && _.Y >= (XYZPtVoxelMins.Y + (d2 * dimensionY)) && (_.Y < (XYZPtVoxelMins.Y + ((d2 + 1) * dimensionY)) || d2 == j - 1 && _.Y <= XYZPtVoxelMaxs.Y)
                                            && _.Z >= (XYZPtVoxelMins.Z + (d3 * dimensionZ)) && (_.Z < (XYZPtVoxelMins.Z + ((d3 + 1) * dimensionZ)) || d3 == k - 1 && _.Z <= XYZPtVoxelMaxs.Z))
                                .ToList();

                            if (cloudPointsPerVoxel.Count() > 0)
                            {
                                if (cloudPointListArray[d1, d2, d3] == null)
                                {
                                    cloudPointListArray[d1, d2, d3] = new List<CloudPoint>();
                                }

                                cloudPointListArray[d1, d2, d3].AddRange(cloudPointsPerVoxel);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.LogError(ex);
                InfoTexts.ErrorMessage(LangValueManager.Current, ex, true);
            }
            // On an exception, the partly filled array is still returned.
            return cloudPointListArray;
        }

        /// <summary>
        /// Splits on commas if the line has any, otherwise on single spaces;
        /// StringSplitOptions.None keeps empty fields, so repeated spaces add columns. The field
        /// count picks the layout: 7 means x y z, one skipped field, then r g b; 6 means x y z r g
        /// b; 4 means x y z intensity. Example: "1.5,2,3,255,0,0" has 6 fields and yields rValue
        /// 255.
        /// </summary>
        private void GetPointCoordinates(string cordinates, out float x, out float y, out float z, out float rValue, out float gValue, out float bValue, out int intensity)
        {
            string[] arrCoordinates = new string[] { };

            if (cordinates.Contains(","))
            {
                arrCoordinates = cordinates.Split(new string[] { "," }, StringSplitOptions.None);
            }
            else
            {
                arrCoordinates = cordinates.Split(new string[] { " " }, StringSplitOptions.None);
            }

            x = 0;
            y = 0;
            z = 0;
            rValue = 0;
            gValue = 0;
            bValue = 0;
            // Intensity -1 marks that no intensity column was read. A parse failure leaves any
            // output not yet assigned at these defaults.
            intensity = -1;

            try
            {
                if (arrCoordinates != null && arrCoordinates.Count() >= 3)
                {
                    // Invariant culture makes a period the decimal separator whatever the machine
                    // locale.
                    x = Convert.ToSingle(arrCoordinates[0], CultureInfo.InvariantCulture);
                    y = Convert.ToSingle(arrCoordinates[1], CultureInfo.InvariantCulture);
                    z = Convert.ToSingle(arrCoordinates[2], CultureInfo.InvariantCulture);

                    if (arrCoordinates.Count() == 7)
                    {
                        rValue = Convert.ToSingle(arrCoordinates[4], CultureInfo.InvariantCulture);
                        gValue = Convert.ToSingle(arrCoordinates[5], CultureInfo.InvariantCulture);
                        bValue = Convert.ToSingle(arrCoordinates[6], CultureInfo.InvariantCulture);
                    }
                    else if (arrCoordinates.Count() == 6)
                    {
                        rValue = Convert.ToSingle(arrCoordinates[3], CultureInfo.InvariantCulture);
                        gValue = Convert.ToSingle(arrCoordinates[4], CultureInfo.InvariantCulture);
                        bValue = Convert.ToSingle(arrCoordinates[5], CultureInfo.InvariantCulture);
                    }
                    else if (arrCoordinates.Count() == 4)
                    {
                        // The intensity is parsed with the current culture, unlike the coordinates
                        // and colors.
                        intensity = Convert.ToInt32(arrCoordinates[3]);
                    }
                }
            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.LogError(ex);
                InfoTexts.ErrorMessage(LangValueManager.Current, ex, true);
            }
        }

        /// <summary>
        /// Casts each channel to a byte, dropping fractions, and packs red into bits 0-7, green
        /// into 8-15 and blue into 16-23, leaving the alpha byte 0, as the ABGR encoding that
        /// GetColorEncoding declares reads it. Example: (255, 0, 0) gives 0xFF = 255, and (1, 1, 1)
        /// gives 65793.
        /// </summary>
        private int GetRgbValue(float _red, float _green, float _blue)
        {
            var intensity = 0;
            byte alpha = 0;

            var red = (byte)_red;
            var green = (byte)_green;
            var blue = (byte)_blue;

            var rgb
                = intensity |
                  alpha |
                  red |
                  (green << 8) |
                  (blue << 16);

            return rgb;
        }

        /// <summary>
        /// PointCloudIterator receives this object and the filter; the view id is not used.
        /// </summary>
        public IPointSetIterator CreatePointSetIterator(PointCloudFilter rFilter, ElementId viewId)
        {
            return new PointCloudIterator(this, rFilter);

        }

        /// <summary>
        /// The density overload ignores density and returns the same iterator as the other
        /// overload.
        /// </summary>
        public IPointSetIterator CreatePointSetIterator(PointCloudFilter rFilter, double density, ElementId viewId)
        {
            return CreatePointSetIterator(rFilter, viewId);
        }

        /// <summary>
        /// Tells Revit how to read the color integers that GetRgbValue builds.
        /// </summary>
        public PointCloudColorEncoding GetColorEncoding()
        {
            return PointCloudColorEncoding.ABGR;
        }

        /// <summary>
        /// Rebuilds and stores _extent from the active view's bounding box rather than from the
        /// loaded points. The maximum corner is pushed out by 500 on each axis, and then the
        /// outline is scaled by 10.
        /// </summary>
        public Outline GetExtent()
        {
            var view3DForOrientation = PluginContext.ActiveUIDocument.Document.ActiveView as View3D;

            if (view3DForOrientation != null)
            {
                var bb = view3DForOrientation.get_BoundingBox(PluginContext.ActiveUIDocument.ActiveView);
                _extent = new Outline(new XYZ(bb.Min.X, bb.Min.Y, bb.Min.Z),
                    new XYZ(bb.Max.X + 500, bb.Max.Y + 500, bb.Max.Z + 500));

                _extent.Scale(10.0);
            }
            else
            {
                var bb = PluginContext.ActiveUIDocument.Document.ActiveView.get_BoundingBox(PluginContext.ActiveUIDocument.ActiveView);

                _extent = new Outline(bb.Min, new XYZ(bb.Max.X + 500, bb.Max.Y + 500, bb.Max.Z + 500));

                _extent.Scale(10.0);
            }

            return _extent;
        }

        public string GetName()
        {
            return "PointCloud";
        }

        /// <summary>
        /// With a zero offset and a conversion factor of 1, point coordinates are used as feet with
        /// no shift.
        /// </summary>
        public XYZ GetOffset()
        {
            return XYZ.Zero;
        }

        public double GetUnitsToFeetConversionFactor()
        {
            return 1;
        }

        /// <summary>
        /// Grows _extent to the union of its current box and this cell's box; the first call just
        /// takes the cell's box. Example: extent (0,0,0)-(5,5,5) and cell (4,-1,2)-(8,3,4) give
        /// (0,-1,0)-(8,5,5).
        /// </summary>
        private void GetExtent(PointCloudCellStorage curCell)
        {
            var min = curCell.LowerLeft;
            var max = curCell.UpperRight;

            if (_extent == null)
            {
                _extent = new Outline(min, max);
                return;
            }

            var bb0Min = _extent.MinimumPoint;
            _extent.MinimumPoint = new XYZ(
                    (Math.Min(bb0Min.X, min.X)),
                    Math.Min(bb0Min.Y, min.Y),
                    Math.Min(bb0Min.Z, min.Z)
                );

            var bb0Max = _extent.MaximumPoint;
            _extent.MaximumPoint = new XYZ(
                Math.Max(bb0Max.X, max.X),
                Math.Max(bb0Max.Y, max.Y),
                Math.Max(bb0Max.Z, max.Z)
            );
        }

        /// <summary>
        /// Copies up to nBufferSize filter-passing points into Revit's buffer and returns how many
        /// it wrote. startIndex counts filter-passing points across the cells the filter does not
        /// reject, in list order, so a read goes on where the points written before it end.
        /// TestCell returns -1 for a cell outside the filter, 0 for one partly inside and 1 for one
        /// wholly inside.
        /// </summary>
        public int ReadSomePoints(PointCloudFilter rFilter, IntPtr buffer, int nBufferSize, int startIndex)
        {
            unsafe
            {
                CloudPoint* pPointArray = (CloudPoint*)buffer;
                int numPointsInBuffer = 0;
                int localCloudIndex = startIndex;

                // The first pass finds the cell holding startIndex by summing the passing point
                // counts of non-rejected cells. Example: with startIndex 0 and a first visible cell
                // of 100 passing points, currentCellStart becomes 100, cellNo becomes that cell and
                // reading starts at its first point. A startIndex past the last passing point finds
                // no cell, and nothing is read.
                int currentCellStart = 0, cellNo = _pointCloudCellStorage.Count;

                // Read once, so every PrepareForCell call in this read uses the same outline.
                var extent = _extent;

                // Find the starting block
                for (int i = 0; i < _pointCloudCellStorage.Count; ++i)
                {
                    PointCloudCellStorage pCell = _pointCloudCellStorage[i];

                    if (rFilter.TestCell(pCell.LowerLeft, pCell.UpperRight) != -1)
                    {

                        int passingPoints = rFilter.TestCell(pCell.LowerLeft, pCell.UpperRight) == 1
                            ? pCell.NumberOfPoints
                            : pCell.PointsBuffer.Count(rFilter.TestPoint);
                        currentCellStart += passingPoints;

                        if (localCloudIndex < currentCellStart)
                        {
                            cellNo = i;
                            localCloudIndex = startIndex - (currentCellStart - passingPoints);
                            break;
                        }
                    }
                }

                // The second pass fills the buffer starting at cellNo, skipping rejected cells.
                for (int i = cellNo; i < _pointCloudCellStorage.Count; ++i)
                {
                    PointCloudCellStorage pCell = _pointCloudCellStorage[i];
                    int cellVisibility = rFilter.TestCell(pCell.LowerLeft, pCell.UpperRight);

                    if (cellVisibility != -1)
                    {

                        // Only partly inside cells need per-point tests, and PrepareForCell is
                        // called before their TestPoint calls; it is given the whole extent rather
                        // than the cell's own box.
                        if (cellVisibility == 0)
                        {
                            bool rIsEmpty = rFilter.PrepareForCell(extent.MinimumPoint, extent.MaximumPoint, pCell.NumberOfPoints);
                        }

                        for (int j = 0; j < pCell.NumberOfPoints; ++j)
                        {
                            // Cells wholly inside the filter have every point copied without a
                            // per-point test. In the start cell, the passing points before
                            // startIndex are skipped.
                            if (cellVisibility != 0 || rFilter.TestPoint(pCell.PointsBuffer[j]))
                            {
                                if (localCloudIndex > 0)
                                {
                                    localCloudIndex--;
                                    continue;
                                }

                                // Writes the CloudPoint struct straight into unmanaged memory, so
                                // the buffer must hold at least nBufferSize points.
                                pPointArray![numPointsInBuffer] = pCell.PointsBuffer[j];
                                numPointsInBuffer++;

                                if (numPointsInBuffer >= nBufferSize)
                                {
                                    break;
                                }
                            }
                        }

                        // Buffer is full
                        if (numPointsInBuffer >= nBufferSize)
                        {
                            break;
                        }

                        // Later cells are read from their first point.
                        localCloudIndex = 0;
                    }
                }

                return numPointsInBuffer;
            }
        }

        /// <summary>
        /// Always starts at index 0 and ignores viewId, so each call reads from the first visible
        /// point.
        /// </summary>
        public int ReadPoints(PointCloudFilter rFilter, ElementId viewId, IntPtr buffer, int nBufferSize)
        {
            return ReadSomePoints(rFilter, buffer, nBufferSize, 0);
        }

        /// <summary>
        /// There is nothing to release; the point lists live as long as this object.
        /// </summary>
        public void Free() { }
    }
}
