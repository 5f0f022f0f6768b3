// Revit API stand-in (host program): the graphic overrides of an element, category or filter in a view.
namespace Autodesk.Revit.DB
{
    public class OverrideGraphicSettings : APIObject
    {
        public OverrideGraphicSettings() { }
        public OverrideGraphicSettings(OverrideGraphicSettings other)
        {
            ProjectionLineColor = other.ProjectionLineColor; CutLineColor = other.CutLineColor; SurfaceForegroundPatternColor = other.SurfaceForegroundPatternColor;
            SurfaceForegroundPatternId = other.SurfaceForegroundPatternId; SurfaceBackgroundPatternColor = other.SurfaceBackgroundPatternColor; SurfaceBackgroundPatternId = other.SurfaceBackgroundPatternId;
            CutForegroundPatternColor = other.CutForegroundPatternColor; CutForegroundPatternId = other.CutForegroundPatternId; CutBackgroundPatternColor = other.CutBackgroundPatternColor;
            CutBackgroundPatternId = other.CutBackgroundPatternId; Transparency = other.Transparency; Halftone = other.Halftone; ProjectionLineWeight = other.ProjectionLineWeight;
            CutLineWeight = other.CutLineWeight; IsSurfaceForegroundPatternVisible = other.IsSurfaceForegroundPatternVisible; DetailLevel = other.DetailLevel;
        }
        public Color ProjectionLineColor { get; private set; } = Color.InvalidColorValue;
        public Color CutLineColor { get; private set; } = Color.InvalidColorValue;
        public Color SurfaceForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId SurfaceForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public Color SurfaceBackgroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId SurfaceBackgroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public Color CutForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId CutForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public Color CutBackgroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId CutBackgroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public int Transparency { get; private set; }
        public bool Halftone { get; private set; }
        public int ProjectionLineWeight { get; private set; } = -1;
        public int CutLineWeight { get; private set; } = -1;
        public bool IsSurfaceForegroundPatternVisible { get; private set; } = true;
        public ViewDetailLevel DetailLevel { get; private set; } = ViewDetailLevel.Undefined;

        public ElementId ProjectionLinePatternId { get; private set; } = ElementId.InvalidElementId;
        public ElementId CutLinePatternId { get; private set; } = ElementId.InvalidElementId;
        public OverrideGraphicSettings SetProjectionLinePatternId(ElementId linePatternId) { ProjectionLinePatternId = linePatternId; return this; }
        public OverrideGraphicSettings SetCutLinePatternId(ElementId linePatternId) { CutLinePatternId = linePatternId; return this; }
        public OverrideGraphicSettings SetProjectionLineColor(Color color) { ProjectionLineColor = color; return this; }
        public OverrideGraphicSettings SetCutLineColor(Color color) { CutLineColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) { SurfaceForegroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId fillPatternId) { SurfaceForegroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternColor(Color color) { SurfaceBackgroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternId(ElementId fillPatternId) { SurfaceBackgroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternColor(Color color) { CutForegroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternId(ElementId fillPatternId) { CutForegroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetCutBackgroundPatternColor(Color color) { CutBackgroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetCutBackgroundPatternId(ElementId fillPatternId) { CutBackgroundPatternId = fillPatternId; return this; }
        public OverrideGraphicSettings SetSurfaceTransparency(int transparency) { Transparency = transparency; return this; }
        public OverrideGraphicSettings SetHalftone(bool halftone) { Halftone = halftone; return this; }
        public OverrideGraphicSettings SetProjectionLineWeight(int lineWeight) { ProjectionLineWeight = lineWeight; return this; }
        public OverrideGraphicSettings SetCutLineWeight(int lineWeight) { CutLineWeight = lineWeight; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternVisible(bool visible) { IsSurfaceForegroundPatternVisible = visible; return this; }
        public OverrideGraphicSettings SetDetailLevel(ViewDetailLevel detailLevel) { DetailLevel = detailLevel; return this; }
    }
}
