/*
 * The TableGen button. Past the licence check of its base, it starts the tool for the active
 * document and shows the main window (modeless, owned by Revit's window) with the project's
 * links. While the window is open a second click brings it forward.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.UI;
using AlneNex.One.TableGen.ViewModels;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace AlneNex.One.TableGen.Core
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandTableGen : ExternalCommandBase
    {
        public CommandTableGen()
        {
            _pluginInfo = new PluginInfo { Name = "TableGen", Logger = GeneralFunction.GetService<ICustomLogger>() };
        }

        public override Result Execute()
        {
            if (_uiDoc == null) return Result.Cancelled;
            TableGenInit.Start(_uiApp);
            if (TableGenWindow.Current != null)
            {
                TableGenWindow.Current.Activate();
                return Result.Succeeded;
            }

            ShowForm(new TableGenWindow(new TableGenViewModel(_uiDoc.Document)));
            return Result.Succeeded;
        }
    }
}
