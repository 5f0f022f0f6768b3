/*
 * Holds process-wide static state that visualization steps share: queued text elements to move and
 * a graphics style for each border line style.
 */
using System.Collections.Generic;
using AlneNex.One.Commons.VisualizeFeature.Models;

namespace Support
{
    internal static partial class VisualizationState
    {

        internal static List<TextElementToMove> TextElementsToMove { get; set; } = new List<TextElementToMove>();

        internal static Dictionary<BorderLinestyles, Autodesk.Revit.DB.GraphicsStyle> LineStyles { get; set; } = new Dictionary<BorderLinestyles, Autodesk.Revit.DB.GraphicsStyle>();
    }
}
