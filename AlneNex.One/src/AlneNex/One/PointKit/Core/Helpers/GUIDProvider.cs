/*
 * The id PointKit's export, hide and import commands give their plugin info. It hides a text no
 * file holds, so it answers its own name.
 */
namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class GUIDProvider
    {
        internal static string GetImportGuid() => nameof(GetImportGuid);
    }
}
