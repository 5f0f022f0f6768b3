// Revit API stand-in (host program): the specs (data types) the stand-in knows, as SpecUtils lists them.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class SpecUtils
    {
        public static IList<ForgeTypeId> GetAllSpecs() => new List<ForgeTypeId>
        {
            SpecTypeId.String.Text, SpecTypeId.String.MultilineText, SpecTypeId.String.Url,
            SpecTypeId.Int.Integer, SpecTypeId.Number, SpecTypeId.Boolean.YesNo,
            SpecTypeId.Length, SpecTypeId.Area, SpecTypeId.Volume, SpecTypeId.Angle, SpecTypeId.Slope,
            SpecTypeId.Mass, SpecTypeId.AreaForce,
            SpecTypeId.Reference.Material, SpecTypeId.Reference.Image, SpecTypeId.Reference.FillPattern
        };

        public static bool IsSpec(ForgeTypeId specTypeId) => specTypeId != null && specTypeId.TypeId.StartsWith("autodesk.spec");
    }
}
