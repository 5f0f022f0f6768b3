/*
 * Resets every per-view graphic override in the active view of the active document to defaults.
 * Apply opens one transaction named after the event and installs a failure preprocessor. It then
 * walks the categorized non-type elements collected for that view and applies an empty
 * OverrideGraphicSettings to each one, to the nested subcomponents of family instances, and to
 * elements dependent on curtain wall panels. Errors are logged, not rethrown, and a failed or
 * rolled-back commit waits briefly for a failure window to close.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.UIBehaviours.Win32;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System;
using System.Linq;

using View = Autodesk.Revit.DB.View;
using AlneNex.One.Revit.Features.RevitWork.Tasks;


namespace Support;

internal class ResetOverridesEvent2 : ExternalEventInfo
{
    public ResetOverridesEvent2()
    {
        // The name serves as both the transaction name and the failure-dialog title in Apply.
        base.ExternalEventName = "ReOrdering_ResetOverrides";
    }
    private readonly WindowInterceptor windowInterceptor;
    public WindowInterceptor WindowInterceptor => windowInterceptor;
    public void Apply(UIApplication app)
    {
        LoggerService.Start(CallerContext.Resolve());
        var document = app.ActiveUIDocument.Document;
        // This changes only when Commit returns, so an exception before commit leaves it
        // Uninitialized and the finally block skips the wait.
        var status = TransactionStatus.Uninitialized;
        FailurePreprocessor2 failurePreprocessor = ScheduleComparer.CurrentToken;
        try
        {
            var view = new UIDocument(document).ActiveView;
            using var transaction = new Transaction(document, ExternalEventName);
            var transactionOption = transaction.GetFailureHandlingOptions();
            failurePreprocessor = new FailurePreprocessor2
            {
                Title = ExternalEventName,
                WindowInterceptor = windowInterceptor
            };
            var newTransactionOption = transactionOption.SetFailuresPreprocessor(failurePreprocessor);
            transaction.SetFailureHandlingOptions(transactionOption);
            transaction.Start();
            // Requiring a category drops categoryless elements, which also keeps the Category
            // access in the wall branch from meeting null.
            var allView = new FilteredElementCollector(document, view.Id).WhereElementIsNotElementType().Where(item => item.Category != null);

            // A fresh OverrideGraphicSettings carries no overrides, so applying it clears whatever
            // the view had set.
            var viewSetting = new OverrideGraphicSettings();
            foreach (var element in allView)
            {
                if (element as FamilyInstance != null)
                {
                    var subComponentIds = ((FamilyInstance)element).GetSubComponentIds();
                    var subComponents = subComponentIds.Select(id => document.GetElement(id));
                    // Subcomponents are reset here, and the instance itself is reset after the
                    // branch like every other element.
                    foreach (var subComponent in subComponents) view.SetElementOverrides(subComponent.Id, viewSetting);
                }
                else if (element.Category.Id.Value == (long)BuiltInCategory.OST_Walls)
                {
                    if (element is Wall wall && wall.WallType.Kind == WallKind.Curtain)
                    {
                        var hostedPanels = wall.CurtainGrid.GetPanelIds()
                            .SelectMany(panelId => document.GetElement(panelId).GetDependentElements(null).Select(id => document.GetElement(id)));

                        foreach (var hostedPanel in hostedPanels)
                        {
                            view.SetElementOverrides(hostedPanel.Id, viewSetting);
                        }
                    }
                }
                view.SetElementOverrides(element.Id, viewSetting);
            }
            status = transaction.Commit();
        }
        catch (Exception ex)
        {
            LoggerService.LogError(CallerContext.Resolve(), ex);
        }
        finally
        {
            if (status is TransactionStatus.Error or TransactionStatus.RolledBack) _ = failurePreprocessor.WindowInterceptor?.WaitForClose(250d);
        }
        LoggerService.Info(CallerContext.Resolve());
    }
    public override void Execute(UIApplication app) => ExternalEventExecutor.ExecuteAppTaskAction(this, app);
}
