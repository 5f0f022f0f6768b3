// Revit API stand-in (host program): a connector of a family document.
namespace Autodesk.Revit.DB
{
    public class ConnectorElement : Element
    {
        public XYZ Origin { get; set; } = XYZ.Zero;
        public Domain Domain { get; set; } = Domain.DomainUndefined;
        public bool IsPrimary { get; set; }
        public string Description { get; set; } = string.Empty;
    }

    public enum Domain { DomainUndefined = 0, DomainHvac = 1, DomainElectrical = 2, DomainPiping = 3, DomainCableTrayConduit = 4 }
}
