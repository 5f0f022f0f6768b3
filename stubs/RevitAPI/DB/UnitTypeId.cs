// Revit API stand-in (host program): the identifiers of the units used.
namespace Autodesk.Revit.DB
{
    public static class UnitTypeId
    {
        public static ForgeTypeId General => new ForgeTypeId("autodesk.unit.unit:general-1.0.0");
        public static ForgeTypeId Feet => new ForgeTypeId("autodesk.unit.unit:feet-1.0.1");
        public static ForgeTypeId FeetFractionalInches => new ForgeTypeId("autodesk.unit.unit:feetFractionalInches-1.0.0");
        public static ForgeTypeId FractionalInches => new ForgeTypeId("autodesk.unit.unit:fractionalInches-1.0.0");
        public static ForgeTypeId Inches => new ForgeTypeId("autodesk.unit.unit:inches-1.0.1");
        public static ForgeTypeId Meters => new ForgeTypeId("autodesk.unit.unit:meters-1.0.1");
        public static ForgeTypeId MetersCentimeters => new ForgeTypeId("autodesk.unit.unit:metersCentimeters-1.0.0");
        public static ForgeTypeId Decimeters => new ForgeTypeId("autodesk.unit.unit:decimeters-1.0.1");
        public static ForgeTypeId Centimeters => new ForgeTypeId("autodesk.unit.unit:centimeters-1.0.1");
        public static ForgeTypeId Millimeters => new ForgeTypeId("autodesk.unit.unit:millimeters-1.0.1");
        public static ForgeTypeId Degrees => new ForgeTypeId("autodesk.unit.unit:degrees-1.0.1");

        /// <summary>How many of the unit make one internal unit (foot, radian); 1 for units without a factor here.</summary>
        internal static double PerInternal(ForgeTypeId unit)
        {
            if (unit == null) return 1.0;
            if (unit == Inches || unit == FractionalInches) return 12.0;
            if (unit == Meters || unit == MetersCentimeters) return 0.3048;
            if (unit == Decimeters) return 3.048;
            if (unit == Centimeters) return 30.48;
            if (unit == Millimeters) return 304.8;
            if (unit == Degrees) return 180.0 / System.Math.PI;
            return 1.0;
        }
    }
}
