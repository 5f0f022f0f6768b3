/*
 * Whether the levels feature lists categories by family type or by family instance (written from
 * its view model, which stores the choice in a profile as an int).
 */
namespace AlneNex.One.OneFilter.LevelsFeature.Model;

public enum ViewMode
{
    Type,
    Instance
}
