/*
 * The PanelLink ribbon command: after the licence check, opens the PanelLink window on the active
 * document's panel schedules, modal so that its sync can change the model.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.PanelLink.UI;
using AlneNex.One.PanelLink.ViewModels;

namespace AlneNex.One.PanelLink
{
    [Transaction(TransactionMode.Manual)]
    public class Panelschedules : ExternalCommandBase
    {
        public Panelschedules()
        {
            _pluginInfo = new PluginInfo { Name = "PanelLink" };
        }

        public override Result Execute()
        {
            var window = new PanelLinkWindow(new PanelLinkViewModel(_uiApp.ActiveUIDocument.Document));
            SetOwner(window);
            window.ShowDialog();
            return Result.Succeeded;
        }
    }
}
