/*
 * Overrides the look of model instances in the active view, inside one transaction, with solid
 * fills and solid lines coloured from each instance's id. Execute passes the Instances property to
 * Apply and then raises TaskFinished. Apply groups the instances by phase name and raises
 * ReadProgress once per group. It widens each instance's element list with curtain-panel hosted
 * elements or curtain-wall mullions before writing the overrides. A failures preprocessor that
 * shares this object's window interceptor is attached to the transaction, and Success is true only
 * when the run's commit succeeds.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;
using AlneNex.One.UIBehaviours.Win32;

namespace Support;

internal partial class ApplyColorValuesEvent : ExternalEventInfo
{
    /// <summary>
    /// Static but assigned in the constructor, so each new event object replaces the list that
    /// every instance exposes through ErrorReports.
    /// </summary>
    private static List<Report> _errorReports;

    private readonly WindowInterceptor _interceptor;

    /// <summary>
    /// The first solid fill pattern found in the document, or null when there is none; Apply reads
    /// its Id for every element.
    /// </summary>
    private readonly FillPatternElement _solidFPeFill;

    private readonly ElementId _solidLinePatternId;

    public ApplyColorValuesEvent(Document doc)
    {
        _errorReports = [];

        // Created once per event object and handed to each transaction's preprocessor, so every
        // run shares the same interceptor.
        _interceptor = new WindowInterceptor(Process.GetCurrentProcess().MainWindowHandle, ShowWindow);

        _solidFPeFill = new FilteredElementCollector(doc)
            .OfClass(typeof(FillPatternElement))
            .Cast<FillPatternElement>()
            .FirstOrDefault(x => x.GetFillPattern().IsSolidFill);

        _solidLinePatternId = LinePatternElement.GetSolidPatternId();
    }

    public event TaskFinishedHandler? TaskFinished;

    public event ReadProgressHandler? ReadProgress;


    public IEnumerable<Instance>? Instances { get; set; }
    public bool Success { get; set; }
    public WindowInterceptor WindowInterceptor => _interceptor;
    public List<Report> ErrorReports => _errorReports;
    public bool VisualizeEdges { get; internal set; }

    public void Apply(UIApplication app, IEnumerable<Instance> instances)
    {
        var uidoc = app.ActiveUIDocument;
        var doc = uidoc.Document;

        // Stays Uninitialized if an exception is thrown before Commit, so the finally block then
        // does nothing and Success stays false.
        var transactionStatus = TransactionStatus.Uninitialized;
        Success = false;
        FailurePreprocessor2? olm = null;

        try
        {
            var view = uidoc.ActiveView;

            using var transaction = new Transaction(doc, GetType().FullName);
            var failureHandlingOptions = transaction.GetFailureHandlingOptions();
            olm = new FailurePreprocessor2();

            olm.FailureDefinitionId = GetType().FullName;
            olm.WindowInterceptor = _interceptor;

            failureHandlingOptions.SetFailuresPreprocessor(olm);
            transaction.SetFailureHandlingOptions(failureHandlingOptions);
            transaction.Start();

            var i = 1;
            var numInstances = instances.Count();
            // Instances that share a PhaseName fall into one list, so progress is reported per
            // phase rather than per instance.
            var instancesByPhase = instances
                                   .GroupBy(a => a.PhaseName)
                                   .ToDictionary(
                                       a => a.Key,
                                       a => a.ToList());

            foreach (var phaseGroup in instancesByPhase)
            {
                // Progress is reported at the start of each group from the count of instances
                // already handled, with integer division. With 10 instances in groups of 4 and 6,
                // it reports 1*100/10 = 10, and then, with i = 5, it reports 50. With no instances
                // the loop never runs, so the division by zero is never reached.
                var progress = i * 100 / numInstances;
                ReadProgress?.Invoke(progress);

                i += phaseGroup.Value.Count;

                foreach (var instance in phaseGroup.Value)
                {
                    var elements = new List<Element>();

                    // Fill with elements by modelarea and element id
                    elements.AppendWith(
                        instance.ModelArea
                                       .ElementsId
                                       .Select(doc.GetElement));

                    // For curtain panels, the elements found from each element's type id are
                    // appended to the list.
                    if (instance.AreaCategoryId == (long)BuiltInCategory.OST_CurtainWallPanels)
                    {
                        var hostedElements = elements
                            .Where(e => e.GetTypeId() is not null)
                            .SelectMany(element
                                => ExternalResourceReader.GetHostedElementsFromElementOnly(doc,
                                    element.GetTypeId()))
                            .ToList();

                        var walls = elements
                            .Where(e => e is Wall)
                            .ToList();

                        elements.AppendWith(hostedElements);
                        elements.AppendWith(walls);
                    }
                    else if (instance.AreaCategoryId == (long)BuiltInCategory.OST_Walls)
                    {
                        // An empty list is skipped, since First needs an element. Mullions are
                        // added only when
                        // every element is a wall and the first wall is of curtain kind.
                        if (elements.Count > 0 && elements.All(x => x is Wall))
                        {
                            if ((elements.First() as Wall)!.WallType.Kind == WallKind.Curtain)
                            {
                                var added = elements
                                            .Where(element => (element as Wall)!.CurtainGrid is not null)
                                            .SelectMany(element => (element as Wall)!.CurtainGrid
                                                                                     .GetMullionIds()
                                                                                     .Select(doc.GetElement))
                                            .ToList();

                                elements.AppendWith(added);
                            }
                        }
                    }

                    foreach (var element in elements)
                    {
                        var overrideGraphicSettings = new OverrideGraphicSettings();

                        // With VisualizeEdges set, only the line colour is shifted by -0.15f; the
                        // fills always use the unshifted colour.
                        var transparentColor = VisualizeEdges
                            ? ColorExtensions.FromRgbModifying(instance.InstanceId, -0.15f)
                            : ColorExtensions.FromRgb(instance.InstanceId);

                        overrideGraphicSettings.SetSurfaceForegroundPatternId(_solidFPeFill.Id);
                        overrideGraphicSettings.SetCutForegroundPatternId(_solidFPeFill.Id);
                        overrideGraphicSettings.SetSurfaceForegroundPatternColor(ColorExtensions.FromRgb(instance.InstanceId));
                        overrideGraphicSettings.SetCutForegroundPatternColor(ColorExtensions.FromRgb(instance.InstanceId));

                        overrideGraphicSettings.SetProjectionLinePatternId(_solidLinePatternId);
                        overrideGraphicSettings.SetProjectionLineColor(transparentColor);
                        overrideGraphicSettings.SetCutLinePatternId(_solidLinePatternId);
                        overrideGraphicSettings.SetCutLineColor(transparentColor);

                        // Replaces any earlier overrides that the element had in this view.
                        view.SetElementOverrides(element.Id, overrideGraphicSettings);
                    }
                }
            }

            transactionStatus = transaction.Commit();
        }
        catch (Exception ex)
        {
            LogManager.LogError(ex);
        }
        finally
        {
            // olm is never null here, because transactionStatus only changes after olm has been
            // created. Statuses not listed, such as Uninitialized, leave the interceptor untouched
            // and Success false.
            switch (transactionStatus)
            {
                case TransactionStatus.Error:
                case TransactionStatus.RolledBack:
                {
                    olm!.WindowInterceptor.Stop(250d);
                    break;
                }
                case TransactionStatus.Committed:
                    Success = true;
                    break;
            }
        }
    }

    public override void Execute(UIApplication app)
    {
        // Apply logs its exceptions instead of letting them escape, so TaskFinished is raised
        // after every run, whether or not the change was committed.
        Apply(app, Instances);
        TaskFinished?.Invoke();
    }
}
