/*
 * Fills a list of CategoryViewModel entries, one for each hard-coded id, tags each entry with the
 * group strings passed next to it, and then hands the list on to SetNames. All the work happens in the
 * constructor. A static local helper builds one entry per call: it adds each group string to a
 * fresh list, attaches that list to the entry as its CategoryType, and adds the entry to the
 * target. The resulting sequence of entries follows the order of the calls. The fields are
 * assigned only after the last entry, and SetNames runs after both are set.
 */
namespace Support;

internal partial class CategoryFilterBuilder
{
    /// <summary>
    /// The constructor reads nothing from doc and only stores it. Every id and group comes from
    /// literals in the code, except one id that is fetched from InstanceHolder376.bcyz, so the list
    /// is built the same way whatever document is open.
    /// </summary>
    public CategoryFilterBuilder(Autodesk.Revit.DB.Document doc)
    {
        // The list starts empty and is filled only through Add. Entries are not sorted by id: the
        // first call adds -2008013 and the next adds -2009630.
        var categories = new System.Collections.Generic.List<AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.CategoryViewModel>();

        // Add is static, so it cannot capture categories or doc, and the list has to be passed in
        // as target. Because groups is a params array, a call with no group strings would run the
        // loop zero times and still attach an empty group list. Every call below passes at least
        // one group.
        static void Add(System.Collections.Generic.List<AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.CategoryViewModel> target, long id, params string[] groups)
        {
            // A new view model is created on every call, so two calls with the same id would
            // produce two separate objects. Add itself never checks for a repeated id.
            var category = new AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.CategoryViewModel(id);
            // Each entry gets its own new list, so no two entries are handed the same list
            // instance. Changing one entry's list through it cannot reach another entry's list.
            var groupList = new System.Collections.Generic.List<string>();
            // Group strings are handled in the order they are written. For example, the call with
            // "1", "3", "5", "6" adds four times, in that order, all to the same groupList.
            foreach (var group in groups)
            {
                groupList.Add(group);
            }
            // By the time the entry receives groupList, the loop has already processed every group
            // string, so the list passed on holds its final contents.
            category.CategoryType = groupList;
            // The entry goes to the target only after its groups are attached. The position of this
            // call in the constructor therefore sets the order in which entries reach the target.
            target.Add(category);
        }

        // Each call passes a negative id literal, widened to long, and one or more group strings
        // from "1" to "7". This first call produces one entry with a single group string, "3".
        Add(categories, -2008013, "3");
        Add(categories, -2009630, "2");
        Add(categories, -2009633, "2");
        Add(categories, -2009636, "2");
        Add(categories, -2009639, "2");
        Add(categories, -2009643, "2");
        Add(categories, -2009641, "2");
        Add(categories, -2009657, "2");
        Add(categories, -2009645, "2");
        Add(categories, -2008185, "7");
        Add(categories, -2008186, "2");
        Add(categories, -2009640, "2");
        Add(categories, -2009642, "2");
        Add(categories, -2003200, "7");
        Add(categories, -2000267, "7");
        Add(categories, -2008126, "4");
        Add(categories, -2008150, "4");
        Add(categories, -2008130, "4");
        Add(categories, -2001000, "1");
        Add(categories, -2000038, "1");
        // This is the first entry with two groups: the loop runs twice, first for "1" and then for
        // "2", before the list is attached.
        Add(categories, -2000100, "1", "2");
        Add(categories, -2008081, "4");
        Add(categories, -2008128, "4");
        Add(categories, -2008149, "4");
        Add(categories, -2008132, "4");
        Add(categories, -2000170, "1");
        Add(categories, -2000340, "1");
        Add(categories, -2000171, "1");
        Add(categories, -2008083, "4");
        Add(categories, -2000096, "7");
        Add(categories, -2002000, "7");
        Add(categories, -2000023, "1");
        Add(categories, -2008016, "3");
        Add(categories, -2008010, "3");
        Add(categories, -2008123, "3");
        Add(categories, -2008124, "3");
        Add(categories, -2008160, "3");
        Add(categories, -2008000, "3");
        Add(categories, -2008037, "4");
        Add(categories, -2001040, "4");
        Add(categories, -2001060, "4");
        Add(categories, -2001370, "1");
        Add(categories, -2006271, "7");
        Add(categories, -2001049, "7");
        Add(categories, -2001043, "7");
        Add(categories, -2008085, "4");
        Add(categories, -2008020, "3");
        Add(categories, -2008050, "5");
        Add(categories, -2000032, "1", "2");
        Add(categories, -2000080, "1");
        Add(categories, -2001100, "1");
        Add(categories, -2000151, "7");
        Add(categories, -2001036, "7");
        Add(categories, InstanceHolder376.bcyz(), "7");
        Add(categories, -2008087, "4");
        Add(categories, -2001120, "1", "4");
        Add(categories, -2000051, "7");
        Add(categories, -2003400, "7");
        // This entry carries three groups, so the loop adds three times for it.
        Add(categories, -2008232, "1", "3", "4");
        // Four groups is the most any entry here carries; the only other entry with four is the
        // one built with the same "1", "3", "5", "6" set further down.
        Add(categories, -2001140, "1", "3", "5", "6");
        Add(categories, -2001046, "7");
        Add(categories, -2008231, "7");
        Add(categories, -2008228, "3");
        Add(categories, -2008212, "4");
        Add(categories, -2008193, "3", "5");
        Add(categories, -2008203, "3", "4", "5");
        Add(categories, -2008208, "5");
        Add(categories, -2000095, "7");
        Add(categories, -2008077, "4");
        Add(categories, -2001180, "1");
        Add(categories, -2000269, "7");
        Add(categories, -2008055, "5");
        Add(categories, -2008049, "5");
        Add(categories, -2008122, "5");
        Add(categories, -2008161, "5");
        Add(categories, -2008044, "5");
        Add(categories, -2001360, "1");
        Add(categories, -2001160, "1", "5");
        Add(categories, -2008234, "1", "3", "5");
        Add(categories, -2000126, "1", "6");
        Add(categories, -2000180, "1", "2");
        Add(categories, -2000560, "7");
        Add(categories, -2001220, "1");
        Add(categories, -2000035, "1", "2");
        Add(categories, -2000160, "1");
        Add(categories, -2008079, "4");
        Add(categories, -2000996, "1", "2");
        Add(categories, -2001260, "1", "6");
        Add(categories, -2003600, "7");
        Add(categories, -2001350, "1");
        Add(categories, -2008099, "5");
        Add(categories, -2000120, "1", "2");
        // From here, a run of entries mostly carries both "2" and "6". Each of them goes through
        // the loop twice, with "2" always processed before "6".
        Add(categories, -2009003, "2", "6");
        Add(categories, -2001327, "2");
        Add(categories, -2001330, "2", "6");
        Add(categories, -2009030, "2", "6");
        Add(categories, -2009017, "2", "6");
        Add(categories, -2009016, "2", "6");
        Add(categories, -2001300, "2", "6");
        Add(categories, -2001320, "2", "6");
        Add(categories, -2009009, "2", "6");
        Add(categories, -2009000, "2", "6");
        Add(categories, -2009060, "2", "6");
        Add(categories, -2001354, "2");
        Add(categories, -2001336, "2");
        Add(categories, -2001058, "7");
        Add(categories, -2006274, "2", "6");
        Add(categories, -2001039, "7");
        Add(categories, -2009603, "2");
        Add(categories, -2009604, "2");
        Add(categories, -2009601, "2");
        Add(categories, -2009602, "2");
        Add(categories, -2001052, "7");
        // These entries carry "6" alone, unlike the earlier run where "6" always came paired with
        // "2".
        Add(categories, -2006261, "6");
        Add(categories, -2006138, "6");
        Add(categories, -2006131, "6");
        Add(categories, -2006133, "6");
        Add(categories, -2006135, "6");
        Add(categories, -2006241, "6");
        Add(categories, -2006130, "6");
        Add(categories, -2008075, "1");
        Add(categories, -2001340, "1");
        Add(categories, -2000011, "1", "2", "6");
        Add(categories, -2000014, "1");
        Add(categories, -2008039, "4");
        Add(categories, -2000900, "7");
        Add(categories, -2008014, "3");
        Add(categories, -2009649, "7");
        Add(categories, -2009650, "7");
        Add(categories, -2009651, "7");
        Add(categories, -2009652, "7");
        Add(categories, -2009654, "7");
        Add(categories, -2000956, "7");
        Add(categories, -2009656, "7");
        Add(categories, -2009655, "7");
        Add(categories, -2009653, "7");
        Add(categories, -2009057, "7");
        Add(categories, -2000549, "7");
        Add(categories, -2005252, "7");
        Add(categories, -2005020, "7");
        Add(categories, -2000268, "7");
        Add(categories, -2009056, "7");
        Add(categories, -2006110, "7");
        Add(categories, -2008127, "4");
        Add(categories, -2008131, "4");
        Add(categories, -2000539, "7");
        Add(categories, -2000538, "7");
        Add(categories, -2000537, "7");
        Add(categories, -2000500, "7");
        Add(categories, -2005001, "7");
        Add(categories, -2005002, "1");
        Add(categories, -2008082, "4");
        Add(categories, -2000550, "7");
        Add(categories, -2008129, "4");
        Add(categories, -2008133, "4");
        Add(categories, -2006100, "4");
        Add(categories, -2000350, "7");
        Add(categories, -2000548, "7");
        Add(categories, -2005012, "1");
        Add(categories, -2005025, "1");
        Add(categories, -2008084, "4");
        Add(categories, -2005028, "7");
        Add(categories, -2000260, "7");
        Add(categories, -2000223, "7");
        Add(categories, -2000460, "1");
        Add(categories, -2008017, "3");
        Add(categories, -2008005, "1");
        Add(categories, -2007004, "1");
        Add(categories, -2008061, "3");
        Add(categories, -2008153, "3");
        Add(categories, -2008154, "3");
        Add(categories, -2008003, "3");
        Add(categories, -2005003, "4");
        Add(categories, -2005004, "4");
        Add(categories, -2006045, "7");
        Add(categories, -2000535, "7");
        Add(categories, -2008086, "4");
        // This is the only entry in the list that pairs "7" with another group; every other use of
        // "7" appears alone.
        Add(categories, -2008004, "5", "7");
        Add(categories, -2005026, "1");
        Add(categories, -2005111, "7");
        Add(categories, -2005007, "7");
        Add(categories, -2005006, "7");
        Add(categories, -2000150, "7");
        Add(categories, -2005013, "7");
        Add(categories, -2006040, "7");
        Add(categories, -2000220, "7");
        Add(categories, -2000107, "7");
        Add(categories, -2009063, "7");
        Add(categories, -2005255, "7");
        Add(categories, -2005254, "7");
        Add(categories, -2005253, "7");
        Add(categories, -2005029, "7");
        Add(categories, -2006020, "7");
        Add(categories, -2000240, "7");
        Add(categories, -2008088, "4");
        Add(categories, -2005008, "1", "4");
        Add(categories, -2005251, "7");
        Add(categories, -2003410, "7");
        Add(categories, -2003405, "7");
        Add(categories, -2000193, "7");
        Add(categories, -2005027, "7");
        Add(categories, -2000987, "7");
        Add(categories, -2000986, "7");
        Add(categories, -2005009, "1", "3", "5", "6");
        Add(categories, -2008213, "4");
        Add(categories, -2008194, "3", "5");
        Add(categories, -2008204, "3", "4", "5");
        Add(categories, -2008209, "5");
        Add(categories, -2005022, "7");
        Add(categories, -2008078, "4");
        Add(categories, -2008151, "7");
        Add(categories, -2005017, "7");
        Add(categories, -2000270, "7");
        Add(categories, -2008056, "7");
        Add(categories, -2008059, "5");
        Add(categories, -2008058, "5");
        Add(categories, -2008060, "5");
        Add(categories, -2008155, "5");
        Add(categories, -2008047, "5");
        Add(categories, -2000191, "5");
        Add(categories, -2005021, "1");
        Add(categories, -2009055, "5");
        Add(categories, -2005010, "1");
        Add(categories, -2005250, "7");
        Add(categories, -2009064, "7");
        Add(categories, -2001269, "7");
        Add(categories, -2001267, "7");
        Add(categories, -2000133, "7");
        Add(categories, -2009015, "7");
        Add(categories, -2009025, "7");
        Add(categories, -2000083, "7");
        Add(categories, -2000530, "7");
        Add(categories, -2000710, "7");
        Add(categories, -2000302, "7");
        Add(categories, -2006080, "7");
        Add(categories, -2006060, "7");
        Add(categories, -2000266, "7");
        Add(categories, -2000480, "7");
        Add(categories, -2000570, "7");
        Add(categories, -2006000, "7");
        Add(categories, -2000301, "7");
        Add(categories, -2000201, "7");
        Add(categories, -2000400, "7");
        Add(categories, -2000200, "7");
        Add(categories, -2008080, "7");
        Add(categories, -2009058, "7");
        Add(categories, -2005016, "7");
        Add(categories, -2000485, "7");
        Add(categories, -2005110, "7");
        Add(categories, -2005014, "7");
        Add(categories, -2000264, "7");
        Add(categories, -2005100, "7");
        Add(categories, -2000263, "7");
        Add(categories, -2000265, "7");
        Add(categories, -2008100, "7");
        Add(categories, -2000941, "7");
        Add(categories, -2000938, "7");
        Add(categories, -2000940, "7");
        Add(categories, -2000942, "7");
        Add(categories, -2005023, "7");
        Add(categories, -2000944, "7");
        // This is a second run of "2" and "6" entries, built the same way as the earlier run. Its
        // ids are interleaved with ids from other ranges rather than kept in numeric order.
        Add(categories, -2009005, "2", "6");
        Add(categories, -2009021, "2", "6");
        Add(categories, -2005130, "2");
        Add(categories, -2005018, "2", "6");
        Add(categories, -2009040, "2", "6");
        Add(categories, -2009028, "2", "6");
        Add(categories, -2009022, "2", "6");
        Add(categories, -2005019, "2", "6");
        Add(categories, -2005015, "2", "6");
        Add(categories, -2009010, "2", "6");
        Add(categories, -2009011, "2", "6");
        Add(categories, -2009061, "2", "6");
        Add(categories, -2009020, "2", "6");
        Add(categories, -2001355, "2", "6");
        // This is the only entry that pairs "4" with "6".
        Add(categories, -2005030, "4", "6");
        Add(categories, -2008076, "1");
        Add(categories, -2000300, "7");
        Add(categories, -2000280, "7");
        Add(categories, -2000198, "7");
        Add(categories, -2000515, "7");
        Add(categories, -2000510, "7");
        Add(categories, -2005011, "1", "2");
        Add(categories, -2009059, "1");
        Add(categories, -2000450, "1");
        Add(categories, -2008057, "4");
        Add(categories, -2008115, "7");
        Add(categories, -2001007, "7");
        Add(categories, -2001392, "1", "2");
        Add(categories, -2000898, "1", "2");
        Add(categories, -2000066, "7");
        Add(categories, -2000831, "7");
        Add(categories, -2000181, "1", "2");
        Add(categories, -2000182, "1", "2");
        Add(categories, -2000997, "1", "2");
        Add(categories, -2003500, "1", "2");
        Add(categories, -2001390, "1", "2");
        Add(categories, -2001391, "1", "2");
        Add(categories, -2001393, "1", "2");
        Add(categories, -2000995, "2");
        // This is the final entry. Its id, -1, lies outside the seven-digit range used by every
        // other literal here, and it is given the single group "7".
        Add(categories, -1, "7");

        // categoryList refers to the list only after all of the Add calls have returned, so the
        // field is never set to a partly built list.
        categoryList = categories;
        // doc is stored here, before SetNames runs, so revitDocument already holds this
        // constructor's document when SetNames reads that field.
        revitDocument = doc;
        // SetNames is the last step, and the constructor passes it the same list it has just stored in
        // categoryList.
        SetNames(categoryList);
    }
}
