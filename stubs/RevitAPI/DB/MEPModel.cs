// Revit API stand-in (host program): the MEP part of a family instance (connectors and systems; empty here).
namespace Autodesk.Revit.DB
{
    public class MEPModel : APIObject
    {
        public ConnectorManager ConnectorManager { get; set; }
    }
}
