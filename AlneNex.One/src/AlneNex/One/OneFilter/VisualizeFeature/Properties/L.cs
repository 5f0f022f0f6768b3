/*
 * The view picker's texts by key (written from its callers), whose texts no dictionary holds: each
 * key gives itself, as Resources.GetString does.
 */
namespace AlneNex.One.LanDict
{
    public static class L
    {
        public static string LS(string key) => key;
    }
}
