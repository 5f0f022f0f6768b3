/*
 * Holds process-wide lookup data as static properties: a list of parameter group objects that
 * starts empty, two lists of negative integer group ids that share no value, and a map from
 * negative long keys to one or more discipline values. There is no logic here. Values are only
 * declared, so every result depends on how readers query these collections. All collections are
 * built once, when the class is first used. They are shared, mutable instances, so a caller that
 * adds, removes or reassigns changes what every other caller sees from then on.
 */
using AlneNex.One.LanDict;
using AlneNex.One.Revit.Models;
using System.Collections.Generic;

namespace Support
{
    /// <summary>
    /// Being static, the class has exactly one copy of each collection per loaded assembly. Its
    /// property initializers run once, in the order written, before any of its static members is
    /// first read.
    /// </summary>
    internal static class ParameterCatalog
    {
        /// <summary>
        /// Starts as an empty list from the collection expression, so reading it before anything
        /// has been added yields zero items rather than null. The setter lets a caller swap in a
        /// different list. Code that kept a reference to the previous list keeps seeing that list's
        /// contents, not the new one.
        /// </summary>
        internal static List<ParameterGroup> ParameterGroups
        {
            // Auto-implemented accessors. The getter returns the same instance on every call, so
            // an item added through one reference is visible through every other until the setter
            // replaces the list.
            get; set;
        } = [];

                                /// <summary>
                                /// Holds 48 ids, all between -5000233 and -5000100 except the
                                /// single -1 entry. The list is in no particular order; a Contains
                                /// check on it is a linear scan, which is cheap at this size. No id
                                /// here also appears in ShowOnlyGroupKeys. Some ids in the same
                                /// range, such as -5000102, -5000142 and -5000215, are in neither
                                /// list. So "not in this list" is not the same as "in the show-only
                                /// list", and a caller that needs all three outcomes must test both
                                /// lists.
                                /// </summary>
                                internal static List<int> GroupKeys { get; set; } =
            [
                -5000161,
                -5000145,
                -5000191,
                -5000119,
                -5000103,
                -5000175,
                -5000101,
                -5000206,
                -5000110,
                -5000174,
                -5000124,
                -5000125,
                -5000130,
                -5000231,
                -5000129,
                -5000148,
                -5000211,
                -5000173,
                -5000104,
                -5000157,
                -5000100,
                -5000131,
                -5000143,
                -5000232,
                -5000105,
                -5000113,
                -5000127,
                -5000126,
                -5000165,
                -5000212,
                -1,
                -5000187,
                -5000114,
                -5000159,
                -5000111,
                -5000213,
                -5000144,
                -5000216,
                -5000214,
                -5000205,
                -5000218,
                -5000160,
                -5000112,
                -5000128,
                -5000123,
                -5000233,
                -5000149,
                -5000186
            ];

        
                /// <summary>
                /// Holds 72 ids, written in descending order except that -5000192 sits out of
                /// sequence near the top; order has no effect on a membership test. Each id belongs
                /// to at most one of the two lists. For example, -5000120 is only here, while its
                /// neighbour -5000119 is only in GroupKeys. Adding an id here without taking it out
                /// of GroupKeys would put it in both, and a caller checking GroupKeys first would
                /// then never reach this list for it.
                /// </summary>
                internal static List<int> ShowOnlyGroupKeys { get; set; } =
            [
                -5000227,
                -5000226,
                -5000192,
                -5000225,
                -5000221,
                -5000220,
                -5000219,
                -5000217,
                -5000210,
                -5000208,
                -5000207,
                -5000204,
                -5000203,
                -5000202,
                -5000201,
                -5000200,
                -5000199,
                -5000198,
                -5000197,
                -5000196,
                -5000195,
                -5000194,
                -5000193,
                -5000190,
                -5000189,
                -5000188,
                -5000185,
                -5000184,
                -5000183,
                -5000182,
                -5000181,
                -5000180,
                -5000179,
                -5000178,
                -5000177,
                -5000176,
                -5000172,
                -5000171,
                -5000170,
                -5000169,
                -5000168,
                -5000167,
                -5000166,
                -5000164,
                -5000163,
                -5000162,
                -5000158,
                -5000156,
                -5000155,
                -5000154,
                -5000153,
                -5000152,
                -5000151,
                -5000150,
                -5000147,
                -5000146,
                -5000141,
                -5000140,
                -5000139,
                -5000138,
                -5000137,
                -5000136,
                -5000135,
                -5000134,
                -5000133,
                -5000122,
                -5000121,
                -5000120,
                -5000109,
                -5000108,
                -5000107,
                -5000106
            ];

              
        /// <summary>
        /// Each key maps to one, two or three disciplines: -2008203 is the only key with three,
        /// keys such as -2000011 and -2001060 have two, and the rest have one. The initializer
        /// calls Add per pair, so a repeated key throws ArgumentException during class
        /// initialization, surfacing as TypeInitializationException on first use of any member.
        /// Keys are long, unlike the int group id lists. An absent key read through the indexer
        /// throws KeyNotFoundException, while TryGetValue returns false. Entry order is just the
        /// written order, so the first entry is no primary discipline. Infrastructure appears only
        /// for the last four keys.
        /// </summary>
        internal static Dictionary<long, List<AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline>> CategoryMapper { get; set; } = new()
{
    { -2008203, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2000095, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2009639, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000180, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008126, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2006131, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001008, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2009030, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001360, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2009642, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2003400, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2008013, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008081, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008043, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2008212, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008185, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2001160, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2001001, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2000038, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008193, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2008128, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008099, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2000023, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008087, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2001352, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2000340, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2001180, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008000, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2006132, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2006133, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008132, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2009641, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008050, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2009657, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001336, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008107, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2000573, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2001260, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2009636, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008015, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008160, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008016, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2001100, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008075, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008039, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008044, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2001340, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2003101, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2008037, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008122, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2008020, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2000267, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2009003, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001320, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001060, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008083, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2001120, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008123, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008150, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2000151, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2001040, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2000170, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008085, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2009633, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2006134, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001220, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2000032, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2009643, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000014, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2009009, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2009013, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000269, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2000100, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000983, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2006137, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2009016, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000985, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2000171, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2000011, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008149, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2008049, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2001330, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008161, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2000220, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2009060, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008130, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2006136, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001354, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2001370, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008208, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2001010, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2001009, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008077, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2003200, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2000700, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2000035, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2009017, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2009000, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000996, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2008010, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2001350, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2008055, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Piping } },
    { -2001300, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2009630, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000240, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2008079, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2000126, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008124, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2001327, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000279, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2003100, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2001000, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2008186, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2001140, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2008101, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical } },
    { -2000080, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2000160, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Architecture } },
    { -2009640, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2000120, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2002000, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.General } },
    { -2009645, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2003600, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Electrical, AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Mechanical } },
    { -2000978, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Structure } },
    { -2006130, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Infrastructure } },
    { -2006138, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Infrastructure } },
    { -2006135, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Infrastructure } },
    { -2006241, new() { AlneNex.One.ParaManager.Models.Enums.CategoryDiscipline.Infrastructure } }
};



    }
}
