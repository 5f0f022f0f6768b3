/*
 * Reads the display unit set for length in a document's project units and returns either its type
 * identifier or a short bracketed symbol for labels.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Helpers
{
    public static class UnitHelper
    {
        /// <summary>
        /// These are conversion factors, and together they give 25.4 × 12 = 304.8 mm per foot.
        /// </summary>
        public static double MmPerInch = 25.4;
        public static double InchesPerFoot = 12.0;
        
        public static string GetLengthUnitIdentifier(Document doc)
        {
            return doc.GetUnits().GetFormatOptions(SpecTypeId.Length).GetUnitTypeId().TypeId;
        }

        public static string GetLengthUnitSymbol(Document doc)
        {
            var unitSymbol = string.Empty;
            // Compound formats map to their larger unit, so meters-and-centimeters gives " (m)",
            // and any unit not tested below returns the empty string.
            var unit = doc.GetUnits().GetFormatOptions(SpecTypeId.Length).GetUnitTypeId();
            if (unit == UnitTypeId.Meters || unit == UnitTypeId.MetersCentimeters)
            {
                // The leading space lets callers append the symbol straight after a label, as in
                // "Length" + " (m)".
                unitSymbol = " (m)";
            }
            else if (unit == UnitTypeId.Feet || unit == UnitTypeId.FeetFractionalInches)
            {
                unitSymbol = " (ft)";
            }
            else if (unit == UnitTypeId.Centimeters)
            {
                unitSymbol = " (cm)";
            }
            else if (unit == UnitTypeId.Millimeters)
            {
                unitSymbol = " (mm)";
            }
            else if (unit == UnitTypeId.Decimeters)
            {
                unitSymbol = " (dm)";
            }
            else if (unit == UnitTypeId.Inches || unit == UnitTypeId.FractionalInches)
            {
                unitSymbol = " (in)";
            }

            return unitSymbol;
        }
    }
}
