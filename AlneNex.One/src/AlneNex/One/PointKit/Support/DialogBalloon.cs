/*
 * A short message to the user in a Revit dialog, under the given caption; SharedHolder301 holds
 * the caption PointKit's selection command shows.
 */
using Autodesk.Revit.UI;

namespace Support
{
    internal static class DialogBalloon
    {
        internal static bool Show(string message, string caption)
        {
            TaskDialog.Show(caption, message);
            return true;
        }
    }

    internal static class SharedHolder301
    {
        internal static string Caption => nameof(Caption);
    }
}
