/*
 * Works with zone elements: it lists the spaces a zone holds, tells whether an element is a zone
 * with positive area, and tests numeric category ids against the zone category, with int and long
 * overloads.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;
using AlneNex.One.Commons.Extensions;
using Enumerable = System.Linq.Enumerable;

namespace AlneNex.One.Revit.Extensions;

public static class ZoneExtensions
{
    public static List<Space> GetSpacesInZone(this Element zone)
    {
        var ret = new List<Space>();
        var evalZone = zone as GenericZone;
        // A non-zone element, or a zone with zero or negative area, gets an empty list rather than
        // null, so callers can always iterate the result.
        if (evalZone == null || evalZone.Area <= 0)
        {
            return ret;
        }

        var doc = zone.Document;
        var spaceIds = evalZone.GetSpaceIds();
        foreach (var spaceId in spaceIds)
        {
            // Ids that do not resolve, or resolve to something other than a Space, are dropped, so
            // the list may be shorter than the id set.
            var space = doc.GetElement(spaceId) as Space;
            if (space != null)
            {
                ret.Add(space);
            }
        }

        return ret;
    }

    public static bool IsValidZone(this Element element)
    {
        if (element is GenericZone zone)
        {
            return zone.Area > 0;
        }

        return false;
    }

    public static bool IsDefaultZone(this Element element)
    {
        return false;
    }

    public static bool IsLegacyZoneCategory(this long categoryId)
    {
        return categoryId == -2008107L;
    }

    public static bool IsZoneCategory(this int categoryId)
    {
        return categoryId == (int) BuiltInCategory.OST_HVAC_Zones;
    }

    public static bool IsZoneCategory(this long categoryId)
    {
        return categoryId == (long) BuiltInCategory.OST_HVAC_Zones;
    }
}
