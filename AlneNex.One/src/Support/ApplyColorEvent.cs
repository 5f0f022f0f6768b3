/*
 * Colours checked model elements by overriding their graphics, either in each chosen view or in
 * the active view. Execute chooses the views and calls Apply once for each view, passing a 1-based
 * view index and the view count for progress. Apply runs one transaction for each view. For each
 * checked instance it collects related elements, builds solid-fill surface and line-colour
 * overrides with transparency, and assigns them in the view. Failures go to a failure
 * preprocessor, whose reports are shown if the transaction does not commit. The TaskFinished event
 * fires once after all the views are done.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.UIBehaviours.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;

namespace Support
{
    internal sealed partial class ApplyColorEvent : ExternalEventInfo
    {
        #region Cached Values

        private readonly Document _doc;
        /// <summary>
        /// The field is static, so every instance shares one list, and each new instance replaces
        /// it with an empty one.
        /// </summary>
        private static List<Report> _errorReports;
        private readonly WindowInterceptor _windowInterceptor;
        private readonly FillPatternElement _solidFillPattern;
        private readonly ElementId _invalidGraphicsStyleId;

        #endregion

        #region Privates

        private TaskFinishedHandler _TaskFinished;
        private ReadProgressHandler _ReadProgress;

        #endregion

        #region Constructor

        public ApplyColorEvent(Document doc)
        {
            // Cached values
            _doc = doc;
            _errorReports = new List<Report>();
            _windowInterceptor = new WindowInterceptor(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle,
                new WindowInterceptor.ProcessWindow(InterceptWindow));
            // This takes the first fill pattern in the document that is solid, and its id is used
            // for both surface pattern overrides in Apply.
            _solidFillPattern = new FilteredElementCollector(_doc)
                .OfClass(typeof(FillPatternElement))
                .Cast<FillPatternElement>()
                .FirstOrDefault(q => q.GetFillPattern().IsSolidFill);
            _invalidGraphicsStyleId = ElementId.InvalidElementId;
        }

        #endregion

        #region Events

        #region TaskFinished

        public event TaskFinishedHandler TaskFinished
        {
            add
            {
                // The compare-exchange loop adds the handler without a lock: if another thread
                // changes the field between the read and the swap, the loop retries with the new
                // value.
                TaskFinishedHandler handler = _TaskFinished;
                TaskFinishedHandler obj;
                do
                {
                    obj = handler;
                    var newHandler = (TaskFinishedHandler)Delegate.Combine(obj, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _TaskFinished, newHandler, obj);
                } while (handler != obj);
            }

            remove
            {
                TaskFinishedHandler handler = _TaskFinished;
                TaskFinishedHandler obj;
                do
                {
                    obj = handler;
                    var newHandler = (TaskFinishedHandler)Delegate.Remove(obj, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _TaskFinished, newHandler, obj);
                } while (handler != obj);
            }
        }

        #endregion

        #region ReadProgress

        /// <summary>
        /// The index is the 1-based number of the view being processed, the count is the total
        /// number of views, and the percent covers the instances within that view.
        /// </summary>
        public delegate void ReadProgressHandler(int index, int count, int percent);

        public event ReadProgressHandler ReadProgress
        {
            add
            {
                ReadProgressHandler handler = _ReadProgress;
                ReadProgressHandler obj;
                do
                {
                    obj = handler;
                    var newHandler = (ReadProgressHandler)Delegate.Combine(obj, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _ReadProgress, newHandler, obj);
                } while (handler != obj);
            }

            remove
            {
                ReadProgressHandler handler = _ReadProgress;
                ReadProgressHandler obj;
                do
                {
                    obj = handler;
                    var newHandler = (ReadProgressHandler)Delegate.Remove(obj, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _ReadProgress, newHandler, obj);
                } while (handler != obj);
            }
        }

        #endregion

        #endregion

        #region Properties

        public IEnumerable<Instance> Instances { get; set; }
        public WindowInterceptor WindowInterceptor => _windowInterceptor;
        public List<Report> ErrorReports => _errorReports;
        public bool VisualizeEdges { get; set; } = false;
        public List<ViewElement> Views { get; set; }

        #endregion

        #region Tasks

        #region Apply

        public delegate void TaskFinishedHandler();

        /// <summary>
        /// The count and index are only used for progress reporting, and their defaults fit the
        /// case of a single view.
        /// </summary>
        public void Apply(UIApplication app, IEnumerable<Instance> instances, View view, int count = 1,
            int index = 1)
        {
            var doc = _doc;
            var tGroupStatus = TransactionStatus.Uninitialized;
            FailureHandlingOptions failureHandlingOptions = null;
            FailurePreprocessor2 fHandler = null;
            try
            {
                using Transaction tr = new Transaction(doc, GetName());

                // The preprocessor is attached before Start so that it sees every failure raised
                // in this transaction. Its ErrorReports are read in the finally block.
                failureHandlingOptions = tr.GetFailureHandlingOptions();
                fHandler = new FailurePreprocessor2();
                fHandler.TransactionName = GetName();
                fHandler.WindowInterceptor = _windowInterceptor;

                failureHandlingOptions.SetFailuresPreprocessor(fHandler);
                tr.SetFailureHandlingOptions(failureHandlingOptions);

                var tStatus = tr.Start();

                var allCount = instances.Count(q => q.IsChecked);
                // Progress is reported every ignoreValueRow instances. For 100 instances this is
                // 100 / 20 = 5, which gives reports at counters 0, 5, …, 95, about 20 updates. For
                // 7 instances it stays 7, so only counter 0 reports.
                var ignoreValueRow = allCount;
                if (allCount >= 20)
                {
                    ignoreValueRow = allCount / 20;
                }

                var counter = 0;
                var tm = new TransparencyModifier();
                int ProgressPercent;
                foreach (var instance in instances.Where(q => q.IsChecked))
                {
                    List<Element> elements = new List<Element>();
                    elements.Add(instance.Element);
                    // tempElements refers to the same list as elements, so the AddRange calls
                    // below also grow elements. The main element stays in the list and receives
                    // the override a second time, which changes nothing.
                    var tempElements = elements;
                    #region Curtain Panels

                    // For this category, elements that pass IsHostElement bring in their dependent
                    // elements, and elements that pass IsIncludedElement are added as well.
                    // Duplicates only repeat the same override.
                    if (instance.CategoryId == -2000170)
                    {
                        var selectedElement = elements.Where(IsHostElement)
                            .SelectMany(element => GetDependentElements(doc, element))
                            .ToList();
                        var allButton = elements.Where(IsIncludedElement).ToList();
                        tempElements.AddRange(selectedElement);
                        tempElements.AddRange(allButton);                        
                    }
                    #endregion

                    #region Curtain Walls
                    else if (instance.CategoryId == -2000011)
                    {
                        if (instance.Element is Wall wall)
                        {
                            // Hosted elements are added only for curtain-kind walls. Other walls
                            // get just their own override.
                            if (wall.WallType.Kind == WallKind.Curtain)
                            {
                                var selectedElement = tempElements
                                    .SelectMany(element => GetHostWallElement(doc, element)).ToList();
                                tempElements.AddRange(selectedElement);
                            }
                        }
                    }
                    #endregion

                    #region InstanceType
                    else if (instance.CategoryId == -2000095)
                    {
                        List<Element> typeElements = new List<Element>();

                        foreach (Element element in tempElements)
                        {
                            typeElements.AddRange(CategorySorting.GetTypesFromSpace(doc, element.Id));
                        }

                        // In this branch the list is replaced, so the loop below overrides only
                        // the found types. The main element is still covered by the separate call
                        // that follows.
                        tempElements = typeElements.ToList();
                    }
                    #endregion               

                    var overrideGraphic = new OverrideGraphicSettings();
                    // Surface colours always use the plain colour. The line colour uses the -0.15f
                    // adjustment only when VisualizeEdges is set.
                    var color = VisualizeEdges ? GetColor(instance.Color ,-0.15f) : GetColor(instance.Color);
                    var graphical1 =
                        overrideGraphic.SetSurfaceForegroundPatternId(_solidFillPattern.Id);
                    var graphical2 =
                        overrideGraphic.SetSurfaceBackgroundPatternId(_solidFillPattern.Id);
                    var graphical3 = overrideGraphic.SetSurfaceForegroundPatternColor(
                        GetColor(instance.Color));
                    var graphical4 = overrideGraphic.SetSurfaceBackgroundPatternColor(
                        GetColor(instance.Color));
                    var graphical7 = overrideGraphic.SetProjectionLinePatternId(_invalidGraphicsStyleId);
                    var graphical8 = overrideGraphic.SetProjectionLineColor(color);
                    var graphical9 = overrideGraphic.SetCutLinePatternId(_invalidGraphicsStyleId);
                    var graphical10 = overrideGraphic.SetCutLineColor(color);

                    // Transparency must be added before the settings are given to the view.
                    // SetElementOverrides takes the settings as they are at the time of the call.
                    tm.SetSurfaceTransparency(overrideGraphic, instance.Color.A);
                    view.SetElementOverrides(instance.Element.Id, overrideGraphic);

                    foreach (var element in tempElements)
                    {
                        view.SetElementOverrides(element.Id, overrideGraphic);
                    }

                    // The percent is worked out before counter is incremented, so the first report
                    // is 0. allCount counts only checked instances, matching the instances
                    // processed here.
                    ProgressPercent = counter * 100 / allCount;

                    if (counter % ignoreValueRow == 0)
                        _ReadProgress?.Invoke(index, count, ProgressPercent);

                    counter++;
                }

                tGroupStatus = tr.Commit();                
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown. tGroupStatus then keeps its earlier
                // value, usually Uninitialized, so neither branch below runs.
                Logger?.LogError(e);
            }
            finally
            {
                // Only an error or rolled-back status shows the preprocessor's message. Only a
                // committed transaction closes the dialogs the interceptor caught.
                if (tGroupStatus == TransactionStatus.Error || tGroupStatus == TransactionStatus.RolledBack)
                {
                    ShowMessage.Show(fHandler.Error, 250d);
                }
                else if (tGroupStatus == TransactionStatus.Committed)
                {
                    _windowInterceptor.CloseWindowAfterSeconds(0);
                }
            }
        }

        #endregion

        #endregion

        #region Implement External Event

        public override void Execute(UIApplication app)
        {
            Logger?.Enter();
            // With no chosen views, the active view of the document is coloured instead, and the
            // default count and index of 1 are used.
            if (Views != null && Views.Count > 0)
            {
                var counter = 1;
                // The group is opened on _doc, and each Apply call opens its own transaction
                // inside the group. The group is committed whatever the outcome of each view's
                // transaction.
                using var traGroup = new TransactionGroup(_doc, GetName());

                var tranGrStatus = traGroup.Start();
                foreach (var view in Views)
                {
                    Apply(app, Instances, view.Element, Views.Count, index: counter);
                    counter++;
                }

                var tranGroState = traGroup.Commit();
            }
            else
            {
                Apply(app, Instances, new UIDocument(_doc).ActiveView);
            }

            // The event fires once, after every view has been processed, including when Apply has
            // logged errors.
            _TaskFinished?.Invoke();
            Logger?.Exit();
        }

        #endregion
    }
}
