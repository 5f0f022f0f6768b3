/*
 * The container type of the Contains tab that is no room, area, space, mass or scope box: the HVAC
 * zone (written from its callers: the category collector's container list and the view model's
 * linked-container filter, which ask for it as a category and as the type row's id).
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.ContainsFeature.Models
{
    internal static class ContainerCategories
    {
        internal const BuiltInCategory Zone = BuiltInCategory.OST_HVAC_Zones;

        internal const long ZoneId = (long)Zone;
    }
}
