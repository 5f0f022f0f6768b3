// Revit API stand-in (host program): a connector of an MEP element.
namespace Autodesk.Revit.DB
{
    public class Connector : APIObject
    {
        public XYZ Origin { get; set; } = XYZ.Zero;
        public Element Owner { get; set; }
        public bool IsConnected { get; set; }
    }
}
