/*
 * Turns the evaluation texts a rule offers ("Equals To", "Contains", "Not Equals To") into the
 * condition the parameter check applies.
 */
namespace AlneNex.One.FamilyReviser.Enums
{
    public static class RuleConditions
    {
        /// <summary>
        /// Spaces and case are ignored, so "Not Equals To" gives NotEqualsTo; any other text gives
        /// EqualsTo, the first evaluation a new rule starts with.
        /// </summary>
        public static FRLogicalConditions Parse(string evaluation)
        {
            var key = (evaluation ?? "").Replace(" ", "").ToLowerInvariant();
            if (key == "contains") return FRLogicalConditions.Contains;
            if (key == "notequalsto") return FRLogicalConditions.NotEqualsTo;
            return FRLogicalConditions.EqualsTo;
        }
    }
}
