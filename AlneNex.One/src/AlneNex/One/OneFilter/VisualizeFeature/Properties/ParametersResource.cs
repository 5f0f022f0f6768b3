/*
 * The colour tab's texts for the MEP entry of the discipline filter (written from its callers), whose texts no file holds:
 * each gives its own name, as Resources does.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public static class ParametersResource
    {
        public static string MEP => nameof(MEP);
    }
}
