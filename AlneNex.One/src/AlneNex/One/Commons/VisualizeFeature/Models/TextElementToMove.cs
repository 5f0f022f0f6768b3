/*
 * Pairs a Revit text element's id with its original and new location, justification and text
 * angle.
 */
namespace AlneNex.One.Commons.VisualizeFeature.Models
{
    using Autodesk.Revit.DB;
    public class TextElementToMove
    {
        public ElementId Id { get; set; }
        public XYZ OriginalLocation { get; set; }
        public XYZ NewLocation { get; set; }
        public int Justification { get; set; }
        public double TextAngle { get; set; }
    }
}
