/*
 * Lets the user pick an ASCII .pts or .xyz file and adds it to the active document as one point
 * cloud instance at the origin. Execute logs entry, records usage, shows the file dialog, and then
 * hands the chosen path to AddInstanceCommandBase.AddInstance inside a single manual transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Utilities;
using AlneNex.One.PointKit.Core.Base.PointCloudEngine;
using AlneNex.One.PointKit.DB;
using Support;
using System.Windows.Forms;

namespace AlneNex.One.PointKit.Core.ExternalCommands
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0065:Misplaced using directive", Justification = "<Pending>")]
    [Transaction(TransactionMode.Manual)]
    public class ImportPointCloudCommand : ExternalCommandBase
    {
        public ImportPointCloudCommand()
        {
            this._pluginInfo = new PluginInfo()
            {
                ClassName = this.GetType().FullName,             
            };
            // DeclaringType of the running constructor is this class, so this is the location of
            // the assembly that holds the command.
            this._pluginInfo.CommandAssembly = System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!.Assembly.Location;
        }

        public override Result Execute()
        {
            var uiDoc = _uiApp!.ActiveUIDocument;

            PluginContext.LoggerInstance.Enter();

            Document doc = uiDoc.Document;
            PluginContext.TrackUsage(uiDoc, "PointKit", _uiApp);
            
            var fileName = "";
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter =
                "ASCII point cloud file (*.pts)|*.pts|" +
                "ASCII point cloud file (*.xyz)|*.xyz";

            // FilterIndex is one-based, so 2 preselects the .xyz filter.
            openFileDialog.FilterIndex = 2;
            openFileDialog.Multiselect = false;

            // Cancelling the dialog ends the command as Failed before any transaction is opened.
            if (openFileDialog.ShowDialog() != DialogResult.OK) return Result.Failed;

            fileName = openFileDialog.FileName;

            Transaction transaction = new(doc, "PointKit_CreatePC");
            try
            {
                TransactionStatus status = transaction.Start();

                // The path becomes the type identifier under the engine identifier, so the engine
                // registered under that identifier receives it; Transform.Identity places the
                // cloud with no move or rotation.
                AddInstanceCommandBase.AddInstance(doc, DBConstants.EngineIdentifier, fileName, Transform.Identity, true);
                
                TransactionStatus status2 = transaction.Commit();
            }
            finally
            {
                transaction?.Dispose();
            }
          
            PluginContext.LoggerInstance.Exit();

            return Result.Succeeded;
        }
    }
}
