/*
 * Draws a colour legend into a legend view inside the active Revit document. CopyLegendView brings
 * a legend view in by opening a template project file in the parent of the working directory and
 * copying its first legend view across. CreateLegend then fills a given view with text notes,
 * filled regions and lines built from DrawingInput items. Text items are drawn in one pass, and
 * rectangles and lines in a second. One running counter across both passes drives ReadProgress, so
 * the reported percentage keeps rising. Offset moves the edges of each rectangle outline before it
 * becomes a filled region boundary. ReadProgress and TaskFinished are how callers learn of
 * progress and of the end of the work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media.Media3D;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.Revit.Extensions;

namespace Support
{
    internal partial class LegendCreator
    {
        #region Events

        /// <summary>
        /// The event triggered when the creation operation is finished
        /// </summary>
        public event TaskFinishedHandler TaskFinished;

        /// <summary>
        /// The event triggered when the creation operation progress is changed
        /// </summary>
        public event ReadProgressHandler ReadProgress;

        #endregion

        #region Fields

        private readonly Document _document;
        private readonly UIDocument _uidoc;
        /// <summary>
        /// Set once at construction, so the path follows the working directory at that moment.
        /// </summary>
        private readonly string _templateFilePath;

        #endregion

        #region Construction

        /// <summary>
        /// Inilization of <see cref="LegendCreator"/>
        /// </summary>
        /// <param name="uidoc">The current instence of UIDocument</param>
        public LegendCreator(UIDocument uidoc)
        {
            _document = uidoc.Document;
            _uidoc = uidoc;
            _templateFilePath = GetTemplateFilePath();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the parent folder of the process working directory: a working directory of
        /// \Tools\Bin gives \Tools\LegendView.rvt.
        /// </summary>
        public string GetTemplateFilePath()
        {
            var root = Directory.GetParent(Environment.CurrentDirectory);
            return Path.Combine(root.FullName, $"LegendView.rvt");
        }

        /// <summary>
        /// Extract the legend view template and return the view
        /// </summary>
        /// <returns>The copied legend view</returns>
        public ElementId CopyLegendView()
        {
            try
            {
                // The template is opened as a separate document, and each exit below closes it
                // with false so no changes are saved back to it.
                using var templateDoc = _document.Application.OpenDocumentFile(_templateFilePath);
                var viewFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
                // Only the first non-type view whose ViewType is Legend is used; a template with
                // no legend view falls through to the invalid id.
                var templateLegend = new FilteredElementCollector(templateDoc).WherePasses(viewFilter).WhereElementIsNotElementType().Cast<View>().FirstOrDefault(a => a.ViewType == ViewType.Legend);
                if (templateLegend != null)
                {
                    var ids = new List<ElementId> { templateLegend.Id };
                    // The template view's id is copied into the active document, and the first id
                    // returned is taken as the new legend.
                    var newLegend = ViewElementQueries.CopyElements(templateDoc, _document, ids);
                    if (newLegend != null)
                    {
                        templateDoc.Close(false);
                        return newLegend.FirstOrDefault();
                    }
                }

                templateDoc.Close(false);
            }
            catch (Exception ex)
            {
                // Any failure is logged as fatal and ends in the invalid id below instead of an
                // exception.
                GeneralFunction.GetService<ICustomLogger>().Fatal(ex);
            }

            // Callers must check for ElementId.InvalidElementId, which is also returned when the
            // template has no legend or the copy yields null.
            return ElementId.InvalidElementId;
        }

        /// <summary>
        /// Creating the legend view based on <paramref name="legendView"/> and <paramref name="inputs"/>
        /// </summary>
        public void CreateLegend(View legendView, List<DrawingInput> inputs, bool isCustomStyle)
        {
            // With a null view nothing is drawn, but 100% progress and TaskFinished are still
            // raised, so the progress window still gets its end signal.
            if (legendView != null)
            {
                var filledRegionTypes = ViewElementQueries.GetFilledRegionType(_document);
                // Duplicates, by DrawingInput's own equality, are dropped before counting, so
                // inputCount covers only distinct items.
                inputs = inputs.Distinct().ToList();
                var count = 0;
                var inputCount = inputs.Count;
                // Progress is reported once every tenth of the items, and for every item when
                // there are fewer than ten. 25 inputs give a step of 2 with reports at counts 0,
                // 2, 4 and so on, and count 10 reports 10*100/25 = 40. 7 inputs give 7/10 = 0, so
                // the step becomes 1.
                var percentStep = inputCount / 10 == 0 ? 1 : inputCount / 10;
                var plainModifier = new TransparencyModifier();
                #region TextNotes

                foreach (var input in inputs)
                {
                    if (input.TypeName == InputTypes.Text)
                    {
                        // count rises only for text, rectangle and line items, so items of other
                        // types add to inputCount but not to count, and the last report can stay
                        // below 100 until the closing call.
                        if (count % percentStep == 0)
                        {
                            var percent = count * 100 / inputCount;
                            ReadProgress?.Invoke(percent);
                        }

                        // A failure on one text item skips just that item; it is still counted, so
                        // progress keeps moving.
                        try
                        {
                            // Without a custom style, a text style element is resolved from the
                            // item's height, bold, italic, underline and font family and passed to
                            // input.Set before drawing; with a custom style the item is drawn as
                            // it is.
                            if (!isCustomStyle)
                            {
                                var height = input.CellFont.Size;
                                var bold = input.CellFont.IsBold;
                                var italic = input.CellFont.IsItalic;
                                var underline = input.CellFont.IsUnderlined;
                                var family = input.CellFont.Name;
                                var styleElement = VisualizationState.GetTextStyle(height, bold, italic, underline, family, _document);
                                input.TextStyleId = styleElement.Id;
                            }

                            var textNote = VisualizationState.DrawTextNote(_document, legendView, input.Value, input);
                            // Long notes keep their first 99 characters plus "...", so a
                            // 150-character text becomes 102 characters.
                            if (textNote.Text.Length > 100)
                            {
                                var newContent = textNote.Text.Remove(99);
                                textNote.Text = $"{newContent}...";
                            }
                        }
                        catch (Exception)
                        {
                        }

                        count++;
                    }
                }
                #endregion

                #region Rectangle

                // The "<Invisible lines>" graphics style is looked up once for all rectangles; if
                // none exists, FirstOrDefault gives null and regions keep their default boundary
                // style.
                var startIndex = new FilteredElementCollector(_document).WhereElementIsNotElementType().OfType<GraphicsStyle>().Where(a => a.Name == "<Invisible lines>").Select(a => a.Id).FirstOrDefault();

                foreach (var input in inputs)
                {
                    if (input.TypeName == InputTypes.Rectangle)
                    {
                        if (count % percentStep == 0)
                        {
                            var percent = count * 100 / inputCount;
                            ReadProgress?.Invoke(percent);
                        }

                        try
                        {
                            // Each value is divided by 12 on its way to Revit coordinates, which
                            // are in feet.
                            var x = Convert.ToDouble(input.Point1) / 12.0;
                            var y = Convert.ToDouble(input.Point2) / 12.0;
                            var w = Convert.ToDouble(input.Point3) / 12.0;
                            var h = Convert.ToDouble(input.Point4) / 12.0;
                            var regionColor = input.FillBackgroundColor;
                            // Point3 (the width) sets the Y position of the outline and half Point4 (the height) sets
                            // its X extent. For example, Point1..Point4 = 24, 48, 6 and 12 give
                            // x=2, y=4, w=0.5 and h=1, with corners (2,3.5), (2.5,3.5), (2.5,3)
                            // and (2,3).
                            var curvesPoints = new List<XYZ>()
                            {
                                new XYZ(x,y-w,0),
                                new XYZ(x+h/2,y-w,0),
                                new XYZ(x+h/2,y-2*w,0),
                                new XYZ(x,y-2*w,0),
                            };
                            // The offset runs before the closing point is added, because Offset
                            // already treats the list as a closed ring and a repeated first point
                            // would give a zero-length edge.
                            curvesPoints = Offset(curvesPoints, -0.001);
                            curvesPoints.Add(curvesPoints.First());
                            var points = new List<XYZ>();
                            foreach (var p in curvesPoints)
                            {
                                // Every point, including the repeated first one, is lifted 0.3
                                // (0.025 × 12) in Y, so the example outline ends up between Y 3.3
                                // and 3.8.
                                var np = p + new XYZ(0, 0.025, 0) * 12;
                                points.Add(np);
                            }

                            var boundary = new List<CurveLoop>();
                            var cLoop = new CurveLoop();
                            // Four lines join the five points, and the last one runs from the
                            // fourth corner back to the first, closing the loop that
                            // FilledRegion.Create needs.
                            for (var i = 0; i <= 3; i++)
                            {
                                var l = Line.CreateBound(points[i], points[i + 1]);
                                cLoop.Append(l);
                            }

                            boundary.Add(cLoop);
                            var filledRegion = FilledRegion.Create(_document, filledRegionTypes.Id, legendView.Id, boundary);
                            if (startIndex != null && startIndex != ElementId.InvalidElementId)
                            {
                                filledRegion.SetLineStyleId(startIndex);
                            }

                            if (!regionColor.Equals(System.Drawing.Color.Transparent))
                            {
                                var graphicsSetting = new OverrideGraphicSettings();
                                var revitColor = regionColor.ToRevitColor();
                                graphicsSetting = graphicsSetting.SetSurfaceForegroundPatternColor(revitColor);
                                plainModifier.SetSurfaceTransparency(graphicsSetting, regionColor);
                                legendView.SetElementOverrides(filledRegion.Id, graphicsSetting);
                            }

                            _document.AssignSubCategory(legendView, filledRegion.Id);
                        }
                        catch (Exception)
                        {
                        }

                        count++;
                    }
                    else if (input.TypeName == InputTypes.Line)
                    {
                        if (count % percentStep == 0)
                        {
                            var percent = count * 100 / inputCount;
                            ReadProgress?.Invoke(percent);
                        }

                        // For line items, Point1 and Point2 hold the start point and Point3 and Point4 hold
                        // the end point, each divided by 12 like the rectangle values.
                        var x1 = Convert.ToDouble(input.Point1) / 12.0;
                        var y1 = Convert.ToDouble(input.Point2) / 12.0;
                        var x2 = Convert.ToDouble(input.Point3) / 12.0;
                        var y2 = Convert.ToDouble(input.Point4) / 12.0;
                        // Line drawing has no try block, so an exception here leaves CreateLegend
                        // before the final progress and TaskFinished calls.
                        VisualizationState.DrawLine(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0), input.FillBackgroundColor, legendView, _document);
                        count++;
                    }
                }
                #endregion


                // After drawing, the open UI view that shows the legend is found by id and zoomed
                // to fit; if the legend is not open, no zoom happens.
                using var legendWindow = _uidoc.GetOpenUIViews().GetEnumerator();
                while (legendWindow.MoveNext())
                {
                    var uiViews = legendWindow.Current;
                    var viewId = uiViews.ViewId;
                    if (_document.GetElement(viewId).Id == legendView.Id)
                    {
                        uiViews.ZoomToFit();
                        break;
                    }
                }
            }

            ReadProgress?.Invoke(100);
            TaskFinished?.Invoke();
        }

        /// <summary>
        /// Offsets the edges of a closed polygon
        /// </summary>
        /// <param name="points">The edge of input rectangle</param>
        /// <param name="delta">The value applied to each edge direction</param>
        public List<XYZ> Offset(List<XYZ> points, double delta)
        {
            // For each vertex, the incoming edge (previous to current) and the outgoing edge
            // (current to next) become unit directions rotated by delta. Each edge is shifted by a
            // perpendicular taken against the polygon normal, and the new vertex is where the two
            // shifted edges cross. The result has one point per input point, and every point is
            // computed from the unchanged input list.
            var newPoints = new List<XYZ>();
            var count = points.Count;
            for (var i = 0; i < count; i++)
            {
                // Indices wrap around the ring: with four points, vertex 0 pairs with 3 as
                // previous and 1 as next, and vertex 3 pairs with 2 and 0.
                var prev_index = i - 1;
                if (prev_index < 0)
                {
                    prev_index += count;
                }
                var next_index = (i + 1) % count;

                var vector_i = new Vector3D(points[i].X - points[prev_index].X, points[i].Y - points[prev_index].Y, points[i].Z - points[prev_index].Z);
                vector_i.Normalize();
                vector_i = vector_i.Rotate(delta);
                var perp_i = vector_i.PerpVectorXY(GetPolygonNormal(points));
                var raw_point1 = new Point3D(points[prev_index].X + perp_i.X, points[prev_index].Y + perp_i.Y, points[prev_index].Z + perp_i.Z).ToXYZ();
                var raw_point2 = new Point3D(points[i].X + perp_i.X, points[i].Y + perp_i.Y, points[i].Z + perp_i.Z).ToXYZ();

                var vector_j = new Vector3D(points[next_index].X - points[i].X, points[next_index].Y - points[i].Y, points[next_index].Z - points[i].Z);
                vector_j.Normalize();
                vector_j = vector_j.Rotate(delta);
                var perp_j = vector_j.PerpVectorXY(GetPolygonNormal(points));
                var raw_point3 = new Point3D(points[i].X + perp_j.X, points[i].Y + perp_j.Y, points[i].Z + perp_j.Z).ToXYZ();
                var raw_point4 = new Point3D(points[next_index].X + perp_j.X, points[next_index].Y + perp_j.Y, points[next_index].Z + perp_j.Z).ToXYZ();

                // The crossing point of the two shifted edges becomes the new vertex, and the
                // second out value is discarded.
                LineLineIntersect(out var pintersect, out _, raw_point1, raw_point2, raw_point3, raw_point4);
                newPoints.Add(pintersect);
            }

            return newPoints;
        }

        #endregion
    }
}
