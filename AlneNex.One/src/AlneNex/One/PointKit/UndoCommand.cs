/*
 * Command that passes the active document to SelectionState.Undo between SubFeatureStartTracker.Start and
 * SubFeatureFinishTracker.Finish. It does no document validity check before the call.
 */
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Defines;
using AlneNex.One.Commons.Models;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Support;

namespace AlneNex.One.PointKit
{
    [Transaction(TransactionMode.Manual)]
    public class UndoCommand : ExternalCommandBase
    {
        public UndoCommand()
        {
            _pluginInfo = new PluginInfo
            {
                FeatureID = FeatureIdentifiers.PointKit,
                SubFeatureID = SubFeatureIdentifiers.PointKit
            };
        }
        public override Result Execute()
        {
            UIDocument uiDoc = _uiApp.ActiveUIDocument;

            SubFeatureStartTracker.Start(SubFeatureIdentifiers.PointKit);

            Document doc = uiDoc.Document;

            // No result of this call is inspected, so Succeeded is returned whenever it does not
            // throw.
            SelectionState.Undo(doc);

            SubFeatureFinishTracker.Finish(SubFeatureIdentifiers.PointKit);

            return Result.Succeeded;
        }
    }
}
