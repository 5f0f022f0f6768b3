/*
 * Adds the chosen shared parameters to each family in FamiliesToEdit from within an external
 * event. It then sets their values, moves them to the end of the parameter order and loads each
 * family back into the project. All project-side changes sit in one transaction group, and each
 * family document's edits sit in their own group, which is merged before loading. ProgressChanged
 * reports per-parameter progress, and every skipped or failed step becomes a TransferReportInfo.
 * After TaskFinished fires, the collected reports or a success message are shown; FamiliesToEdit
 * and ParametersToCreate must be set before the event is raised, while SourceFamily is optional.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.UI.Windows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    internal partial class TransformParameterHandler : IExternalEventHandler
    {
        #region Properties
        /// <summary>
        /// Receives a rough percentage, the family, type and parameter names, and the stage reached
        /// for the current item.
        /// </summary>
        public delegate void ProgressChangedHandler(int percent, string familyName, string typeName, string parameterName,
                                       UpdateStates state);
        public event ProgressChangedHandler ProgressChanged;
        public delegate void TaskFinishedHandler();
        public event TaskFinishedHandler TaskFinished;

        // <para>handler event</para>
        internal static ExternalEvent HandlerEvent { get; set; }

        // <para>handler event</para>
        internal static TransformParameterHandler HandlerInstance { get; set; }

        /// <summary>
        /// Each entry's Family is opened for editing, and its ExistedParameter list is extended
        /// with the parameters added here.
        /// </summary>
        public List<FamilyInfo> FamiliesToEdit { get; set; }
        /// <summary>
        /// When set, it is used only to read back the GUIDs of shared parameters before any family
        /// is edited.
        /// </summary>
        public FamilyInfo SourceFamily { get; set; }
        /// <summary>
        /// Each item is cloned per family before use; only the UpdateState and PID of these
        /// originals are written back after a successful creation.
        /// </summary>
        public List<ParameterInfo> ParametersToCreate { get; set; }
        #endregion

        public TransformParameterHandler()
        {
        }

        #region Methods
        // <summary>
        // Execute
        // </summary>
        // <param name="app">External Event parameter</param>
        public void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            var errorMessage = false;

            List<TransferReportInfo> reports = new();

            // When the current window is a ModelWindow, its list is refreshed; otherwise
            // FamiliesToEdit is. Execute does this both at the start and at the end, so family
            // states match the document before and after editing.
            var win = !AlneNex.One.ParaManager.Globals.ModelWindowIsClosed && UpdateModelWindowFamilies(doc);
            if (!win)
            {
                FamilyStateUpdater.Update(FamiliesToEdit, doc);
            }

            // One step per family plus one per family type. For example, two families with 3 and 2
            // types give 2 + 5 = 7 steps; lastCount starts at 1 and is the numerator of percent.
            int totalCount = FamiliesToEdit.Count
                             + FamiliesToEdit.Sum(f => f.Family.GetFamilySymbolIds().Count);
            int lastCount = 1;

            #region FailureHandling
            // suppress all warning
            app.Application.FailuresProcessing += FamilyUpdater_FailureHandler;
            #endregion

            #region TransactionGroup
            // FamilyUpdater_FailureHandler is subscribed just before this group and removed right
            // after it, so it sees failures raised while families are updated and loaded.
            using (var st = new TransactionGroup(doc, "ParaManager_UpdateFamilies"))
            {
                var gs = st.Start();
                // Opens the source family, without saving it, only to copy into param.Guid the
                // GUID of each requested parameter that the source holds as shared. That GUID is
                // the key later used to detect existing parameters in each target.
                if (SourceFamily != null)
                {
                    var sourceDoc = doc.EditFamily(SourceFamily.Family);
                    foreach (var param in ParametersToCreate)
                    {
                        var fp = sourceDoc.FamilyManager.get_Parameter(param.ExternalDefinition.GUID);
                        if (fp != null)
                        {
                            if (fp.IsShared)
                            {
                                param.Guid = fp.GUID.ToString();
                            }
                        }
                    }

                    var closed = sourceDoc.Close(false);
                }

                foreach (var familyInfo in FamiliesToEdit)
                {
                    // Family Manipulation
                    try
                    {
                        // Any failure not caught further in, such as a family that cannot be
                        // opened for editing, is reported with the family name by the catch at the
                        // end, and the loop moves on to the next family.
                        var d = doc.EditFamily(familyInfo.Family);
                        // TransactionGroup
                        using (var s = new TransactionGroup(d, "ParaManager_UpdateFamilies"))
                        {
                            #region Load Parameters in Family
                            var cs = s.Start();
                            // The same value is used for every parameter of this family: with 7
                            // steps and lastCount 1 it is 100 / 7 = 14.
                            int percent = (lastCount * 100) / totalCount;
                            Dictionary<long, ParameterInfo> parametersToSetValue = new Dictionary<long, ParameterInfo>();
                            List<long> idsToReorder = new List<long>();
                            for (var i = 0; i < ParametersToCreate.Count; i++)
                            {
                                // Works on a copy; Value and ParameterType are then taken from the
                                // original item again.
                                var param = ParametersToCreate[i].Clone() as ParameterInfo;

                                ProgressChanged?.Invoke(percent, familyInfo.Name, "", param.Name, UpdateStates.ToCreate);

                                // A non-empty message means the parameter doesn't suit this
                                // family, so it is reported and skipped before any transaction
                                // starts.
                                var errorMessageCheck = CreateParameterEventHandler.CheckParameterTarget(d, param);

                                if (!string.IsNullOrEmpty(errorMessageCheck))
                                {
                                    AddReport(reports, param, familyInfo.Name, string.Format(Resources.ParameterNotSelectedTo, errorMessageCheck));
                                    continue;
                                }

                                param.Value = ParametersToCreate[i].Value;
                                param.ParameterType = ParametersToCreate[i].ParameterType;
                                param.IsSelected = false;

                                FamilyParameter revitFamilyParams = null;

                                // One transaction per parameter, so a failure rolls back only that
                                // parameter and the loop continues with the next one.
                                using (var t = new Transaction(d, "Creating"))
                                {
                                    var ts = t.Start();
                                    try
                                    {
                                        // Lookup is by GUID, so a parameter already in the family
                                        // is reported rather than created again, and its value and
                                        // order are left alone.
                                        if (d.FamilyManager.get_Parameter(param.Guid) == null)
                                        {
                                            revitFamilyParams = CreateFamilyParameter(d, param);
                                            if (revitFamilyParams != null)
                                            {
                                                if (revitFamilyParams.IsInstance)
                                                {
                                                    // For an instance parameter, Value is replaced by
                                                    // the storage type name, which is never blank.
                                                    // SetValueOnNewParameters therefore puts it into
                                                    // dictionarySetNo unless SetValueEnable is on.
                                                    param.Value = revitFamilyParams.StorageType.ToString();
                                                }
                                                // The new parameter's element id becomes the key for
                                                // setting values and for reordering, kept in
                                                // creation order.
                                                param.PID = revitFamilyParams.Id.Value;
                                                idsToReorder.Add(param.PID);
                                                parametersToSetValue.Add(param.PID, param);
                                            }

                                            AddSuccessReport(reports, param, familyInfo.Name, Resources.ParameterCreated);
                                        }
                                        else
                                        {
                                            AddReport(reports, param, familyInfo.Name, Resources.ParameterNameAlreadyExists);
                                        }
                                        var tc = t.Commit();
                                    }
                                    catch (Exception exception)
                                    {
                                        var tr = t.RollBack();
                                        AddReport(reports, param, familyInfo.Name, exception);
                                        continue;
                                    }
                                }

                                // Marks the shared item as existing so later steps and the list
                                // see its PID. That PID ends up holding the id from the last
                                // family in which the parameter was created.
                                if (revitFamilyParams != null)
                                {
                                    // update parameter item to create
                                    ParametersToCreate[i].UpdateState = UpdateStates.Existing;
                                    ParametersToCreate[i].PID = revitFamilyParams.Id.Value;

                                    // update source item
                                    param.SourceGuid = param.Guid;
                                    param.UpdateState = UpdateStates.Existing;
                                }

                                if (revitFamilyParams != null)
                                {
                                    // ExistedParameter gains the copy only when no entry has the
                                    // same GUID, so repeated runs add no duplicates.
                                    var addParameterToExistingShared =
                                                        !familyInfo.ExistedParameter.Any(fi => fi.Guid.Equals(param.Guid));
                                    if (addParameterToExistingShared)
                                    {
                                        familyInfo.ExistedParameter.Add(param);
                                    }
                                }
                            }

                            // With nothing to set, only progress is reported. With lastCount 1, 3
                            // family types and 7 steps, percent1 is 1 + 300 / 7 = 1 + 42 = 43.
                            if (parametersToSetValue.Count == 0)
                            {
                                int percent1 = (lastCount
                                               + (d.FamilyManager.Types.Size * 100) / totalCount);
                                ProgressChanged?.Invoke(percent1, familyInfo.Name, "",
                                            ParametersToCreate.First().Name, UpdateStates.ToCreate);
                            }
                            else
                            {
                                // lastCount is passed by reference, so the value-setting step can
                                // advance the progress counter.
                                SetValueOnNewParameters(
                                     d, reports, parametersToSetValue, familyInfo.Name, totalCount, ref lastCount);
                            }
                            #endregion

                            #region Reorder Parameters
                            // Keeps every other parameter in its current order and appends the new
                            // ones in creation order; for example, existing A, B, C plus new X, Y
                            // gives A, B, C, X, Y. Ids no longer present in the family are dropped
                            // from the sorted part.
                            if (idsToReorder.Count > 0)
                            {
                                using (var t = new Transaction(d, "ReorderParameters"))
                                {
                                    var ts = t.Start();
                                    var familymanager = d.FamilyManager;
                                    // Get Revit FamilyParameter since we have their mapping
                                    var fparams = familymanager.GetParameters().ToList();
                                    var idsToFparam = fparams.ToDictionary(fp => fp.Id.Value, fp => fp);
                                    var fparamsSorted = idsToReorder.Where(id => idsToFparam.ContainsKey(id))
                                                                    .Select(id => idsToFparam[id])
                                                                    .ToList();
                                    var fparamsNoSorted = fparams.Where(fp => !idsToReorder.Contains(fp.Id.Value)).ToList();

                                    fparamsNoSorted.AddRange(fparamsSorted);
                                    d.FamilyManager.ReorderParameters(fparamsNoSorted);
                                    var tc = t.Commit();
                                }
                            }
                            #endregion

                            #region Commit
                            // Merges this family's transactions into one before the family is
                            // loaded back.
                            var trc = s.Assimilate();
                            #endregion

                            #region Save and Reload Family
                            // Load the edited family back into the project
                            try
                            {
                                // A load failure is only logged, not added to the reports, and the
                                // family document is still closed below.
                                var family = d.LoadFamily(doc, new FamilySaveOption());
                            }
                            catch (Exception e)
                            {
                                SessionState.LoggerInstance.LogError(e);
                            }
                            #endregion

                            // Closes the family document without saving it to a file. lastCount
                            // moves on only for a family that gets this far.
                            var closed = d.Close(false);
                            lastCount++;
                        }
                    }
                    catch (Exception e)
                    {
                        AddReport(reports, familyInfo.Name, e.Message);
                    }
                }

                // Merges every family load into a single project-side transaction.
                var gc = st.Assimilate();
            }
            #endregion

            // suppress all warning
            app.Application.FailuresProcessing -= FamilyUpdater_FailureHandler;

            if (win)
            {
                UpdateModelWindowFamilies(doc);
            }
            else
            {
                FamilyStateUpdater.Update(FamiliesToEdit, doc);
            }

            TaskFinishedHandler handler = TaskFinished;
            if (handler != null) handler();

            // Any collected report opens the modal ReportsWindow, owned by the current window; the
            // plain success message appears when the list is empty.
            if (reports.Count > 0)
            {
                ShowReports(reports);
            }
            else if (!errorMessage)
            {
                string mess = Resources.ParametersUpdated;

                bool rs = AlertService.ShowNoSelectionMessage(mess + "!");
            }
        }

        /// <summary>
        /// Sorts the new parameters into dictionarySetYes, where SetValueEnable is on, and
        /// dictionarySetNo, where it is off but a non-blank Value exists; the rest get no value.
        /// Both sets are applied in one transaction.
        /// </summary>
        public void SetValueOnNewParameters(Document document, List<TransferReportInfo> reports,
            Dictionary<long, ParameterInfo> parametersToSetValues, string familyName, int totalCount, ref int lastCount)
        {
            using (var t = new Transaction(document, "Set Value"))
            {
                var status = t.Start();
                Dictionary<FamilyParameter, ParameterInfo> dictionarySetYes = new Dictionary<FamilyParameter, ParameterInfo>();
                Dictionary<FamilyParameter, ParameterInfo> dictionarySetNo = new Dictionary<FamilyParameter, ParameterInfo>();
                Dictionary<long, FamilyParameter> familyParams = document.FamilyManager.GetParameters().ToDictionary(m => m.Id.Value, m => m);
                foreach (var kv in parametersToSetValues)
                {
                    FamilyParameter fp;
                    // A PID missing from the family's current parameters is reported with its GUID
                    // and skipped.
                    if (!familyParams.TryGetValue(kv.Key, out fp))
                    {
                        AddReport(reports, kv.Value, familyName, string.Format(Resources.ParameterAddedOnTarget, kv.Value.Guid));
                        continue;
                    }
                    if (kv.Value.SetValueEnable)
                    {
                        dictionarySetYes.Add(fp, kv.Value);
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(kv.Value.Value))
                        {
                            dictionarySetNo.Add(fp, kv.Value);
                        }
                    }
                }

                // The current type is remembered so it can be set back after SetValue_Type runs.
                // With no current type, dictionarySetYes is never applied.
                FamilyType unit = document.FamilyManager.CurrentType;

                // Receives lastCount by reference and may advance it; SetValue_Type gets only the
                // resulting value.
                SetValue_Instance(document, reports, familyName, totalCount, ref lastCount, dictionarySetNo);

                if (unit != null)
                {
                    SetValue_Type(document, reports, familyName, totalCount, lastCount, dictionarySetYes);
                    document.FamilyManager.CurrentType = unit;
                }

                var commitStatus = t.Commit();
            }
        }
        #endregion

        #region IExternalEventHandler Members
        public string GetName()
        {
            return "";
        }
        #endregion
    }
}
