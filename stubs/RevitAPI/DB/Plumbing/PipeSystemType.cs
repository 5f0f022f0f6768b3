// Revit API stand-in (host program): the kinds of piping systems.
namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeSystemType { UndefinedSystemType = 0, SupplyHydronic = 7, ReturnHydronic = 8, DomesticHotWater = 17, DomesticColdWater = 19, Sanitary = 16, OtherPipe = 23 }
}
