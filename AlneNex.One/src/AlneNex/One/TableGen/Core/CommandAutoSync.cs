/*
 * The Auto Sync button. Past the licence check of its base, it updates every view the project's
 * links made from its workbook, data only, in one transaction, then shows what failed (or that the
 * changes were applied).
 */
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Models;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.ViewModels;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace AlneNex.One.TableGen.Core
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandAutoSync : ExternalCommandBase
    {
        public CommandAutoSync()
        {
            _pluginInfo = new PluginInfo { Name = "TableGen", Logger = GeneralFunction.GetService<ICustomLogger>() };
        }

        public override Result Execute()
        {
            if (_uiDoc == null) return Result.Cancelled;
            TableGenInit.Start(_uiApp);
            var sync = TableGenEvent.ForAutoSync(_uiDoc.Document);
            sync.Execute(_uiApp);
            if (sync.Reports.Any())
                new ReportsWindow(new ReportsViewModel(sync.Reports, typeof(ReportInfo))).ShowDialog();
            else
                TaskDialog.Show(_pluginInfo.Name, LangDictTG.MsgChangesApplied);
            return Result.Succeeded;
        }
    }
}
