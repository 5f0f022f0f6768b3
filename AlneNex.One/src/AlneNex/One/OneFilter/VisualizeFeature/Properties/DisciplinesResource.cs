/*
 * The colour tab's texts for the discipline filter's entries (written from its callers), whose texts no file holds:
 * each gives its own name, as Resources does.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature
{
    public static class DisciplinesResource
    {
        public static string Architectural => nameof(Architectural);
        public static string Structural => nameof(Structural);
        public static string Electrical => nameof(Electrical);
        public static string Mechanical => nameof(Mechanical);
        public static string HVAC => nameof(HVAC);
        public static string RebarDis => nameof(RebarDis);
    }
}
