/*
 * The Filter tab's saved selections and the categories they are checked against (written from the
 * main window, which fills them once per session and clears their checks when it closes).
 */
using System.Collections.Generic;

namespace AlneNex.One.OneFilter
{
    public static class FilterProfile
    {
        public static List<TemPlateInfo> FiltersForProfile { get; set; }

        public static List<CategoryCollection> CategoriesForProfiles { get; set; }
    }
}
