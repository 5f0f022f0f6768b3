// Revit API stand-in (host program): the identifiers of the data types (specs) used.
namespace Autodesk.Revit.DB
{
    public static class SpecTypeId
    {
        public static ForgeTypeId Angle => new ForgeTypeId("autodesk.spec.aec:angle-2.0.0");
        public static ForgeTypeId Area => new ForgeTypeId("autodesk.spec.aec:area-2.0.0");
        public static ForgeTypeId AreaForce => new ForgeTypeId("autodesk.spec.aec.structural:areaForce-2.0.0");
        public static ForgeTypeId Length => new ForgeTypeId("autodesk.spec.aec:length-2.0.0");
        public static ForgeTypeId Mass => new ForgeTypeId("autodesk.spec.aec:mass-2.0.0");
        public static ForgeTypeId Number => new ForgeTypeId("autodesk.spec:number-2.0.0");
        public static ForgeTypeId Slope => new ForgeTypeId("autodesk.spec.aec:slope-2.0.0");
        public static ForgeTypeId Volume => new ForgeTypeId("autodesk.spec.aec:volume-2.0.0");

        public static class Boolean { public static ForgeTypeId YesNo => new ForgeTypeId("autodesk.spec:spec.bool-1.0.0"); }
        public static class Int { public static ForgeTypeId Integer => new ForgeTypeId("autodesk.spec:spec.int64-2.0.0"); }
        public static class String
        {
            public static ForgeTypeId Text => new ForgeTypeId("autodesk.spec:spec.string-2.0.0");
            public static ForgeTypeId MultilineText => new ForgeTypeId("autodesk.spec.string:multilineText-2.0.0");
            public static ForgeTypeId Url => new ForgeTypeId("autodesk.spec.string:url-2.0.0");
        }
        public static class Reference
        {
            public static ForgeTypeId FillPattern => new ForgeTypeId("autodesk.spec.reference:fillPattern-2.0.0");
            public static ForgeTypeId Material => new ForgeTypeId("autodesk.spec.reference:material-2.0.0");
            public static ForgeTypeId Image => new ForgeTypeId("autodesk.spec.reference:image-2.0.0");
        }
    }
}
