/*
 * Runs one alignment request in the host's API context, inside one transaction, while the
 * progress window is shown. Each step drives a sheet service over the targets: the reference's
 * scope box when asked, the viewport positions in the chosen mode, then the titles when asked.
 * Targets that the chosen mode does not fit (or all of them, when the reference does not fit it)
 * are aligned again in the other mode. The failures become align reports, which the reporting
 * service shows. Cancelling from the progress window or an exception rolls everything back and
 * shows no reports; an exception is reported. TaskFinished always tells the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.Revit.Interfaces;
using AlneNex.One.ViewAligner.Data.Models;
using AlneNex.One.ViewAligner.Interfaces;
using AlneNex.One.ViewAligner.Services;
using AlneNex.Revit.SheetsAndViews;
using AlneNex.Revit.SheetsAndViews.Errors;
using AlneNex.Revit.SheetsAndViews.Models;
using AlneNex.Revit.SheetsAndViews.Results;

namespace Support;

internal class ViewAlignEvent : ExternalEventInfo
{
    private readonly ISheetLayoutService sheetLayoutService;
    private readonly ICropViewService cropViewService;
    private readonly IReportingService reportingService;
    private readonly IProgressWindowService progressWindowService;

    public ViewAlignEvent(ISheetLayoutService sheetLayoutService, ICropViewService cropViewService,
        IReportingService reportingService, IProgressWindowService progressWindowService)
    {
        this.sheetLayoutService = sheetLayoutService;
        this.cropViewService = cropViewService;
        this.reportingService = reportingService;
        this.progressWindowService = progressWindowService;
        TransactionName = "Align Views";
    }

    public delegate void TaskFinishedHandler(ITaskFinishedArgs args);

    public event TaskFinishedHandler TaskFinished;

    public AlignSettings Settings { get; set; }

    /// <summary>
    /// The reports of the last run, empty when everything aligned.
    /// </summary>
    public List<AlignReport> Reports { get; private set; } = new List<AlignReport>();

    public override void Execute(UIApplication app)
    {
        var document = app.ActiveUIDocument.Document;
        IsSuccess = false;
        // The progress window is modal; the work starts once it is drawn and closes it at the end.
        progressWindowService.OnContentRendered = () => Run(document);
        progressWindowService.ShowProgressWindow(TransactionName, Settings.TargetViews.Count);

        if (IsSuccess && Reports.Count > 0)
        {
            reportingService.Report(Reports, TransactionName);
        }

        TaskFinished?.Invoke(new ViewAlignTaskFinishedArgs { IsSuccess = IsSuccess, Reports = Reports });
    }

    private void Run(Document document)
    {
        var reference = Settings.ReferenceView;
        var targets = Settings.TargetViews;
        var cancellation = progressWindowService.CancellationToken?.Token;
        using var transaction = new Transaction(document, TransactionName);
        try
        {
            transaction.Start();

            OperationResultList<long> scopeBoxResults = null;
            if (Settings.ApplyScopeBox)
            {
                progressWindowService.UpdateStatus("Scope Box", targets.Count);
                scopeBoxResults = cropViewService.ApplyScopeBox(reference.ViewId, targets.Select(t => t.ViewId),
                    Progress(), cancellation);
                // The scope box goes to the views, so its results name views; the reports name
                // the placed views.
                var placedViews = targets.Append(reference).GroupBy(t => t.ViewId).ToDictionary(g => g.Key, g => g.First().Id);
                foreach (var result in scopeBoxResults)
                {
                    if (placedViews.TryGetValue(result.Value, out var placedViewId)) result.Value = placedViewId;
                }
            }

            progressWindowService.UpdateStatus("Align Views", targets.Count);
            var targetIds = targets.Select(t => t.Id).ToList();
            var mainResults = sheetLayoutService.AlignViews(reference.Id, targetIds, Settings.AlignmentMode, Progress(), cancellation);
            var referenceFits = !mainResults.Failures.Any(r => r.Error.Code.Equals(ErrorCode.AlignView_InvalidReferenceForMode));
            var otherModeIds = referenceFits
                ? mainResults.Failures.Where(r => r.Error.Code.Equals(ErrorCode.AlignView_NotApplicableForMode)).Select(r => r.Value).ToList()
                : targetIds;
            OperationResultList<long> alternateResults = null;
            if (otherModeIds.Count > 0)
            {
                var otherMode = Settings.AlignmentMode == AlignmentMode.Viewport ? AlignmentMode.ModelCoordinates : AlignmentMode.Viewport;
                alternateResults = sheetLayoutService.AlignViews(reference.Id, otherModeIds, otherMode, null, cancellation);
                mainResults = mainResults.Where(r => referenceFits && !otherModeIds.Contains(r.Value)).ToResultList();
            }

            OperationResultList<long> titleResults = null;
            if (Settings.AlignTitles)
            {
                progressWindowService.UpdateStatus("Align Titles", targets.Count);
                titleResults = sheetLayoutService.AlignViewTitles(reference.Id, targetIds, Progress(), cancellation);
            }

            transaction.Commit();
            IsSuccess = true;

            var reportGenerator = new AlignReportGenerator { ReferenceView = reference, TargetViews = targets };
            Reports = reportGenerator.GenerateAlignFailureReports(scopeBoxResults, mainResults, alternateResults, titleResults).ToList();
        }
        catch (OperationCanceledException)
        {
            Logger?.Info($"{TransactionName} cancelled");
        }
        catch (Exception exception)
        {
            Logger?.Log(exception);
            reportingService.Report(exception);
        }
        finally
        {
            progressWindowService.OnTaskCompleted();
        }
    }

    /// <summary>
    /// A fresh count for each step, moved on as each target is done.
    /// </summary>
    private Action<long> Progress()
    {
        var done = 0;
        return _ => progressWindowService.TrackProgress(++done);
    }
}

/// <summary>
/// What an alignment run hands to those waiting on it.
/// </summary>
internal class ViewAlignTaskFinishedArgs : ITaskFinishedArgs
{
    public bool IsSuccess { get; set; }

    public List<AlignReport> Reports { get; set; }
}
