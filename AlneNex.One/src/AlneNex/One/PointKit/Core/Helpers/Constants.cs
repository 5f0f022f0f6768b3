/*
 * PointKit's name as its folders and messages carry it.
 */
namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class Constants
    {
        internal const string FamilyName_PointKit = "PointKit";
    }
}
