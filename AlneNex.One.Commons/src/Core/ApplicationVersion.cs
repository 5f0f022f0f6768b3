/*
 * The version of the host's API assembly that the add-in runs against.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.Commons.Core
{
    public static class ApplicationVersion
    {
        public static string Version => typeof(Document).Assembly.GetName().Version?.ToString() ?? string.Empty;
    }
}
