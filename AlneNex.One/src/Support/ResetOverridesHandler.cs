/*
 * Clears graphic overrides in each listed view, or in the active view when no list is set, as a
 * Revit external event. All the work runs inside one transaction, which is rolled back if the run
 * is cancelled and committed otherwise. For every supported element it also clears the dependents
 * of hosted elements, and the dependents of each panel of a curtain innermost wall. Progress goes
 * out through ReadProgress for each view, about every twentieth of its elements. TaskFinished
 * fires once Apply has returned.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.UIBehaviours.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using Element = Autodesk.Revit.DB.Element;

namespace Support;

internal class ResetOverridesHandler : ExternalEventInfo, ITaskStatus
{
    private static List<Report> _errorReports;
    private readonly WindowInterceptor windowInterceptor;

    private TaskFinishedHandler taskFinished;
    private ReadProgressHandler readProgress;

    private bool success;
    private List<ViewElement> views;

    /// <summary>
    /// Checked before each view and each element; setting it during a run stops both loops and
    /// makes Apply roll back everything done so far.
    /// </summary>
    private bool cancelled = false;

    public ResetOverridesHandler() { SetName("OneFilter_ResetOverrides"); }

    public delegate void ReadProgressHandler(int index, int count, int percent);

    public delegate void TaskFinishedHandler();

    public event TaskFinishedHandler TaskFinished
    {
        add => taskFinished += value;
        remove => taskFinished -= value;
    }

    public event ReadProgressHandler ReadProgress
    {
        add => readProgress += value;
        remove => readProgress -= value;
    }

    public bool Success
    {
        get => success;
        set => success = value;
    }

    public WindowInterceptor WindowInterceptor => windowInterceptor;

    public List<Report> ErrorReports => _errorReports;

    public List<ViewElement> Views
    {
        get => views;
        internal set => views = value;
    }

    public bool IsCancelled
    {
        get => cancelled;
        set => cancelled = value;
    }

    public void Apply(UIApplication app)
    {
        Trace.WriteEnterMethod("Apply");

        var doc = app.ActiveUIDocument.Document;

        TransactionStatus trStatus = TransactionStatus.Uninitialized;
        // Declared outside the try so the finally block can read the time its last failure
        // processing took.
        FailurePreprocessor2 icuFailer = null;
        try
        {
            using var tr = new Transaction(doc, GetName());

            var failureOptions = tr.GetFailureHandlingOptions();

            icuFailer = new FailurePreprocessor2();
            icuFailer.TransactionName = GetName();
            icuFailer.WindowInterceptor = windowInterceptor;
            // Routes the transaction's failures through this preprocessor, which receives the
            // transaction name and the window interceptor.
            failureOptions = failureOptions.SetFailuresPreprocessor(icuFailer);

            tr.SetFailureHandlingOptions(failureOptions);

            tr.Start();

            // A null Views list means only the active view is reset; an empty list resets nothing
            // and still commits.
            IEnumerable<View> validViews = Views != null ? Views.Select(a => a.Element) : new List<View> { app.ActiveUIDocument.ActiveView };

            var viewIndex = 1;

            foreach (var view in validViews)
            {
                if (cancelled) break;

                var validElements = new FilteredElementCollector(doc, view.Id)
                    .ToElements().Where(e => e.IsValidAndSupported());

                // A default settings object carries no overrides, so applying it removes any
                // override the element has in that view; one instance is reused for all elements.
                var ogs = new OverrideGraphicSettings();

                var index = 1;

                var count = validElements.Count();

                // Sets the reporting step. A count of 45 gives a step of 2, so progress goes out
                // at every even index, and index 44 reports 97 percent. Any count under 20 gives a
                // step of 1, so every element reports.
                var mod = count / 20 == 0 ? 1 : count / 20;

                foreach (var e in validElements)
                {
                    if (cancelled) break;

                    var percent = 0;

                    if (index % mod == 0)
                    {
                        percent = (index * 100) / count;

                        readProgress?.Invoke(viewIndex, validViews.Count(), percent);
                    }

                    index += 1;

                    // Hosted elements also clear the overrides of every element that
                    // GetDependentElements returns for them, called with a null filter.
                    if (e.GetHost() != null)
                    {
                        var ids = e.GetDependentElements(null);

                        foreach (var element in ids.Select(doc.GetElement))
                        {
                            view.SetElementOverrides(element.Id, ogs);
                        }
                    }
                    else if (e.Category.Id.Value == (long)BuiltInCategory.OST_Walls)
                    {
                        // Walls whose innermost wall is a curtain wall also clear the dependents
                        // of every panel on its curtain grid.
                        if (e.GetInnerMostWall() is Wall innermostWall)
                        {
                            if (innermostWall.WallType.Kind == WallKind.Curtain)
                            {
                                var panelIds = innermostWall.CurtainGrid.GetPanelIds();

                                foreach (var element in panelIds.SelectMany(a => doc.GetElement(a).GetDependentElements(null).Select(doc.GetElement)))
                                {
                                    view.SetElementOverrides(element.Id, ogs);
                                }
                            }
                        }
                    }

                    // The element itself is cleared in every branch, after its dependents.
                    view.SetElementOverrides(e.Id, ogs);
                }

                viewIndex += 1;
            }

            if (cancelled)
            {
                trStatus = tr.RollBack();
            }
            else
            {
                trStatus = tr.Commit();
            }
        }
        catch (Exception ex)
        {
            Trace.LogError(ex);
        }
        finally
        {
            // An error, or a rollback that was not caused by cancelling, pauses for the
            // preprocessor's last processing time plus 250 ms. Only a commit sets Success, and
            // nothing here sets it back to false.
            if ((trStatus == TransactionStatus.Error) || ((cancelled == false) && (trStatus == TransactionStatus.RolledBack)))
            {
                StaticHelpers.SleepTime((int)icuFailer.LastProcessSpan.TotalMilliseconds + 250);
            }
            else if (trStatus == TransactionStatus.Committed)
            {
                Success = true;
            }
        }
        Trace.WriteExitMethod("Apply");
    }

    public override void Execute(UIApplication app)
    {
        // TaskFinished fires whether Apply committed, rolled back or logged an exception.
        Apply(app);

        if (taskFinished != null)
        {
            taskFinished();
        }
    }
}
