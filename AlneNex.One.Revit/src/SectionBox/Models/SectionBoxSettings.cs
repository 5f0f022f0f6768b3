/*
 * Holds one run's target view, per-side padding, elements and applied flag.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.SectionBox.Models;

public class SectionBoxSettings
{
    /// <summary>
    /// The settings in force for the add-in; their Buffer is the least size of a fitted box.
    /// </summary>
    public static SectionBoxSettings Current { get; set; } = new SectionBoxSettings();

    public View3D? SelectedView { get; set; }
    public double Buffer { get; set; }
    public List<Element>? SelectedElements { get; set; }
    public bool IsEnabeled { get; set; }
}
