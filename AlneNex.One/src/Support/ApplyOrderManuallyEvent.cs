/*
 * Lets the user pick elements one at a time and writes either the typed value or a rule-built
 * value into each one's supported parameter. Each picked element is highlighted in the preview
 * color in the active view. All picks run inside one transaction group. A viewport whose
 * sheet-parameter value conflicts goes through a confirmation prompt and GroupRules.ApplyOnSheet
 * instead of the direct write. When picking stops, the saved overrides are restored and the group
 * is assimilated. Changed instances then save their read-back values, and any collected warnings
 * are shown in a report window.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.Core.ViewModels;

using AlneNex.One.ReOrdering.Core.Utils.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Support
{
    /// <summary>
    /// Signature of ApplyOrderManuallyEvent.Changed, raised with the event itself after each pick.
    /// </summary>
    internal delegate void MessageHandler(ApplyOrderManuallyEvent orderManuallyEvent);

    internal partial class ApplyOrderManuallyEvent
 : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        /// <summary>
        /// Raised at the end of every pick that is handled; a pick declined at the viewport
        /// conflict prompt skips it.
        /// </summary>
        public event MessageHandler Changed;
        /// <summary>
        /// The first solid fill pattern found in the document, used as the foreground pattern of
        /// the highlight.
        /// </summary>
        readonly FillPatternElement _solidFill;
        /// <summary>
        /// Kept as the invalid id so the highlight sets no background pattern.
        /// </summary>
        readonly ElementId _overrideComponentPatternTypeId;
        readonly Color _previewColor;
        /// <summary>
        /// Keeps the pick loop running; it is cleared when the user cancels a pick, and the loop
        /// then exits at its next condition check.
        /// </summary>
        bool _iteration = true;
        /// <summary>
        /// Passed to SelectedRule.BuildValueText and to GroupRules.ApplyOnSheet.
        /// </summary>
        public string TotalValue { get; set; }
        public List<Instance> Instances { get; set; }
        public Rule SelectedRule { get; internal set; }
        public bool IsRulesChecked { get; internal set; }
        public string Value { get; internal set; }
        public string Multiplier { get; internal set; }
        public string Prefix { get; internal set; }
        public string Suffix { get; internal set; }
        public ApplyOrderManuallyEvent(Document doc, Color previewColor)
        {
            // RefreshOrderingValue messages are routed to ExecuteApplyOrderByRule, and
            // AbortPickObject messages to Abort; both subscriptions are removed at the end of
            // Execute.
            EventAggregator.Instance.Subscribe<string>(this, s => ExecuteApplyOrderByRule(s), Context.RefreshOrderingValue);
            EventAggregator.Instance.Subscribe<Window>(this, d => Abort(d), Context.AbortPickObject);
            TransactionName = "ReOrdering_OrderManually";
            // FirstOrDefault returns null when the document has no solid fill pattern.
            _solidFill = new FilteredElementCollector(doc).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>().FirstOrDefault(e => e.GetFillPattern().IsSolidFill);
            _overrideComponentPatternTypeId = ElementId.InvalidElementId;
            _previewColor = previewColor;
        }
        public override void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            Reference reference = null;
            Logger?.Enter();
            var document = app.ActiveUIDocument.Document;

            var reports = new List<ReportRow>();
            // Instance.Id holds the raw id value, which is matched against ElementId.Value when a
            // pick is mapped back to its instance.
            var ids = Instances.Select(i => new ElementId(i.Id)).ToList();
            // Restricts PickObject so that only elements belonging to Instances can be clicked.
            ISelectionFilter filter = ElementSelectionFilters.FromIds(ids);

            // Groups the separate per-pick transactions so they can be merged at the end.
            var trans = new TransactionGroup(document, TransactionName);
            using (trans)
            {
                TransactionStatus transGrStatus = trans.Start();

                List<Instance> updatedInstances = new List<Instance>();

                List<ViewOverrideRecord> restGraphicsList = new List<ViewOverrideRecord>();

                while (_iteration)
                {
                    try
                    {
                        // Blocks until the user clicks an element. Pressing Esc throws
                        // OperationCanceledException, which clears the flag and ends the loop; any
                        // other exception is logged and breaks out directly.
                        reference = app.ActiveUIDocument.Selection.PickObject(ObjectType.Element, filter, "Please select your component ..");
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        _iteration = false;
                        continue;
                    }
                    catch (Exception ex)
                    {
                        Logger?.Error(ex);
                        break;
                    }

                    var element = document.GetElement(reference.ElementId);
                    var instance = this.Instances.FirstOrDefault(i => i.Id == reference.ElementId.Value);
                    // With rules checked, the rule builds the value around the current number for
                    // the picked instance; otherwise the pick receives the current TotalValue, e.g.
                    // "A-1". Changed then steps the number for the next pick.
                    var value = (this.IsRulesChecked) ? this.SelectedRule.BuildValueText(this.Value, instance) : this.TotalValue;

                    // Viewport check
                    bool apply = false;
                    // apply becomes true only for a viewport with a sheet parameter, a detected
                    // conflict, a confirmed prompt and a successful ApplyOnSheet. Every other pick
                    // falls through to the direct write below.
                    Viewport viewport = element as Viewport;
                    if (viewport != null)
                    {
                        if (GroupRules.IsSheetParameter(instance.SelectedParameter))
                        {
                            if (GroupRules.HasConflict(document, viewport, value, this.Instances, out string error))
                            {
                                // Declining the prompt restarts the loop, so nothing is written or
                                // highlighted for this pick.
                                if (!GroupRules.Confirm(null, new[] { error }))
                                    continue;
                                if (GroupRules.ApplyOnSheet(document, viewport, instance, value, this.Instances, TransactionName, (this.TotalValue, this.Multiplier, this.Prefix, this.Suffix)))
                                {
                                    // ApplyOnSheet writes the picked viewport and may renumber
                                    // the others, so every viewport instance, the picked one too,
                                    // is queued to have its value saved after the group commits.
                                    var updatedShader = this.Instances.Where(i => i.Element is Viewport);
                                    foreach (var update in updatedShader)
                                    {
                                        // Skips instances already queued, compared by element id,
                                        // so repeated picks do not add duplicates here.
                                        if (updatedInstances.All(x => x.Element.Id != update.Element.Id))
                                            updatedInstances.Add(update);
                                    }
                                    apply = true;
                                }
                            }
                        }
                    }

                    if (apply == false)
                    {
                        // Each pick commits its own transaction so the new value and highlight
                        // appear at once, before the next pick.
                        Transaction trComponent = new Transaction(document, TransactionName);
                        using (trComponent)
                        {

                            FailureHandlingOptions options = trComponent.GetFailureHandlingOptions();
                            // Collects the warnings raised during this transaction; any message
                            // becomes a row in the final report.
                            WarningPreprocessor fl = new WarningPreprocessor();
                            FailureHandlingOptions modFailureHandlingOptions = options.SetFailuresPreprocessor(fl);
                            trComponent.SetFailureHandlingOptions(modFailureHandlingOptions);

                            TransactionStatus transCMStatus = trComponent.Start();
                            // The parameter is written and the instance queued only when the
                            // current text differs from the new value.
                            if (instance.SelectedParameter.ReadValue() != value)
                            {

                                updatedInstances.Add(instance);
                                instance.SelectedParameter.SetValue(value);
                            }

                            ViewOverrideRecord restGraphicsInfo = new ViewOverrideRecord();
                            OverrideGraphicSettings o = document.ActiveView.GetElementOverrides(element.Id);
                            // Original overrides are recorded only on the first pick of an
                            // element. A second pick would otherwise store the preview highlight
                            // and restore that instead of the original look.
                            if (!restGraphicsList.Any(f => f.Id == element.Id))
                            {
                                restGraphicsInfo.Id = element.Id;
                                restGraphicsInfo.StoredGraphics = o;
                                restGraphicsInfo.ActiveView = document.ActiveView;
                                restGraphicsList.Add(restGraphicsInfo);
                                // Nested sub-components of a family instance are saved and
                                // highlighted as well, so the whole family shows the preview
                                // color.
                                this.SetOverrides(instance.Element.Id, document.ActiveView);

                                if (element is FamilyInstance fi)
                                {
                                    foreach (var elementId in fi.GetSubComponentIds())
                                    {
                                        var gs = document.ActiveView.GetElementOverrides(elementId);
                                        restGraphicsInfo = new ViewOverrideRecord();
                                        restGraphicsInfo.Id = elementId;
                                        restGraphicsInfo.StoredGraphics = gs;
                                        restGraphicsInfo.ActiveView = document.ActiveView;
                                        restGraphicsList.Add(restGraphicsInfo);
                                        this.SetOverrides(elementId, document.ActiveView);
                                    }
                                }
                            }

                            TransactionStatus eResult = trComponent.Commit();
                            // The warning text is read after Commit because failures are processed
                            // while the transaction commits.
                            if (!string.IsNullOrEmpty(fl.Error))
                            {
                                var r = new ReportRow();
                                r.Name = element.Name;
                                r.ElementId = instance.Id.ToString();
                                r.Message = fl.Error;
                                reports.Add(r);
                            }
                        }
                    }

                    // After prompt
                    if (apply)
                    {
                        // On this path ApplyOnSheet has already written the value, so this
                        // transaction only records and applies the highlight.
                        Transaction trCompTask = new Transaction(document, TransactionName);
                        using (trCompTask)
                        {
                            TransactionStatus transCMStatus = trCompTask.Start();

                            ViewOverrideRecord restGraphicsInfo = new ViewOverrideRecord();
                            OverrideGraphicSettings o = document.ActiveView.GetElementOverrides(element.Id);
                            if (!restGraphicsList.Any(f => f.Id == element.Id))
                            {
                                restGraphicsInfo.Id = element.Id;
                                restGraphicsInfo.StoredGraphics = o;
                                restGraphicsInfo.ActiveView = document.ActiveView;
                                restGraphicsList.Add(restGraphicsInfo);
                                this.SetOverrides(instance.Element.Id, document.ActiveView);
                            }

                            TransactionStatus eResult = trCompTask.Commit();
                        }
                    }

                    Changed(this);
                }

                // Reset graphics
                using (Transaction tsh = new Transaction(document, "ReOrdering_Restgraphics"))
                {
                    TransactionStatus transshStatus = tsh.Start();
                    // All highlights are reverted in one transaction inside the group, each in the
                    // view where it was applied. Because each record holds its original overrides,
                    // the elements return to their look before picking.
                    foreach (var item in restGraphicsList)
                    {
                        item.ActiveView.SetElementOverrides(item.Id, item.StoredGraphics);
                    }
                    TransactionStatus eResult = tsh.Commit();
                }

                // Merges every inner transaction into one undo entry named after the event.
                // Instances are only finalised if the group ends Committed.
                trans.Assimilate();
                if (trans.GetStatus() == TransactionStatus.Committed)
                {
                    foreach (var item in updatedInstances)
                    {
                        // Saves the value actually stored in the model, as read back from the
                        // parameter, rather than the text that was requested.
                        item.SelectedParameter.SaveValue(item.SelectedParameter.ReadValue());
                        item.UpdateStates = UpdateStates.Existing;
                    }
                }
            }

            if (reports.Count() > 0)
            {
                // Reports are cast to the base Report type and listed ungrouped.
                ReportsWindow reportsWindow = new ReportsWindow(new ReportsViewModel(reports.Cast<Report>().ToList(), typeof(ReportRow), 1005), false);
                reportsWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                var result = reportsWindow.ShowDialog();
            }

            // Unsubscribe
            EventAggregator.Instance.Unsubscribe<string>(this, Context.RefreshOrderingValue);
            EventAggregator.Instance.Unsubscribe<Window>(this, Context.AbortPickObject);
            Logger?.Exit();
        }

        /// <summary>
        /// Takes the text shown in the manual-ordering window as the value of the next pick.
        /// </summary>
        private void ExecuteApplyOrderByRule(string totalValue)
        {
            TotalValue = totalValue;
        }

        /// <summary>
        /// Ends the pick loop when the manual-ordering window closes.
        /// </summary>
        private void Abort(Window window)
        {
            _iteration = false;
        }


        /// <summary>
        /// Replaces all view overrides of the element with solid surface and cut foreground fills
        /// in the preview color. Because it does not merge with existing settings, the original
        /// overrides must be recorded before it is called.
        /// </summary>
        public void SetOverrides(ElementId elementId, View view)
        {
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();

            Color color = _previewColor;
            ogs.SetSurfaceForegroundPatternId(_solidFill.Id);
            ogs.SetCutForegroundPatternId(_solidFill.Id);
            ogs.SetSurfaceForegroundPatternColor(color);
            ogs.SetCutForegroundPatternColor(color);
            ogs.SetSurfaceBackgroundPatternId(_overrideComponentPatternTypeId);
            ogs.SetSurfaceBackgroundPatternColor(color);
            ogs.SetCutBackgroundPatternId(_overrideComponentPatternTypeId);
            ogs.SetCutBackgroundPatternColor(color);

            view.SetElementOverrides(elementId, ogs);
        }

    }

    /// <summary>
    /// Holds one element's overrides as they were before highlighting, together with the view they
    /// belong to, so the restore step can put them back in that view.
    /// </summary>
    internal class ViewOverrideRecord
    {
        private ElementId _id;
        private View _activeView;
        private OverrideGraphicSettings _storedGraphics;

        public ViewOverrideRecord()
        {
        }

        public ElementId Id { get => _id; set => _id = value; }
        public View ActiveView { get => _activeView; set => _activeView = value; }
        public OverrideGraphicSettings StoredGraphics { get => _storedGraphics; set => _storedGraphics = value; }
    }
}
