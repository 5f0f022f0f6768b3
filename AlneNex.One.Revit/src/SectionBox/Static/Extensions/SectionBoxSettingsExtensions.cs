/*
 * Reads and fills one run's section box settings: the elements to fit the box around, the 3D view
 * that gets it and the padding added on every side.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.SectionBox.Models;

namespace AlneNex.One.Revit.SectionBox.Static.Extensions;

public static class SectionBoxSettingsExtensions
{
    public static void SetElements(this SectionBoxSettings settings, List<Element> elements) => settings.SelectedElements = elements;

    public static List<Element> GetElements(this SectionBoxSettings settings) => settings.SelectedElements;

    public static void SetView(this SectionBoxSettings settings, View3D view) => settings.SelectedView = view;

    public static View3D GetView(this SectionBoxSettings settings) => settings.SelectedView;

    public static void SectionBoxBuffer(this SectionBoxSettings settings, double buffer) => settings.Buffer = buffer;
}
