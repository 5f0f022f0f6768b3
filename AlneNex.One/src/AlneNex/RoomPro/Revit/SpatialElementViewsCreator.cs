/*
 * Makes the views of a room or space in the host document (inside the caller's transaction):
 * sections or elevations looking at its sides, and a plan callout around it.
 * The sides come from the element's outer boundary loop (in host coordinates, pieces shorter than
 * the bound line tolerance left out), grouped by the compass direction their outward normal points
 * to: the four cardinal ones, or all eight when intercardinal names are on. Each group gets one
 * view looking from inside the room at those pieces: its cut plane DistanceBeforeBoundary in front
 * of the nearest piece, its far clip FarClipOffset behind the farthest, widened by the left and
 * right offsets, from OffsetBottom below the level up to the section height. Elevations hang on
 * one marker in the middle of a rectangular room when UseOneMarker is on, else on a marker per
 * side. A name is the naming parts joined by the separator, then the compass value of the side
 * (DoCardinal) or its count around the room. Whatever fails is added to the reports; the views of
 * an element made before are deleted when it gets new ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.QuickViews.Models.Profile;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Models;
using Support;

namespace AlneNex.RoomPro.Revit
{
    public class SpatialElementViewsCreator
    {
        private readonly Document _document;
        private readonly List<ViewsReport> _reports;

        public SpatialElementViewsCreator(Document document, List<ViewsReport> reports)
        {
            _document = document;
            _reports = reports;
        }

        /// <summary>One side of the room: the boundary pieces whose outside faces one compass direction.</summary>
        internal sealed class Side
        {
            public SortingDirections Direction { get; init; }
            /// <summary>The direction the view looks in: the outward normal of the side's longest piece.</summary>
            public XYZ Look { get; init; }
            public List<Curve> Curves { get; } = new();
        }

        public List<View> CreateSectionsOrElevations(ModelSpatialElement element, SectionAndElevationUserSettings settings)
        {
            var viewSettings = settings.SectionViewSettings;
            var naming = settings.SectionNamingConfigurationSettings;
            var kind = viewSettings.SectionOrElevation == SectionOrElevation.Section ? LangDictQV.Section : LangDictQV.Elevation;
            var boundary = GetBoundary(element, viewSettings.BoundLineTolerance);
            if (boundary.Count == 0)
            {
                Report(element, kind, LangDictQV.CantCreateViews);
                return new List<View>();
            }

            var cardinal = CardinalDirectionNamingSettings.FromSaved(naming.CardinalDirectionNamingSettings);
            var sides = GetSides(boundary, naming.DoCardinal && cardinal.IncludeIntercardinalDirections);
            var typeId = FindViewType(viewSettings.SectionOrElevation == SectionOrElevation.Section ? ViewFamily.Section : ViewFamily.Elevation,
                viewSettings.SectionOrElevation == SectionOrElevation.Section ? viewSettings.SectionType : viewSettings.ElevationType);
            if (typeId == null)
            {
                Report(element, kind, LangDictQV.CantCreateViews);
                return new List<View>();
            }

            var baseElevation = GetBaseElevation(element);
            var height = viewSettings.SectionHeightReference == SectionHeightReference.Absolute
                ? viewSettings.AbsoluteSectionHeight
                : GetInstanceHeight(element.Element) + viewSettings.RelativeSectionHeight;

            DeleteViews(element, element.SectionElevationViewIds);
            var views = viewSettings.SectionOrElevation == SectionOrElevation.Section
                ? sides.Select(side => (View)ViewSection.CreateSection(_document, typeId, GetSideBox(side, viewSettings, baseElevation, height))).ToList()
                : CreateElevations(element, sides, boundary, viewSettings, typeId, baseElevation, height);
            if (views.Count == 0) return views;

            var suffixes = naming.DoCardinal
                ? sides.Select(side => cardinal.GetValue(side.Direction)).ToList()
                : GetCountSuffixes(sides, naming);
            var baseName = GetBaseName(element, naming);
            for (var i = 0; i < views.Count; i++)
            {
                views[i].Name = string.Join(naming.Separator ?? string.Empty, new[] { baseName, suffixes[i] }.Where(s => !string.IsNullOrEmpty(s)));
                ApplyViewSettings(element, kind, views[i], viewSettings.Scale, viewSettings.ViewDetailLevel, viewSettings.ViewTemplateId, viewSettings.Phase,
                    settings.ParametersSettings);
            }

            element.SectionElevationViewIds = views.Select(v => v.Id.Value).ToList();
            return views;
        }

        public View CreateCallout(ModelSpatialElement element, CalloutUserSettings settings)
        {
            var viewSettings = settings.CalloutViewSettings;
            var boundary = GetBoundary(element, 0);
            if (boundary.Count == 0)
            {
                Report(element, LangDictQV.CallOut, LangDictQV.CantCreateViews);
                return null;
            }

            var plan = FindPlanView(element);
            if (plan == null)
            {
                Report(element, LangDictQV.CallOut, LangDictQV.CanNotCreateCallOut);
                return null;
            }

            var points = boundary.SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            var offset = viewSettings.OffsetFromBoundary;
            var min = new XYZ(points.Min(p => p.X) - offset, points.Min(p => p.Y) - offset, plan.GenLevel?.Elevation ?? 0);
            var max = new XYZ(points.Max(p => p.X) + offset, points.Max(p => p.Y) + offset, plan.GenLevel?.Elevation ?? 0);
            var typeId = FindViewType(ViewFamily.FloorPlan, viewSettings.CallOutType) ?? FindViewType(ViewFamily.Detail, viewSettings.CallOutType) ?? plan.GetTypeId();

            DeleteViews(element, element.CallOutViewIds);
            var view = ViewSection.CreateCallout(_document, plan.Id, typeId, min, max);
            view.Name = string.Join(settings.NamingConfigurationSettings.Separator ?? string.Empty,
                new[] { GetBaseName(element, settings.NamingConfigurationSettings), LangDictQV.CallOut }.Where(s => !string.IsNullOrEmpty(s)));
            if ((CallOutShape)viewSettings.CallOutShape == CallOutShape.AlignedWithRoomBoundary)
            {
                var shape = GetOffsetLoop(boundary, offset);
                var shapeManager = view.GetCropRegionShapeManager();
                if (shape != null && shapeManager.IsCropRegionShapeValid(shape)) shapeManager.SetCropShape(shape);
                else Report(element, LangDictQV.CallOut, LangDictQV.CallOutWarring);
            }
            ApplyViewSettings(element, LangDictQV.CallOut, view, viewSettings.Scale, viewSettings.ViewDetailLevel, viewSettings.ViewTemplateId,
                viewSettings.Phase, settings.ParametersSettings);
            element.CallOutViewIds = new List<long> { view.Id.Value };
            return view;
        }

        /// <summary>The outer boundary loop in host coordinates, without pieces shorter than the tolerance.</summary>
        internal static List<Curve> GetBoundary(ModelSpatialElement element, double tolerance)
        {
            var loops = element.Element.GetBoundarySegments(new SpatialElementBoundaryOptions());
            if (loops == null || loops.Count == 0) return new List<Curve>();
            var transform = element.Transform;
            return loops[0].Select(s => s.GetCurve()).Where(c => c != null && c.Length >= tolerance)
                .Select(c => transform.IsIdentity ? c : c.CreateTransformed(transform)).ToList();
        }

        /// <summary>
        /// The boundary moved outwards by the offset, each corner where two moved pieces meet; null
        /// when a piece is curved or two neighbours run parallel.
        /// </summary>
        internal static CurveLoop GetOffsetLoop(List<Curve> boundary, double offset)
        {
            if (boundary.Any(c => c is not Line)) return null;
            var sign = SignedArea(boundary) >= 0 ? 1 : -1;
            var moved = boundary.Select(c =>
            {
                var start = c.GetEndPoint(0);
                var along = (c.GetEndPoint(1) - start).Normalize();
                return (Point: start + new XYZ(along.Y * sign, -along.X * sign, 0) * offset, Along: along);
            }).ToList();
            var corners = new List<XYZ>();
            for (var i = 0; i < moved.Count; i++)
            {
                var (p, d) = moved[(i + moved.Count - 1) % moved.Count];
                var (q, e) = moved[i];
                var cross = d.X * e.Y - d.Y * e.X;
                if (Math.Abs(cross) < 1e-9) return null;
                var t = ((q.X - p.X) * e.Y - (q.Y - p.Y) * e.X) / cross;
                corners.Add(p + d * t);
            }

            try
            {
                return CurveLoop.Create(corners.Select((c, i) => (Curve)Line.CreateBound(c, corners[(i + 1) % corners.Count])).ToList());
            }
            catch (Autodesk.Revit.Exceptions.ArgumentsInconsistentException)
            {
                return null;
            }
        }

        private static double SignedArea(List<Curve> boundary)
        {
            var points = boundary.Select(c => c.GetEndPoint(0)).ToList();
            return points.Select((p, i) => p.X * points[(i + 1) % points.Count].Y - points[(i + 1) % points.Count].X * p.Y).Sum();
        }

        internal static List<Side> GetSides(List<Curve> boundary, bool includeIntercardinal)
        {
            // A counterclockwise loop (positive area) has its outside on the right of each piece.
            var sign = SignedArea(boundary) >= 0 ? 1 : -1;
            var step = includeIntercardinal ? 45.0 : 90.0;
            var sides = new Dictionary<SortingDirections, Side>();
            foreach (var curve in boundary.OrderByDescending(c => c.Length))
            {
                var along = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
                var normal = new XYZ(along.Y * sign, -along.X * sign, 0);
                var angle = (Math.Atan2(normal.X, normal.Y) * 180 / Math.PI + 360) % 360;
                var direction = (SortingDirections)((int)Math.Round(angle / step) * (int)(step / 45) % 8);
                if (!sides.TryGetValue(direction, out var side))
                    sides[direction] = side = new Side { Direction = direction, Look = normal };
                side.Curves.Add(curve);
            }

            return sides.Values.OrderBy(s => s.Direction).ToList();
        }

        /// <summary>
        /// The view box of one side: BasisX to the right of the viewer, BasisY up, BasisZ towards the
        /// viewer; the cut plane at Z = 0 and the far clip at Min.Z.
        /// </summary>
        internal static BoundingBoxXYZ GetSideBox(Side side, SectionViewSettings settings, double baseElevation, double height)
        {
            var right = new XYZ(side.Look.Y, -side.Look.X, 0);
            var points = side.Curves.SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            var minRight = points.Min(p => p.DotProduct(right));
            var maxRight = points.Max(p => p.DotProduct(right));
            var nearest = points.Min(p => p.DotProduct(side.Look));
            var farthest = points.Max(p => p.DotProduct(side.Look));
            var cut = nearest - settings.DistanceBeforeBoundary;
            var origin = right * ((minRight + maxRight) / 2) + side.Look * cut + new XYZ(0, 0, baseElevation);
            var halfWidth = (maxRight - minRight) / 2;
            return new BoundingBoxXYZ
            {
                Transform = new Transform(Transform.Identity) { Origin = origin, BasisX = right, BasisY = XYZ.BasisZ, BasisZ = -side.Look },
                Min = new XYZ(-halfWidth - settings.OffsetLeft, -settings.OffsetBottom, -(farthest - cut + settings.FarClipOffset)),
                Max = new XYZ(halfWidth + settings.OffsetRight, height, 0)
            };
        }

        private List<View> CreateElevations(ModelSpatialElement element, List<Side> sides, List<Curve> boundary, SectionViewSettings settings,
            ElementId typeId, double baseElevation, double height)
        {
            var plan = FindPlanView(element);
            if (plan == null)
            {
                Report(element, LangDictQV.Elevation, LangDictQV.CantCreateViews);
                return new List<View>();
            }

            var oneMarker = settings.UseOneMarker && IsRectangular(boundary, sides);
            if (settings.UseOneMarker && !oneMarker)
                Report(element, LangDictQV.Elevation, LangDictQV.ElevationSingleMarkerFallback);
            ElevationMarker marker = null;
            if (oneMarker)
            {
                var points = boundary.Select(c => c.GetEndPoint(0)).ToList();
                var center = new XYZ(points.Average(p => p.X), points.Average(p => p.Y), baseElevation);
                marker = CreateMarker(typeId, center, settings.Scale, sides[0].Look);
            }

            var views = new List<View>();
            foreach (var side in sides)
            {
                var box = GetSideBox(side, settings, baseElevation, height);
                var sideMarker = marker ?? CreateMarker(typeId, box.Transform.Origin, settings.Scale, side.Look);
                var view = sideMarker.CreateElevation(_document, plan.Id, MarkerIndex(side.Look, sides[0].Look, marker != null));
                view.CropBox = box;
                view.CropBoxActive = true;
                views.Add(view);
            }

            return views;
        }

        /// <summary>
        /// A marker whose sides line up with the given look direction: it is turned from the
        /// nearest compass side by what is left over.
        /// </summary>
        private ElevationMarker CreateMarker(ElementId typeId, XYZ origin, int scale, XYZ look)
        {
            var marker = ElevationMarker.CreateElevationMarker(_document, typeId, origin, scale);
            var turn = Angle(look) - QuarterOf(look) * 90;
            if (Math.Abs(turn) > 1e-9)
                ElementTransformUtils.RotateElement(_document, marker.Id, Line.CreateBound(origin, origin + XYZ.BasisZ), -turn * Math.PI / 180);
            return marker;
        }

        /// <summary>
        /// The marker index looking in the given direction: index 0 looks west, 1 north, 2 east,
        /// 3 south on a marker turned like the reference direction.
        /// </summary>
        private static int MarkerIndex(XYZ look, XYZ reference, bool sharedMarker)
        {
            var quarter = sharedMarker
                ? (QuarterOf(reference) + (int)Math.Round(((Angle(look) - Angle(reference)) % 360 + 360) % 360 / 90)) % 4
                : QuarterOf(look);
            return (quarter + 1) % 4;
        }

        /// <summary>Clockwise degrees from north.</summary>
        private static double Angle(XYZ direction) => (Math.Atan2(direction.X, direction.Y) * 180 / Math.PI + 360) % 360;

        /// <summary>The nearest compass side counted clockwise from north (0 north, 1 east, 2 south, 3 west).</summary>
        private static int QuarterOf(XYZ direction) => (int)Math.Round(Angle(direction) / 90) % 4;

        /// <summary>Four pieces at right angles, one per side.</summary>
        private static bool IsRectangular(List<Curve> boundary, List<Side> sides) =>
            boundary.Count == 4 && sides.Count == 4 && boundary.All(c => c is Line) &&
            boundary.Select((c, i) => ((Line)c).Direction.DotProduct(((Line)boundary[(i + 1) % 4]).Direction)).All(d => Math.Abs(d) < 1e-6);

        private static List<string> GetCountSuffixes(List<Side> sides, SectionNamingConfigurationSettings naming)
        {
            int Position(Side side) => naming.ClockOrder == ClockOrder.Clockwise
                ? ((int)side.Direction - (int)naming.Direction + 8) % 8
                : ((int)naming.Direction - (int)side.Direction + 8) % 8;

            var order = sides.OrderBy(Position).ToList();
            return sides.Select(side => CountValue(naming, order.IndexOf(side))).ToList();
        }

        private static string CountValue(SectionNamingConfigurationSettings naming, int index)
        {
            var start = naming.StartValue ?? string.Empty;
            if (naming.CountStyle == CountStyle.Alphabet)
            {
                var first = start.Length > 0 && char.IsLetter(start[0]) ? start[0] : 'A';
                return ((char)(first + index)).ToString();
            }

            return ((int.TryParse(start, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : 1) + index).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The naming parts joined by the separator; without parts, the number and name.</summary>
        private static string GetBaseName(ModelSpatialElement element, NamingConfigurationSettings naming)
        {
            var parts = naming.NamingParameters.Select(p => p.GetValue(element.Element)).Where(v => !string.IsNullOrEmpty(v)).ToList();
            return parts.Count > 0 ? string.Join(naming.Separator ?? string.Empty, parts) : $"{element.Number} {element.Name}".Trim();
        }

        private void ApplyViewSettings(ModelSpatialElement element, string kind, View view, int scale, int detailLevel, long templateId, string phase,
            ParametersSettings parameters)
        {
            view.Scale = scale;
            view.DetailLevel = (ViewDetailLevel)detailLevel;
            var phaseElement = new ElementCollector(_document).CollectPhases().FirstOrDefault(p => p.Name == phase);
            if (phaseElement != null) view.get_Parameter(BuiltInParameter.VIEW_PHASE)?.Set(phaseElement.Id);
            if (templateId != -1 && _document.GetElement(new ElementId(templateId)) is View template && template.IsTemplate)
                view.ViewTemplateId = template.Id;

            foreach (var info in parameters?.ParameterSettingInfos ?? new List<ParameterSettingInfo>())
            {
                var parameter = view.LookupParameter(info.ParameterName);
                if (parameter == null)
                    Report(element, kind, string.Format(LangDictQV.ParameterDelete, info.ParameterName));
                else if (parameter.IsReadOnly || !SetValue(parameter, info.ParameterValue))
                    Report(element, kind, string.Format(LangDictQV.ParameterNotAssign, info.ParameterName));
            }
        }

        private static bool SetValue(Parameter parameter, string value)
        {
            switch (parameter.StorageType)
            {
                case StorageType.String:
                    return parameter.Set(value ?? string.Empty);
                case StorageType.Integer:
                    return int.TryParse(value, out var integer) && parameter.Set(integer);
                case StorageType.Double:
                    return parameter.SetValueString(value ?? string.Empty);
                default:
                    return false;
            }
        }

        private void DeleteViews(ModelSpatialElement element, IEnumerable<long> viewIds)
        {
            var ids = element.ExistingViews(viewIds).Select(v => v.Id).ToList();
            if (ids.Count > 0) _document.Delete(ids);
        }

        private ElementId FindViewType(ViewFamily family, string name)
        {
            var types = new ElementCollector(_document).CollectViewTypes(family).ToList();
            return (types.FirstOrDefault(t => t.Name == name) ?? types.FirstOrDefault())?.Id;
        }

        /// <summary>
        /// A floor plan of the element's level (for a linked element, of the host level at or
        /// nearest its level's elevation).
        /// </summary>
        private ViewPlan FindPlanView(ModelSpatialElement element)
        {
            var level = element.Element.Level;
            if (level == null) return null;
            if (element.IsLinked) level = new ElementCollector(_document).FindMatchingOrNearestLevel(level);
            return new FilteredElementCollector(_document).OfClass(typeof(ViewPlan)).Cast<ViewPlan>()
                .Where(v => !v.IsTemplate && v.ViewType == ViewType.FloorPlan && v.GenLevel?.Id == level.Id)
                .OrderBy(v => v.Name).FirstOrDefault();
        }

        private static double GetBaseElevation(ModelSpatialElement element)
        {
            var levelElevation = element.Element.Level?.Elevation ?? 0;
            var baseOffset = element.Element is Room room ? room.BaseOffset : 0;
            return levelElevation + baseOffset + element.Transform.Origin.Z;
        }

        private static double GetInstanceHeight(SpatialElement element) => element switch
        {
            Room room => room.UnboundedHeight,
            Space space => space.UnboundedHeight,
            _ => 0
        };

        private void Report(ModelSpatialElement element, string kind, string message) =>
            _reports.Add(new ViewsReport($"{element.Number} {element.Name}".Trim(), kind, message));
    }
}
