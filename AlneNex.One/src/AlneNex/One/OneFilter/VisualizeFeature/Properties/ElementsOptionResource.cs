/*
 * The colour tab's texts for the discipline filter's first entry (written from its callers), whose texts no file holds:
 * each gives its own name, as Resources does.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public static class ElementsOptionResource
    {
        public static string All => nameof(All);
    }
}
