/*
 * Clears point cloud selection state for the active document. The command records usage, calls
 * SelectionState.Reset and then always reports Succeeded.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.PointKit.Core.Base.PointCloudEngine;
using Support;

namespace AlneNex.One.PointKit.Core.ExternalCommands
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0065:Misplaced using directive", Justification = "<Pending>")]
    [Transaction(TransactionMode.Manual)]
    public class ResetCommand : ExternalCommandBase
    {
        public ResetCommand()
        {
            this._pluginInfo = new PluginInfo()
            {
                ClassName = this.GetType().FullName
            };
            // Stores the location of the assembly that declares this constructor, which is the
            // command's own assembly.
            this._pluginInfo.CommandAssembly = System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!.Assembly.Location;
        }

        public override Result Execute()
        {
            var uiDoc = _uiApp!.ActiveUIDocument;
            Document doc = uiDoc.Document;

            PluginContext.TrackUsage(uiDoc, "PointKit", _uiApp);

            // This command opens no transaction of its own around the reset.
            SelectionState.Reset(doc);
            
            return Result.Succeeded;
        }
    }
}
