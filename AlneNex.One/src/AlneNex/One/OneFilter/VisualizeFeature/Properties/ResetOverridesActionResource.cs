/*
 * The colour tab's texts for the reset drop-down's entries (written from its callers), whose texts no file holds:
 * each gives its own name, as Resources does.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public static class ResetOverridesActionResource
    {
        public static string None => nameof(None);
        public static string OwnTab => nameof(OwnTab);
        public static string AllTabsOneTime => nameof(AllTabsOneTime);
    }
}
