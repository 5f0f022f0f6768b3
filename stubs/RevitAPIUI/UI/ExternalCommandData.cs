// Revit API stand-in (host program): what Revit hands an external command.
namespace Autodesk.Revit.UI
{
    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }
}
