/*
 * What OneFilter's category lists and view resets ask of an element (written from their callers):
 * whether it still stands, whether it is one they handle (a model element with a category, not a
 * type), the host it sits on, and the wall that holds its curtain grid.
 */
using Autodesk.Revit.DB;

namespace Support
{
    internal static class OneFilterElementExtensions
    {
        internal static bool IsValid(this Element element) => element != null && element.IsValidObject;

        internal static bool IsValidAndSupported(this Element element) =>
            element.IsValid() && element.Category != null && element is not ElementType;

        internal static Element GetHost(this Element element) => (element as FamilyInstance)?.Host;

        internal static Wall GetInnerMostWall(this Element element) => element as Wall;
    }

    internal static class StaticHelpers
    {
        internal static void SleepTime(int milliseconds) => System.Threading.Thread.Sleep(milliseconds);
    }

    /// <summary>
    /// Where OneFilter's handlers write the methods they enter and leave and the errors they catch.
    /// </summary>
    internal static class Trace
    {
        internal static void WriteEnterMethod(string method) => System.Diagnostics.Trace.WriteLine($"Enter {method}");

        internal static void WriteExitMethod(string method) => System.Diagnostics.Trace.WriteLine($"Exit {method}");

        internal static void LogError(System.Exception ex) => System.Diagnostics.Trace.TraceError(ex.ToString());
    }
}
