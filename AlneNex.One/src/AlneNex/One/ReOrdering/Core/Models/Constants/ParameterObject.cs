/*
 * Glyph names of the icon font that the instance grid shows as a row's state tooltip: Ring for an
 * unchanged row, Edit for a row with a pending value. No file holds their text, so each yields its
 * own name.
 */
namespace AlneNex.One.ReOrdering.Core.Models.Constants;

public static class ParameterObject
{
    public static class FiraField
    {
        public static string Ring => nameof(Ring);

        public static string Edit => nameof(Edit);
    }
}
