/*
 * Revit external command whose run either sets up a new instance through a chain of helper calls
 * or hands the existing one to InstanceHolder316.bctz. It is bracketed by TreeHolder.czkz at the
 * start and InstanceHolder33.cjkm at the end, both given the same version value. A pair of checks
 * on the active UI document and on the command can return Failed first. On exception,
 * MainWindowHolder.Window is passed to DrawingMonitor.cwpn.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.SheetLink.Extensions;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Windows;
using Support;

namespace AlneNex.One.SheetLink
{
    /// <summary>
    /// In manual transaction mode Revit opens no transaction for this command, so any model change
    /// must start its own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public class CommandSheetLink : ExternalCommandBase
    {
        public CommandSheetLink()
        {
            _pluginInfo = new AlneNex.One.Commons.Models.PluginInfo
            {
                ProductName = ScheduleImportOption.csza(),
                Version = SharedInstance104.azqs()
            };

        }
        public override global::Autodesk.Revit.UI.Result Execute()
        {
            TreeHolder.czkz(SharedInstance104.azqs());
            var uid = _uiApp.ActiveUIDocument;
            // The second check runs only when the first returns true, and its false result is the
            // only path that returns Failed.
            if (SharedHolder387.bjso(Singleton298.cize(uid)))
            {
                if (!SharedInstanceHolder281.bste(this))
                {
                    return global::Autodesk.Revit.UI.Result.Failed;
                }
            }

            // Casting to object compares references directly and bypasses any overloaded == on the
            // returned type.
            if ((object)Singleton132.ciky() == null)
            {
                jr.ahps(uid, ScheduleImportOption.csza());
                SelectionCache.ahex();
                DrawingMonitor.cwpn(AmberPrism.bqnq(uid));
                SharedHolder346.bjoy(this, Singleton132.ciky());
                acmk.dbnc(Singleton132.ciky());

            }
            else
            {
                InstanceHolder316.bctz(Singleton132.ciky());
            }

            InstanceHolder33.cjkm(SharedInstance104.azqs());
            return global::Autodesk.Revit.UI.Result.Succeeded;
        }

        public override void OnException()
        {
            DrawingMonitor.cwpn(MainWindowHolder.Window);
        }
    }
}
