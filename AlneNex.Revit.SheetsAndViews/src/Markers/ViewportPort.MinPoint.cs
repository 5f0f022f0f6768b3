/*
 * The lower-left corner of the viewport's box on the sheet.
 */
using Autodesk.Revit.DB;

namespace Markers
{
    internal partial class ViewportPort
    {
        protected override XYZ ComputeViewPortMinPoint() => this.PortElementAsT.GetBoxOutline().MinimumPoint;
    }
}
