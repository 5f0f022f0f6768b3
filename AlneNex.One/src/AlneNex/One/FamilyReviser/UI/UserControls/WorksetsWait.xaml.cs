/*
 * Runs a pass over a list of family type entries while a small progress window is shown, and
 * edits that list in place. Once the window has drawn, the pass runs on the window's thread, where
 * the document may be read, and groups every placed instance by type id. For each entry it works
 * out which known workset the instances share, records the instance ids and whether any of them
 * lie in the active view, and flags entries it cannot place. It then appends an entry for each
 * model group on a known workset and removes the flagged entries. Each progress update lets the
 * window repaint, and closing the window early sets the cancel flag that the pass checks between
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.Models;
using Support;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.FamilyReviser.UI.UserControls
{
    public partial class WorksetsWait : AlneNexWindow
    {
        #region  private fields
        /// <summary>
        /// Set only by CloseWhenDone, so the Closed handler can tell a normal finish from the
        /// window being closed early.
        /// </summary>
        private bool completed;
        /// <summary>
        /// Read by the pass before each entry, instance and group, and set when the window closes
        /// before the work is done.
        /// </summary>
        private bool isCancelled;
        private List<FamilyTypeInfo> familyTypeInfos;
        #endregion

        #region  public constructors
        public WorksetsWait(List<FamilyTypeInfo> worksetListOfFamilyTypeInfo)
        {
            // The list is kept by reference, not copied, so the caller's list receives the group
            // entries and loses the flagged ones.
            familyTypeInfos = worksetListOfFamilyTypeInfo;
            InitializeComponent();
        }
        #endregion

        #region  public properties
        public bool IsCancelled
        {
            get => isCancelled;
            set => isCancelled = value;
        }
        public List<FamilyTypeInfo> WorksetListOfFamilyTypeInfo
        {
            get => familyTypeInfos;
            set => familyTypeInfos = value;
        }
        #endregion

        #region  event handlers
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            percentLabel.Content = LangDictFR.GatheringAllModelInstancesMsg + " 0%";
            // The document may only be read on this thread, so the work is queued behind the
            // window's first drawing instead of running on a thread of its own.
            Dispatcher.BeginInvoke(new Action(DoWork), DispatcherPriority.Background);
        }
        #endregion

        #region  private methods
        /// <summary>
        /// Returns every element of class G in the document, used below for Group.
        /// </summary>
        private List<G> CollectElements<G>(Document document) =>
            new FilteredElementCollector(document).OfClass(typeof(G)).Cast<G>().ToList();
        private void DoWork()
        {
            var processed = 0;
            int total = this.familyTypeInfos.Count;
            // Progress is reported every step entries. With 25 entries step is 2, giving updates
            // at 2, 4 … 24 and 25. With fewer than 10 entries step is 10, which processed never
            // reaches, so only the final update at processed == total fires.
            int step = total < 10 ? 10 : total / 10;
            ICollection<ElementId> viewElementIds = FamilyReviserData.VisibleWorksetIds;
            // With a valid active view, the view test uses that view's non-type elements instead
            // of FRData.VisibleWorksetIds.
            if (RevitContext.ActiveViewID != ElementId.InvalidElementId)
            {
                viewElementIds = new FilteredElementCollector(RevitContext.CurrentUiDocument.Document, RevitContext.ActiveViewID).WhereElementIsNotElementType().ToElementIds();
            }
            // Built once, so each entry finds its placed instances by type id with a dictionary
            // lookup instead of running a collector per type.
            var instancesByType = new FilteredElementCollector(RevitContext.CurrentUiDocument.Document).WhereElementIsNotElementType().ToElements().GroupBy(a => a.GetTypeId().Value).ToDictionary(a => a.Key, a => a.ToList());
            foreach (var info in familyTypeInfos)
            {
                if (isCancelled)
                    break;
                try
                {
                    ElementId targetId = new ElementId(info.ElementID);
                    List<Element> elements;
                    // Diagram entries are checked through the target element itself rather than
                    // through its instances.
                    if (info.IsElement)
                    {
                        elements = new List<Element>();
                        elements.Add(RevitContext.CurrentUiDocument.Document.GetElement(targetId));
                    }
                    else if (instancesByType.ContainsKey(info.ElementID))
                    {
                        elements = instancesByType[info.ElementID];
                    }
                    else
                    {
                        // A type with no placed instance is flagged for removal, and the finally
                        // block still counts it toward progress.
                        info.ToBeDeleted = true;
                        continue;
                    }
                    // worksetId comes from the first instance whose workset parameter is assigned,
                    // and sameWorkset turns false once a later one differs. Instances with a
                    // missing or unassigned parameter are skipped and affect neither.
                    bool sameWorkset = true;
                    int worksetId = -1;
                    var noKnownWorkset = true;
                    var first = true;
                    foreach (var element in elements)
                    {
                        if (isCancelled)
                            break;
                        Parameter worksetParameter = element.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
                        if (worksetParameter != null && worksetParameter.HasValue)
                        {
                            var elementWorksetId = worksetParameter.AsInteger();
                            if (first)
                            {
                                worksetId = elementWorksetId;
                                first = false;
                            }
                            else if (elementWorksetId != worksetId)
                                sameWorkset = false;
                            var found = false;
                            foreach (var workset in WorksetInfo.Worksets)
                            {
                                // Entries named " " are excluded here and in the lookups below,
                                // which is the name given to the mixed-workset placeholder.
                                if (workset.Name != " " && workset.Id == elementWorksetId)
                                {
                                    found = true;
                                    noKnownWorkset = false;
                                    break;
                                }
                            }
                            // An instance on a workset outside the known list ends the scan of
                            // this type, so its later instances are neither recorded nor checked
                            // against the view.
                            if (!found)
                                break;
                            info.ElementsIds.Add(element.Id.Value);
                            var added = info.SelectedElements.Add(element.Id.Value);
                            // IgnoreInPhase becomes true as soon as any recorded instance is among
                            // the view element ids.
                            if (!info.IsInActiveView && viewElementIds != null)
                                if (viewElementIds.Contains(element.Id))
                                    info.IsInActiveView = true;
                        }
                    }
                    if (noKnownWorkset)
                        info.ToBeDeleted = true;
                    // If no instance had an assigned workset, sameWorkset is still true and
                    // worksetId is -1, so the entry is flagged unless a known workset has that id.
                    if (sameWorkset)
                    {
                        var matched = false;
                        foreach (var workset in WorksetInfo.Worksets)
                        {
                            if (workset.Name != " " && workset.Id == worksetId)
                            {
                                info.OriginalWorkset = workset;
                                matched = true;
                                break;
                            }
                        }
                        if (!matched)
                            info.ToBeDeleted = true;
                    }
                    else
                    {
                        // Instances split across worksets get a placeholder parent named " ",
                        // which the workset lookups in this method never match.
                        var mixedWorkset = new WorksetInfo();
                        mixedWorkset.Name = " ";
                        info.OriginalWorkset = mixedWorkset;
                    }
                    info.Workset = info.OriginalWorkset;
                    info.UpdateState = UpdateStates.None;
                    // No recorded instance also flags the entry, for example when the first
                    // assigned instance was on an unknown workset.
                    if (info.ElementsIds.Count == 0)
                    {
                        info.ToBeDeleted = true;
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one entry is logged and skipped. The finally block still runs,
                    // so progress keeps counting.
                    LogHelper.Logger.Error(ex);
                    continue;
                }
                finally
                {
                    processed++;
                    if (processed % step == 0 || processed == total)
                    {
                        // With total 25 and processed 10, percent is 10 * 100 / 25 = 40. The empty
                        // call at Render priority lets the set bar repaint before the pass goes on.
                        int percent = processed * 100 / total;
                        this.Dispatcher.Invoke(() => UpdateProgress(percent));
                        this.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate { }));
                    }
                }
            }
            // The copy is taken before groups are appended, so only type entries are checked for
            // removal, and the removal loop does not iterate the list it changes.
            List<FamilyTypeInfo> snapshot = new List<FamilyTypeInfo>();
            snapshot.AddRange(familyTypeInfos);
            foreach (var group in CollectElements<Group>(RevitContext.CurrentUiDocument.Document))
            {
                if (isCancelled)
                    break;
                var groupInfo = new FamilyTypeInfo();
                // Every group entry shares this category and points at the group element itself,
                // keyed by its id.
                CategoryInfo category = new CategoryInfo(0, "Groups", true, false, true);
                groupInfo.Category = category;
                groupInfo.ElementID = group.Id.Value;
                var keyValues = new List<long>();
                keyValues.Add(groupInfo.ElementID);
                groupInfo.ElementsIds = keyValues;
                groupInfo.TypeName = group.Name;
                groupInfo.FamilyCategoryType = FRCategoryTypes.Model;
                groupInfo.FamilyInfo = new CustomFamilyInfo { ElementId = group.Id.Value, Name = "Group - " + group.Name };
                var inWorkset = false;
                Parameter groupWorksetParameter = group.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
                // A group is added only when its workset parameter is assigned and matches a known
                // workset; otherwise it is dropped.
                if (groupWorksetParameter != null)
                {
                    if (groupWorksetParameter.HasValue)
                    {
                        var groupWorksetId = groupWorksetParameter.AsInteger();
                        foreach (var workset in WorksetInfo.Worksets)
                        {
                            if (workset.Name != " " && workset.Id == groupWorksetId)
                            {
                                inWorkset = true;
                                groupInfo.OriginalWorkset = workset;
                                groupInfo.Workset = workset;
                                break;
                            }
                        }
                        if (inWorkset)
                        {
                            if (!groupInfo.IsInActiveView && viewElementIds != null)
                            {
                                if (viewElementIds.Contains(group.Id))
                                {
                                    groupInfo.IsInActiveView = true;
                                }
                            }
                        }
                    }
                }
                if (inWorkset)
                {
                    groupInfo.UpdateState = UpdateStates.None;
                    familyTypeInfos.Add(groupInfo);
                }
            }
            foreach (var info in snapshot)
            {
                if (info.ToBeDeleted)
                {
                    // This still runs after cancellation, so entries flagged so far are removed
                    // from the caller's list either way.
                    var removed = familyTypeInfos.Remove(info);
                }
            }
            // A cancelled run means the window is already closed, so no close is sent.
            if (!isCancelled)
            {
                this.Dispatcher.Invoke(() => CloseWhenDone());
            }
        }
        private void CloseWhenDone()
        {
            // Set before Close so the Closed handler sees a normal finish and leaves IsCancelled
            // false.
            completed = true;
            Close();
        }
        private void UpdateProgress(int percent)
        {
            progressBar.Value = percent;
            percentLabel.Content = LangDictFR.GatheringAllModelInstancesMsg + " " + percent + "%";
        }
        private void AlneNexWindow_Closed(object sender, EventArgs e)
        {
            // Any close before the pass finishes asks it to stop at its next check. The step in
            // progress is not interrupted.
            if (!completed)
                IsCancelled = true;
        }
        #endregion
    }
}
