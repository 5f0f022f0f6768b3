/*
 * Runs in a Revit external event and writes one parameter value onto each matched element inside a
 * single transaction. Execute passes the configured elements, parameter and option to Apply, then
 * raises TaskFinished. Apply attaches a failure preprocessor that shares this instance's window
 * interceptor and prepares group data. It then walks the elements family by family, raising
 * ReadProgress once per family. Group hosts that may not be edited and group members are skipped,
 * and every skip or failed write is collected into the report list. The transaction is rolled back
 * if IsCancelled was set and committed otherwise, and a report window opens when any reports
 * exist.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.ContainsFeature;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using AlneNex.One.Revit.GroupHelper;
using AlneNex.One.UIBehaviours.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB.Events;
using AlneNex.One.Commons.HWND;

namespace Support;

internal partial class ApplyContainsFilterEvent : ExternalEventInfo, ITaskStatus
{
    /// <summary>
    /// Static, so all instances share one list. Each constructor call replaces it with an empty
    /// list, and Apply only appends to it, so reports from repeated runs of the same instance
    /// accumulate.
    /// </summary>
    private static List<Report> errorReports;

    /// <summary>
    /// Raised once per family group. The percentage is computed before that group is added to the
    /// running count, so it shows progress reached so far and does not reach 100 at the end.
    /// </summary>
    public event ReadProgressHandler ReadProgress;
    /// <summary>
    /// Raised by Execute after Apply returns, whether the transaction committed, rolled back or
    /// threw, because Apply catches its own exceptions.
    /// </summary>
    public event TaskFinishedHandler TaskFinished;

    public ApplyContainsFilterEvent()
    {
        errorReports = new List<Report>();
        // Bound to the main application window handle. Apply hands it to the failure preprocessor
        // and, after an error or an unrequested rollback, asks it to close a window.
        WindowInterceptor = new WindowInterceptor(HWndHandlerProvider.GetHandle(), ProcessWindow);
    }
    /// <summary>
    /// Must be set before the event is raised, since Execute reads it. Keys supply the family name,
    /// type and id used in reports and the filter texts to write; values are the Revit elements
    /// whose parameter is written.
    /// </summary>
    public IDictionary<ContainedElement, Element> ContainedElements { get; set; }

    public ParameterViewModel AppliedParam { get; set; }

    /// <summary>
    /// Picks the write mode in Apply. 1 joins all matched texts for list filters, 2 writes the
    /// alphabetically first one, and 3 visits only keys that have parameters and always writes the
    /// first text. Any other value writes nothing but still commits.
    /// </summary>
    public int SelectedOption { get; set; }

    /// <summary>
    /// Set to true only after a committed transaction; Apply never sets it back to false.
    /// </summary>
    public bool Success { get; set; }

    public WindowInterceptor WindowInterceptor { get; }

    public List<Report> ErrorReports => errorReports;

    /// <summary>
    /// Checked before each family group and each element. Once it is true, both loops stop and the
    /// transaction is rolled back. Apply does not reset it.
    /// </summary>
    public bool IsCancelled { get; set; }

    public void Apply(UIApplication app, IDictionary<ContainedElement, Element> containedElements, ParameterViewModel selectedParameter, int option)
    {
        // Stays Uninitialized if an exception escapes before commit or rollback, so the finally
        // block then neither closes a window nor sets Success.
        var status = TransactionStatus.Uninitialized;
        try
        {
            var doc = app.ActiveUIDocument.Document;
            using var transaction = new Transaction(doc, GetName());
            var handlingOption = transaction.GetFailureHandlingOptions();
            // Attached through the failure handling options before Start, so failures raised by
            // the writes or at commit pass through this preprocessor.
            var failureSwallower = new FailurePreprocessor2 { TransactionName = GetName(), WindowInterceptor = WindowInterceptor };
            var fail = handlingOption.SetFailuresPreprocessor(failureSwallower);
            transaction.SetFailureHandlingOptions(handlingOption);
            var startStatus = transaction.Start();
            // Starts at 1, not 0. For example, a total of 10 split into families of 4 and 6
            // reports 1*100/10 = 10, then 5*100/10 = 50, and progress ends at 11.
            var progress = 1;
            GroupHandler helper = null;

            // The keys of the returned dictionary are compared with element id values below to
            // recognise group instances.
            var allGroupsDic = GroupHandler.GetElementsByGroup(doc);

            // create an element id list of contained elements
            var elementIds = containedElements.Select(x => x.Value).Select(x=>x.Id.Value).ToList();

            // Called after empty groups are removed and before any parameter is written, with the
            // ids of every matched element. The handler is made only when the model has groups, the
            // only case that reads it.
            if (allGroupsDic.Count > 0)
                (helper = new GroupHandler(null)).GetGroupsContainsElements(allGroupsDic, elementIds);

            switch (option)
            {
                case 1:
                    var containedElementTotalCount = containedElements.Count();
                    // Grouping by family name only drives progress reporting; each element is
                    // still handled on its own. The body runs only when at least one key exists,
                    // so the division never uses a zero total.
                    foreach (var ids in containedElements.Keys.GroupBy(x => x.FamilyName).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        if (IsCancelled)
                            break;
                        var percent = progress * 100 / containedElementTotalCount;
                        ReadProgress?.Invoke(percent);
                        progress += ids.Value.Count();
                        foreach (var item in ids.Value)
                        {
                            if (IsCancelled)
                                break;
                            var eId = containedElements[item].Id;
                            Parameter test = null;
                            try
                            {
                                // A failure to fetch the parameter is recorded and the element is
                                // skipped, so one bad element does not abort the rest.
                                test = containedElements[item].LookupParameter(selectedParameter.Name);
                            }
                            catch (Exception e)
                            {
                                ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));
                                continue;
                            }
                            // A model group instance listed in the group dictionary is written
                            // only if AllowEdit accepts its parameter; otherwise it is reported as
                            // a group host and skipped.
                            if (containedElements[item] is Group)
                            {
                                if (allGroupsDic.Any(x=>x.Key == eId.Value))
                                {
                                    var result = helper.IsEditable(test);
                                    if (!result)
                                    {
                                        ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, Strings.CantEditGroupHostMember));   
                                        continue;
                                    }
                                }
                            }

                            // An element with a valid GroupId sits inside a group, so it is
                            // reported and skipped instead of written.
                            if (containedElements[item].GroupId != null)
                            {
                                if (containedElements[item].GroupId != ElementId.InvalidElementId)
                                {
                                    ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName,
                                        Strings.CantEditGroupMember));   
                                        continue;
                                }
                            }

                            if (item.IsMultipleSource)
                            {
                                // The filters "A" and "B" give "A, B", and that whole joined text
                                // is written into the one parameter.
                                var getTextFromList = item.Containers.Select(x => x.OutputField)
                                    .Aggregate((first, second) => first + ", " + second);
                                try
                                {
                                    var result = test.Set(getTextFromList);
                                }
                                catch (Exception e)
                                {
                                    ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));   
                                }

                                // Without this continue, the list case would also fall through to
                                // the single-value write below.
                                continue;
                            }
                            try
                            {
                                // First throws for an element with no contained filters; the catch
                                // records that as a report, like any other write failure.
                                var result = test.Set(item.Containers.First().OutputField);
                            }
                            catch (Exception e)
                            {
                                ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));   
                            }
                        }
                    }
                    break;
                    
                case 2:
                    containedElementTotalCount = containedElements.Count();
                    // Same per-element checks as option 1; only the handling of list filters
                    // differs.
                    foreach (var ids in containedElements.Keys.GroupBy(x => x.FamilyName).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        if (IsCancelled)
                            break;
                        var percent = progress * 100 / containedElementTotalCount;
                        ReadProgress?.Invoke(percent);
                        progress += ids.Value.Count();
                        foreach (var item in ids.Value)
                        {
                            if (IsCancelled)
                                break;
                            var eId = containedElements[item].Id;
                            Parameter test = null;
                            try
                            {
                                test = containedElements[item].LookupParameter(selectedParameter.Name);
                            }
                            catch (Exception e)
                            {
                                ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));
                                continue;
                            }
                            if (containedElements[item] is Group)
                            {
                                if (allGroupsDic.Any(x=>x.Key == eId.Value))
                                {
                                    var result = helper.IsEditable(test);
                                    if (!result)
                                    {
                                        ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, Strings.CantEditGroupHostMember));   
                                        continue;
                                    }
                                }
                            }
                            if (containedElements[item].GroupId != null)
                            {
                                if (containedElements[item].GroupId != ElementId.InvalidElementId)
                                {
                                    ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName,
                                        Strings.CantEditGroupMember));   
                                        continue;
                                }
                            }
                            if (item.IsMultipleSource)
                            {
                                try
                                {
                                    // Uses the default string ordering, so the texts "Wall" and
                                    // "Door" write "Door".
                                    var result = test.Set(
                                        item.Containers.OrderBy(x=>x.OutputField)
                                            .First().OutputField);
                                }
                                catch (Exception e)
                                {
                                    ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));
                                }

                                continue;
                            }
                            try
                            {
                                var result = test.Set(
                                    item.Containers.First().OutputField);
                            }
                            catch (Exception e)
                            {
                                ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));
                            }
                        }
                    }
                    break;
                    
                case 3:
                    // Keys without parameters are dropped before counting, so percentages here are
                    // relative to the filtered count. The query is enumerated again by Count and
                    // by the grouping.
                    var elements = containedElements.Keys.Where(x=>x.HasParams());
                    var elementsWithDic = elements.GroupBy(x => x.FamilyName)
                        .ToDictionary(x => x.Key, y=>y.ToList());
                    containedElementTotalCount = elements.Count();
                    foreach (var ids in elementsWithDic)
                    {
                        if (IsCancelled)
                            break;
                        var percent = progress * 100 / containedElementTotalCount;
                        ReadProgress?.Invoke(percent);
                        progress += ids.Value.Count();
                        foreach (var item in ids.Value)
                        {
                            if (IsCancelled)
                                break;
                            var eId = containedElements[item].Id;
                            Parameter test = null;
                            try
                            {
                                test = containedElements[item].LookupParameter(selectedParameter.Name);
                            }
                            catch (Exception e)
                            {
                                ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));
                                continue;
                            }
                            if (containedElements[item] is Group)
                            {
                                if (allGroupsDic.Any(x=>x.Key == eId.Value))
                                {
                                    var result = helper.IsEditable(test);
                                    if (!result)
                                    {
                                        ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, Strings.CantEditGroupHostMember));   
                                        continue;
                                    }
                                }
                            }
                            if (containedElements[item].GroupId != null)
                            {
                                if (containedElements[item].GroupId != ElementId.InvalidElementId)
                                {
                                    ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName,
                                        Strings.CantEditGroupMember));   
                                        continue;
                                }
                            } 
                            // There is no list branch in this mode, so even list filters write
                            // only their first text.
                            try
                            {
                                var result = test.Set(
                                    item.Containers.First().OutputField);
                            }
                            catch (Exception e)
                            {
                                ErrorReports.Add(new Report(item.FamilyName, item.ElementId, item.CategoryName, e.Message));
                            }
                        }
                    }
                    break;
            }

            // Every write happened inside this one transaction, so a rollback undoes all of them,
            // including families already finished before the cancel.
            if (IsCancelled)
                status = transaction.RollBack();
            else
                status = transaction.Commit();
        }
        catch (Exception e)
        {
            Logger?.Error(e);
        }
        finally
        {
            // An Error status, or a rollback the user did not request, makes the interceptor close
            // a window after the given delay.
            if (status == TransactionStatus.Error ||
            (!IsCancelled && status == TransactionStatus.RolledBack))
                WindowInterceptor.CloseWindowAfterSeconds(250);
            else if (status == TransactionStatus.Committed)
                Success = true;
            // Reports are shown even after a successful commit, because skipped elements and
            // failed writes do not stop the transaction.
            if (ErrorReports.Any())
                ShowReports();
        }
    }

    /// <summary>
    /// Kept apart from Apply so that the window type is loaded only when there are reports to show.
    /// </summary>
    private void ShowReports()
    {
        var reportWindow = new
            ReportsWindow(
                ErrorReports);
        reportWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        // Closing the window clears FilterCaches.Reports; ErrorReports itself is left
        // unchanged.
        reportWindow.OnClose += () => FilterCaches.Reports.Clear();
        // Show is non-modal, so Apply returns and TaskFinished fires while the window
        // stays open.
        reportWindow.Show();
    }

    public override void Execute(UIApplication app)
    {
        Apply(app, ContainedElements, AppliedParam, SelectedOption);
        // Fires on every run, so listeners must check Success or IsCancelled to learn the outcome.
        TaskFinished?.Invoke();
    }

    /// <summary>
    /// Receives an integer percentage starting from the first group's share.
    /// </summary>
    public delegate void ReadProgressHandler(int percent);

    public delegate void TaskFinishedHandler();
}
