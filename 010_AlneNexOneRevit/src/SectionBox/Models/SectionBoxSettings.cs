/*
 * Holds one run's target view, per-side padding, elements and applied flag.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.SectionBox.Models;

public class SectionBoxSettings
{
    public View3D? SelectedView { get; set; }
    public double Buffer { get; set; }
    public List<Element>? SelectedElements { get; set; }
    public bool IsEnabeled { get; set; }
}
