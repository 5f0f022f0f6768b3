/*
 * Paints solid-fill graphic overrides onto elements in one or more views, one Revit transaction
 * per view. Execute runs when the external event is raised and picks the target views. When a view
 * list is set, those calls sit inside a transaction group. Apply groups the collections by
 * Provider and adds extra elements for some categories. It then picks a fill color and writes a
 * fresh override for each element. IsCancelled is checked between groups and between elements and
 * turns the final commit into a roll-back; Success becomes true only after a commit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.UIBehaviours.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = Autodesk.Revit.DB.Color;
using LinearGradientBrush = System.Windows.Media.LinearGradientBrush;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace Support
{
    internal partial class ApplyColorValuesEvent2 : ExternalEventInfo, ITaskStatus
    {
        public delegate void TaskFinishedHandler();
        public event TaskFinishedHandler TaskFinished;

        /// <summary>
        /// Index is the 1-based number of the view being processed, count is how many views there
        /// are, and percent is the progress within that view.
        /// </summary>
        public delegate void ReadProgressHandler(int index, int count, int percent);
        public event ReadProgressHandler ReadProgress;

        private readonly Document _doc;
        public IEnumerable<ElementsCollection> Collections { get; set; }
        public bool Success { get; set; }
        public WindowInterceptor WindowInterceptor { get; }
        public List<Report> ErrorReports => _errorReports;
        /// <summary>
        /// Static, so each new instance replaces the list that ErrorReports exposes on every
        /// instance.
        /// </summary>
        private static List<Report> _errorReports;
        public bool VisualizeEdges { get; internal set; }
        public ColorRamp SelectedEdgeColorRamp { get; set; }
        public List<ViewElement> Views { get; internal set; }
        public bool IsCancelled { get; set; }

        /// <summary>
        /// The first fill pattern in the document whose pattern is a solid fill, looked up once and
        /// used as the surface and cut foreground pattern.
        /// </summary>
        private readonly FillPatternElement fillPatternElement;
        /// <summary>
        /// Used both to clear background patterns and, in Apply, to skip curtain panels that have
        /// no type.
        /// </summary>
        private readonly ElementId noPatternId;
        public ApplyColorValuesEvent2(Document doc)
        {
            _doc = doc;
            _errorReports = new List<Report>();

            var window = NativeMethods.MainWindowHandle;
            // The interceptor is handed to the failure preprocessor of every transaction that
            // Apply starts.
            WindowInterceptor = new WindowInterceptor(window, new WindowInterceptor.ProcessWindow(ProcessWindow));

            fillPatternElement = Enumerable.Cast<FillPatternElement>(new FilteredElementCollector(_doc).OfClass(typeof(FillPatternElement))).FirstOrDefault(x => x.GetFillPattern().IsSolidFill);
            noPatternId = ElementId.InvalidElementId;
        }

        /// <summary>
        /// Count and index only feed ReadProgress; they do not change which elements are painted.
        /// </summary>
        public void Apply(UIApplication app, IEnumerable<ElementsCollection> collections, View view, int count = 1, int index = 1)
        {
            var uidoc = new UIDocument(_doc);
            TransactionStatus transStatus = TransactionStatus.Uninitialized;
            Transaction t = null;
            FailurePreprocessor2 xfp = null;

            try
            {
                using Transaction transaction = t = new Transaction(uidoc.Document, "Visualizing with Color Scheme".LDValue(this));

                // The preprocessor is attached before Start so that failures raised while the
                // transaction runs reach it; xfp keeps it visible to the finally block.
                FailureHandlingOptions failureHandlingOptions = t.GetFailureHandlingOptions();
                FailurePreprocessor2 fp = new FailurePreprocessor2();
                fp.TransactionName = "Visualizing with Color Scheme".LDValue(this);
                fp.WindowInterceptor = WindowInterceptor;
                xfp = fp;
                FailureHandlingOptions obj = failureHandlingOptions.SetFailuresPreprocessor(fp);
                t.SetFailureHandlingOptions(failureHandlingOptions);
                var startStatus = t.Start();

                // Count all elements.
                int progress = 1;
                // Total element count used as the divisor; a zero sum reports 0 percent and is
                // never divided by.
                int sum = collections.Sum(x => x.InstanceCount);

                var cat = collections.GroupBy(x => x.CategoryId).ToDictionary(x => x.Key, x => x.ToList());
                TransparencyModifier tm = new TransparencyModifier();

                foreach (var item in cat)
                {
                    if (IsCancelled) break;
                    // Percent is taken before this group's count is added, so it reports the start
                    // of each group: with groups of 30 and 70, the reports are 1*100/100 = 1 and
                    // then 31*100/100 = 31.
                    int percent = sum > 0 ? progress * 100 / sum : 0;
                    ReadProgress?.Invoke(index, count, percent);
                    progress += item.Value.Sum(x => x.InstanceCount);
                    // Apply the colors.
                    foreach (var data in item.Value)
                    {
                        OverrideGraphicSettings ogs;
                        var elements = data.ContainedElements.ToList();
                        #region [Curtain panels/curtain walls/groups]
                        if (data.CategoryId == (long)BuiltInCategory.OST_CurtainWallPanels) {
                            // Panels whose type is a GroupType add the group's members; any other
                            // typed panel adds itself a second time, which only repeats the same
                            // override.
                            var grouped = elements.Where(x => x.GetTypeId() != noPatternId).SelectMany(x => uidoc.Document.GetElement(x.GetTypeId()) is GroupType groupType ? groupType.Groups.Cast<Group>().SelectMany(g => g.GetMemberIds()).Select(y => uidoc.Document.GetElement(y)) : new List<Element> { x }).ToList();
                            // Also adds panels whose type is a FamilySymbol of an editable family
                            // in the Structural Framing category.
                            var structural = elements.Where(x => uidoc.Document.GetElement(x.GetTypeId()) is FamilySymbol family && family.Family is not null && family.Family.IsEditable && family.Family.FamilyCategoryId == new ElementId(BuiltInCategory.OST_StructuralFraming)).ToList();
                            elements.AddRange(grouped);
                            elements.AddRange(structural);
                        }
                        else if (data.CategoryId == (long)BuiltInCategory.OST_Walls
                            && elements.Count > 0 && elements.All(x => x is Wall)
                            && (elements.First() as Wall).WallType.Kind == WallKind.Curtain) {
                            var nested = elements.SelectMany(x => (x as Wall).GetStackedWallMemberIds().Select(y => uidoc.Document.GetElement(y))).ToList();
                            elements.AddRange(nested);
                        }
                        else if (data.CategoryId == (long)BuiltInCategory.OST_IOSModelGroups) {
                            List<Element> realShared = new List<Element>();
                            foreach (var groupOrElement in elements) {
                                realShared.AddRange(groupOrElement is Group group ? group.GetMemberIds().Select(y => uidoc.Document.GetElement(y)) : new List<Element> { groupOrElement });
                            }
                            // For model groups, each listed group is replaced by its members.
                            elements = realShared;
                        }
                        #endregion
                        
                        // In edge mode the fill takes the ramp's start color, or the color of a
                        // solid brush; for any other brush it keeps the row's color. Projection
                        // and cut lines always use data.Color.
                        Color color = new(data.Color.R, data.Color.G, data.Color.B);
                        if (VisualizeEdges) {
                            if(SelectedEdgeColorRamp.Brush is LinearGradientBrush) {
                                color = new Color(SelectedEdgeColorRamp.StartColor.R, SelectedEdgeColorRamp.StartColor.G, SelectedEdgeColorRamp.StartColor.B);
                            }
                            else if(SelectedEdgeColorRamp.Brush is SolidColorBrush solidColor) {
                                color = new Color(solidColor.Color.R, solidColor.Color.G, solidColor.Color.B);
                            }
                        }
                        else {
                            color = new(data.Color.R, data.Color.G, data.Color.B);
                        }
                        foreach (var el in elements)
                        {
                            if (IsCancelled) break;
                            // A new settings object for each element replaces all earlier
                            // overrides on that element in this view instead of merging with them.
                            ogs = new OverrideGraphicSettings();

                            var patternSurface = ogs.SetSurfaceForegroundPatternId(fillPatternElement.Id);
                            var patternCut = ogs.SetCutForegroundPatternId(fillPatternElement.Id);
                            var projectionLine = ogs.SetProjectionLineColor(new Color(data.Color.R, data.Color.G, data.Color.B));
                            var cutLine = ogs.SetCutLineColor(new Color(data.Color.R, data.Color.G, data.Color.B));
                            var surfaceBackground = ogs.SetSurfaceBackgroundPatternId(noPatternId);
                            var surfaceFill = ogs.SetSurfaceForegroundPatternColor(color);
                            var cutBackground = ogs.SetCutBackgroundPatternId(noPatternId);
                            var cutFill = ogs.SetCutForegroundPatternColor(color);
                            // Apply to this element.
                            tm.SetSurfaceTransparency(ogs, data.Color);
                            view.SetElementOverrides(el.Id, ogs);
                        }
                    }
                }

                // Rolling back on cancel also discards the overrides already written to this view
                // before the cancel.
                if (IsCancelled) transStatus = transaction.RollBack();
                else transStatus = transaction.Commit(); 
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; if it happens before Commit,
                // transStatus stays Uninitialized and the finally block does nothing.
                Logger?.Error(ex);
            }
            finally
            {
                // A warning is requested on an error, or when Commit itself returned RolledBack; a
                // roll-back caused by cancelling raises no warning.
                if (transStatus == TransactionStatus.Error || (!IsCancelled && transStatus == TransactionStatus.RolledBack))
                {
                    xfp.WindowInterceptor.Stop(250);
                }
                else if (transStatus == TransactionStatus.Committed)
                {
                    Success = true;
                }
            }
        }


        public override void Execute(UIApplication app)
        {
            Logger?.Enter();

            // With no views set, only the document's active view is painted, reported as view 1 of
            // 1.
            if (Views is not null && Views.Count() > 0)
            {
                int progress = 1;
                // The group wraps every per-view transaction and is committed even when some of
                // them were rolled back or cancelled.
                TransactionGroup tgr = new TransactionGroup(_doc, "Visualizing with Color Scheme".LDValue(this));

                try
                {
                    var trgStatus = tgr.Start();

                    foreach (var view in Views)
                    {
                        // The loop does not stop on cancel; each remaining Apply call checks
                        // IsCancelled at its first group and rolls its own transaction back.
                        Apply(app, Collections, view.Element, Views.Count(), progress);
                        progress++;
                    }

                    var trgSt = tgr.Commit();
                }
                finally { tgr.Dispose(); }
            }
            else
            {
                Apply(app, Collections, _doc.ActiveView, 1, 1);
            }

            // Raised after the last view whether it succeeded, was cancelled or only logged an
            // error; an exception from the transaction group skips it.
            TaskFinished?.Invoke();
            Logger?.Exit();
        }
    }
}
