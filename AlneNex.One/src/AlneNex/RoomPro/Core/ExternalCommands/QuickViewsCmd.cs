/*
 * The ribbon command of the room views tool (its loader proxy has the same full name). Past the
 * licence check it reads the active document's rooms, spaces and the model data the settings
 * offer, and opens the room views window on them.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.Models;
using AlneNex.RoomPro.UI.Windows;
using AlneNex.RoomPro.ViewModels;
using Support;

namespace AlneNex.RoomPro.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    public class QuickViewsCmd : ExternalCommandBase
    {
        private static readonly Logger _logger = new Logger("AlneNexOne", PluginInfo2.PluginName);

        public QuickViewsCmd()
        {
            _pluginInfo = new PluginInfo
            {
                Name = PluginInfo2.PluginName,
                Logger = _logger,
            };
        }

        public override Result Execute()
        {
            CommandSetup();
            var document = _uiDoc.Document;
            ApplicationAgent.Instance.Initialize(document);
            ShowWindow(new MainWindowViewModel(document));
            return Result.Succeeded;
        }

        private void ShowWindow(MainWindowViewModel viewModel) => ShowForm(new MainWindow(viewModel));
    }
}
