/*
 * Defaults of the room views tool: the naming value of each compass direction (its abbreviation
 * in the current language), the view scales offered, in the order the saved scale indexes count
 * them, the detail levels likewise, and the characters a view name cannot hold.
 */
using Autodesk.Revit.DB;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.RoomPro.Helpers
{
    public static class RoomProConstants
    {
        public static string DEFAULT_NS => LangDictQV.NorthAbbreviation;
        public static string DEFAULT_ES => LangDictQV.EastAbbreviation;
        public static string DEFAULT_SS => LangDictQV.SouthAbbreviation;
        public static string DEFAULT_WS => LangDictQV.WestAbbreviation;
        public static string DEFAULT_NES => LangDictQV.NorthEastAbbreviation;
        public static string DEFAULT_SES => LangDictQV.SouthEastAbbreviation;
        public static string DEFAULT_SWS => LangDictQV.SouthWestAbbreviation;
        public static string DEFAULT_NWS => LangDictQV.NorthWestAbbreviation;

        public static readonly int[] Scales = { 1, 2, 5, 10, 20, 25, 50, 100, 200, 500, 1000 };

        public static readonly ViewDetailLevel[] DetailLevels = { ViewDetailLevel.Coarse, ViewDetailLevel.Medium, ViewDetailLevel.Fine };

        public const string InvalidViewNameChars = @"?|\:{}[];<>`~";

        public static int ScaleAt(int index) => Scales[index >= 0 && index < Scales.Length ? index : 0];

        public static int DetailLevelAt(int index) => (int)DetailLevels[index >= 0 && index < DetailLevels.Length ? index : 0];
    }
}
