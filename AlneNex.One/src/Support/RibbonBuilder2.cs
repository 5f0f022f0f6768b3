/*
 * Builds the reordering ribbon panel on the given tab, stores it in a static field and applies the
 * theme. It then adds one push button bound to Command, with its icon, descriptions, tooltip,
 * online help and an availability class.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.ReOrdering;
using static AlneNex.One.Revit.PluginWorkspace;

namespace Support
{
    internal partial class RibbonBuilder2
    {
        internal static string PluginName { get; set; } = "ReOrdering";
        private static RibbonPanel _panel;
        public RibbonBuilder2() { }

        public void AddPusuButtons(UIControlledApplication application, string tabName, string panelName, string assemblyLocation, int themeIndex)
        {
            var rp = application.CreateRibbonPanel(tabName, panelName, true);
            _panel = rp;
            SetTheme(themeIndex);
            PushButton btnReOrdering = rp.AddPushButton("btnReOrdering", "ReOrdering", typeof(Command), assemblyLocation);
            btnReOrdering.SetImage(Icons.ReOrdering16);
            btnReOrdering.SetLongDescription(LongDescriptions.ReOrdering);
            btnReOrdering.SetToolTip(ToolTips.ReOrdering);
            btnReOrdering.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, "https://docs.example/docs/reordering-user-guide"));
            // AvailabilityClassName is a type name that the host resolves to decide when the
            // button is enabled.
            btnReOrdering.AvailabilityClassName = Availabilities.ReOrdering;
        }
    }
}
