// Revit API stand-in (host program): what Revit hands an external command.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class ExternalCommandData
    {
        public ExternalCommandData() { }
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; set; }
        public View View => Application?.ActiveUIDocument?.ActiveView;
        public System.Collections.Generic.IDictionary<string, string> JournalData { get; set; } = new System.Collections.Generic.Dictionary<string, string>();
    }
}
