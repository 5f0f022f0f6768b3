// Revit API stand-in (host program): the help a ribbon item or pane opens (F1).
namespace Autodesk.Revit.UI
{
    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { HelpType = helpType; HelpPath = helpPath; }
        public ContextualHelpType HelpType { get; set; }
        public string HelpPath { get; set; }
        public string HelpTopicUrl { get; set; }
        public void Launch() { }
    }

    public enum ContextualHelpType { None = 0, Url = 1, ChmFile = 2, ContextId = 3, HelpTopicUrl = 4 }
}
