/*
 * Returns fixed enum values cast from integer literals, and also the category as an int, which
 * stays equal to the cast value because it goes through GetZoneCategory.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit.Helpers
{
    public static class ZoneHelper
    {
        public static BuiltInCategory GetZoneCategory()
        {
            return (BuiltInCategory)(-2001001);
        }

        public static BuiltInParameter GetNameParameter()
        {
            return (BuiltInParameter)(-1155116);
        }

        public static int GetZoneCategoryValue()
        {
            return (int)GetZoneCategory();
        }
    }
}
