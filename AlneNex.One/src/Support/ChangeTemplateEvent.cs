/*
 * Runs as an external event that walks every known sheet and reassigns a template to each sheet
 * whose name appears in TargetSheets. It then raises TaskFinished so the caller learns the pass
 * has ended.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Delegates;
using System.Collections.Generic;

namespace Support;

internal class ChangeTemplateEvent : ExternalEventInfo
{
    public event TaskFinishedHandler TaskFinished;
    private List<string> targetSheets = new ();

    public ChangeTemplateEvent()
    {
    }

    public List<string> TargetSheets
    {
        get => targetSheets;
        set => targetSheets = value;
    }

    public override void Execute(UIApplication app)
    {
        var activeDoc = app.ActiveUIDocument;

        // Matching uses exact names through list Contains, so an empty list updates nothing; the
        // template list is fetched again for each matching sheet.
        foreach (var sheet in DocumentAccessProvider.SheetInfoList)
        {
            //Note: Check if it is selected
            if (TargetSheets.Contains(sheet.Name))
            {
                //Note: Assign template
                sheet.Update(SheetTemplate.GetTemplate(
                    sheet, DocumentAccessProvider.AllTemplates(activeDoc), null));
            }
        }

        // Raised even when no sheet matched, so listeners are always told that the pass ended.
        TaskFinished?.Invoke();
    }
}
