/*
 * The two checks PanelParameter.SetImageIndicator asks of a parameter: a header is a cell that
 * shows text without a Revit parameter behind it, an image parameter is one whose value is an image.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.PanelLink.Models
{
    public static class PanelParameterExtensions
    {
        public static bool IsHeader(this PanelParameter parameter) => parameter.Param == null;

        public static bool IsImageParam(this PanelParameter parameter) =>
            parameter.Param?.Definition?.GetDataType() == SpecTypeId.Reference.Image;
    }
}
