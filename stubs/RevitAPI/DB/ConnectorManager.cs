// Revit API stand-in (host program): the connectors of an MEP element.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ConnectorManager : APIObject
    {
        public List<Connector> Items { get; } = new List<Connector>();
        public IEnumerable Connectors => Items;
    }
}
