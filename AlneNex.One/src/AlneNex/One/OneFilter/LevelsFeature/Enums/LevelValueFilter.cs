/*
 * Selects elements above or below a chosen level.
 */
namespace AlneNex.One.OneFilter.LevelsFeature.Enums
{
    public enum LevelValueFilter
    {
        Above,
        Below
    }
}
