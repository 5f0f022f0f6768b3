/*
 * Serializable visualization settings: color ramps, a lightness range, an edge flag that only this
 * assembly can set, and the ramp chosen for edges.
 */
using System;
using System.Collections.Generic;
using AlneNex.One.Commons.VisualizeFeature.Models;

namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    [Serializable]
    public class VisualizePreferences
    {
        public VisualizePreferences() { }
        public List<ColorRamp> ColorRamps { get; set; }
        public double MinLightness { get; set; }
        public double MaxLightness { get; set; }
        public bool VisualizeEdges { get; internal set; }
        public ColorRamp SelectedEdgeColorRamp { get; set; }
    }
}
