/*
 * The host's UI application of this session, kept at start-up for code that runs outside a
 * command (windows, error reports).
 */
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons.Services
{
    public static class RevitService
    {
        public static UIApplication CurrentUIApplication { get; set; }
    }
}
