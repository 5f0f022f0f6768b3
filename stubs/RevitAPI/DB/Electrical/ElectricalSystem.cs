// Revit API stand-in (host program): an electrical circuit, fed from the panel (electrical equipment) it is assigned to.
namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalSystem : Element
    {
        /// <summary>The panel the circuit is fed from; a test sets it when it builds the model.</summary>
        public FamilyInstance BaseEquipment { get; set; }
    }
}
