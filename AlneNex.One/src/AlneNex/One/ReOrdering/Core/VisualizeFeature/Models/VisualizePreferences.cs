/*
 * Serializable set of visualize settings: colour ramps, lightness range, edge display and the
 * preview brush. The known-type list lets the serializer rebuild the brushes, colours and
 * transforms inside the graph.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Runtime.Serialization;
using System;
using AlneNex.One.Commons.VisualizeFeature.Models;

namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;

[Serializable]
[KnownType(typeof(SolidColorBrush))]
[KnownType(typeof(GradientBrush))]
[KnownType(typeof(LinearGradientBrush))]
[KnownType(typeof(Color))]
[KnownType(typeof(MatrixTransform))]
[KnownType(typeof(Matrix))]
public class VisualizePreferences
{
    public VisualizePreferences()
    {
    }

    /// <summary>
    /// Marked optional, so files saved without the preview fields still load; the post-load hook
    /// then supplies a brush.
    /// </summary>
    [OptionalField]
    public bool PreviewColor;

    [OptionalField]
    public SolidColorBrush PreviewBrush;

    public List<ColorRamp> ColorRamps { get; set; }
    public double MinLightness { get; set; }
    public double MaxLightness { get; set; }
    public bool VisualizeEdges { get; set; }

    /// <summary>
    /// Which colours the instances take from their materials.
    /// </summary>
    public int MaterialColorsType { get; set; }

    /// <summary>
    /// Whether colours go to every instance rather than to the checked ones.
    /// </summary>
    public bool ApplyColorsToAllInstances { get; set; }

    [OnDeserializing()]
    private void OnDeserializing(StreamingContext sc)
    {
    }

    [OnDeserialized()]
    private void OnDeserialized(StreamingContext sc)
    {
        // A missing brush gets the RGB 255, 69, 0 default and turns the preview on, whatever
        // PreviewColor held before.
        if (PreviewBrush == null)
        {
            SetPreviewColor();
        }
    }

    public void SetPreviewColor()
    {
        PreviewBrush = CreateDefaultBrush();
        PreviewColor = true;
    }

    internal static SolidColorBrush CreateDefaultBrush() => new(Color.FromRgb(255, 69, 0));
}
