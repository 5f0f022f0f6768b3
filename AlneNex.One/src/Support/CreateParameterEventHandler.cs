/*
 * Applies a queued list of parameter changes to the active Revit document when its external event
 * is raised, sorting the items into create, modify and delete sets. In family editing mode each
 * set runs inside its own TransactionGroup against the FamilyManager, with one Transaction per
 * item, and the family is reloaded at the end. Otherwise each item is bound to categories as a
 * project parameter through a temporary definition file and a shared ParameterCategoryContext.
 * Progress is raised per item through ProgressReported, Finished fires once at the end, and every
 * failure becomes a ReportInfo shown in a modal report window; only when there are no reports does
 * a success alert appear.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.UI.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using applicationHelper = AlneNex.One.ParaManager.Utilities.applicationHelper;
using LanDict = AlneNex.One.LanDict.CurrentLanDictHelper;
using PluginSetting = AlneNex.One.ParaManager.Core.PluginSetting;

namespace Support
{
    internal partial class CreateParameterEventHandler : IExternalEventHandler
    {

        #region Fields

        /// <summary>
        /// Reassigned at the start of every Execute from the calling UIApplication, so it always
        /// refers to the session of the current run.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application _application;

        #endregion Fields

        #region Delegates

        public delegate void CreateParametersFinishedHandler();

        /// <summary>
        /// Raised once per processed item with an integer percent from 0 to 100, that item's
        /// current state, its instance flag and its name; typeName is optional and defaults to
        /// empty.
        /// </summary>
        public delegate void CreateParametersProgressHandler(int percent, UpdateStates state, bool isInstance, string parameterName, string typeName = "");

        #endregion Delegates

        #region Events

        /// <summary>
        /// Subscribers are optional: every raise uses the null-conditional call, so a run with no
        /// listener still completes.
        /// </summary>
        public event CreateParametersProgressHandler ProgressReported;

        /// <summary>
        /// Raised exactly once per Execute, after all transaction groups are done and before any
        /// report window or success alert is shown.
        /// </summary>
        public event CreateParametersFinishedHandler Finished;

        #endregion Events

        #region Properties

        /// <summary>
        /// Static, so the single event and handler pair is shared by every caller of the class
        /// rather than held per instance.
        /// </summary>
        internal static ExternalEvent HandlerEvent { get; set; }

        internal static CreateParameterEventHandler HandlerInstance { get; set; }

        /// <summary>
        /// Must be assigned before the event is raised, because Execute enumerates it without a
        /// null check. Execute also overwrites it with the list left after invalid items are
        /// removed.
        /// </summary>
        public List<AlneNex.One.ParaManager.Models.ParameterInfo> ParametersToCreate { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Runs on Revit's API thread and requires an active UI document. Items are first
        /// validated, then split by state. The family branch and the category branch each process
        /// create, then modify, then delete in that order, so a modify or delete in the same run
        /// sees what the creations left behind.
        /// </summary>
        public void Execute(UIApplication app)
        {
            _application = app.Application;

            Document document = app.ActiveUIDocument.Document;
            bool reportOK = false;
            // Collects every failure and warning from both branches; whether it is empty at the
            // end decides between the report window and the success alert.
            List<ReportInfo> reports = new List<ReportInfo>();

            List<AlneNex.One.ParaManager.Models.ParameterInfo> errorParaManagers = new List<AlneNex.One.ParaManager.Models.ParameterInfo>();
            // Validation happens before any transaction starts. An item with neither a Definition
            // nor a data type to make one is reported as an unknown error, and an item with one but no Group is reported
            // as a group error; both kinds are dropped below.
            foreach (AlneNex.One.ParaManager.Models.ParameterInfo parameterInfo in ParametersToCreate)
            {
                if (parameterInfo.Definition == null && parameterInfo.DataType == null)
                {
                    AddReport(reports, parameterInfo, LanDict.UnknownError);
                    errorParaManagers.Add(parameterInfo);
                }
                else if (parameterInfo.Group == null)
                {
                    AddReport(reports, parameterInfo, LanDict.GroupError);
                    errorParaManagers.Add(parameterInfo);
                }
            }

            // From here on only valid items remain, and the three state lists below are built from
            // this filtered list.
            ParametersToCreate = ParametersToCreate.Where(_0 => !errorParaManagers.Contains(_0)).ToList();

            // New and ToDuplicate are both handled as creations. Any other state that is not
            // ToDelete or Modified is ignored by all three lists.
            List<AlneNex.One.ParaManager.Models.ParameterInfo> parametersToCreate = ParametersToCreate.Where(_0 => _0.State == UpdateStates.New || _0.State == UpdateStates.ToDuplicate).ToList();
            List<AlneNex.One.ParaManager.Models.ParameterInfo> parametersToDelete = ParametersToCreate.Where(_0 => _0.State == UpdateStates.ToDelete).ToList();
            List<AlneNex.One.ParaManager.Models.ParameterInfo> parametersToModify = ParametersToCreate.Where(_0 => _0.State == UpdateStates.Modified).ToList();

            Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo> parametersToSetValues = new Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo>();

            if (PluginSetting.FamilyEdit)
            {
                // The total counts every valid item plus the family's types, and lastCount starts
                // at 1. For example, 3 items and 2 types give a total of 5, so the first progress
                // report is 100*1/5 = 20 percent under integer division.
                int totalCount = ParametersToCreate.Count + document.FamilyManager.Types.Size;
                string familyPath = applicationHelper.CurrentDocumentPath(_application);
                int lastCount = 1;

                if (parametersToCreate.Count > 0)
                {
                    List<FamilyParameter> createdFamilyParameters = new List<FamilyParameter>();

                    // Grouping the per-item transactions and assimilating the group at the end
                    // merges the whole creation pass into one undo step. If an exception escapes
                    // before Assimilate, disposing the started group rolls it back instead.
                    TransactionGroup groupCreate = new TransactionGroup(document, "ParaManager_CreateParameters");
                    try
                    {
                        var statsGroup = groupCreate.Start("ParaManager_CreateParameters");
                        for (int i = 0; i < parametersToCreate.Count; i++)
                        {
                            AlneNex.One.ParaManager.Models.ParameterInfo pi = parametersToCreate[i];
                            // Progress is reported before the item is attempted, so items that are
                            // skipped or that fail still advance lastCount.
                            int percent = 100 * lastCount / totalCount;
                            ProgressReported?.Invoke(percent, pi.State, pi.Instance, pi.Name);
                            lastCount++;

                            // A non-empty return value is the error text, which is formatted into
                            // the report message, and the item is skipped without opening a
                            // transaction.
                            string pmError = CheckCreateNewInChangedFamily(document, pi);
                            if (!string.IsNullOrEmpty(pmError))
                            {
                                AddReport(reports, pi, string.Format(LanDict.ParameterExistsInLoadedFamily, pmError));
                                continue;
                            }

                            FamilyParameter familyParameter = null;
                            Transaction transactionCreate = new Transaction(document, "Creating");
                            try
                            {
                                var stats = transactionCreate.Start();
                                try
                                {
                                    // Names must be unique in the family. An existing name is
                                    // reported and the transaction commits with nothing changed,
                                    // so the item keeps its original state.
                                    if (document.FamilyManager.get_Parameter(pi.Name) == null)
                                    {
                                        familyParameter = CreateFamilyParameter(document, pi);
                                        if (familyParameter != null)
                                        {
                                            if (familyParameter.IsShared)
                                            {
                                                pi.Guid = familyParameter.GUID.ToString();
                                            }

                                            // The element id value is stored so that later modify
                                            // and delete passes can find this parameter by
                                            // Id.Value instead of by name.
                                            pi.KeyOfDefinition = familyParameter.Id.Value;

                                            createdFamilyParameters.Add(familyParameter);
                                            // Only parameters that were actually created are
                                            // queued for initial values and for the move to the
                                            // end of the parameter list.
                                            parametersToSetValues.Add(familyParameter, pi);
                                        }
                                    }
                                    else
                                    {
                                        AddReport(reports, pi, LanDict.ParameterNameExist);
                                    }
                                    stats = transactionCreate.Commit();
                                }
                                catch (Exception ex)
                                {
                                    // After rolling back, the message depends on the cause: a
                                    // built-in group gets its label plus the already-created text,
                                    // a binding-restricted definition gets the binding message,
                                    // and anything else reports the exception itself. The item is
                                    // then skipped.
                                    stats = transactionCreate.RollBack();

                                    if (ParameterUtils.IsBuiltInGroup(pi.GroupTypeId))
                                    {
                                        AddReport(reports, pi, string.Concat(LabelUtils.GetLabelForGroup(pi.GroupTypeId), LanDict.ParameterAlreadyCreatedByAnotherUser));
                                    }
                                    else if (pi.Definition != null && ParameterFilters.IsBindingRestricted(pi.Definition))
                                    {
                                        AddReport(reports, pi, LanDict.NotAllowBindingWithAnyCategory);
                                    }
                                    else
                                    {
                                        AddReport(reports, pi, ex);
                                    }
                                    continue;
                                }
                            }
                            finally
                            {
                                transactionCreate.Dispose();
                            }

                            if (familyParameter != null)
                            {
                                // Only a successful creation marks the item Existing. A name clash
                                // leaves it as New or ToDuplicate.
                                pi.SetState(UpdateStates.Existing);
                            }
                        }

                        // Runs inside the same group after every creation has been committed.
                        // lastCount is passed by ref so that later progress reports continue from
                        // wherever value setting left off.
                        SetValueOnNewParameters(document, reports, parametersToSetValues, totalCount, ref lastCount);

                        if (createdFamilyParameters.Count > 0)
                        {
                            Transaction transactionReorder = new Transaction(document, "ReorderParameters");
                            try
                            {
                                var stats = transactionReorder.Start();
                                List<FamilyParameter> allFamilyParameters = document.FamilyManager.GetParameters().ToList();

                                List<long> keysOfDefinition = createdFamilyParameters.Select(_ => _.Id.Value).ToList();
                                // Keeps the family's existing order for every parameter that was
                                // not created in this run, then appends the new ones in creation
                                // order. For example, existing A and B plus created X and Y become
                                // A, B, X, Y.
                                List<FamilyParameter> otherParameters = allFamilyParameters.Where(_ => keysOfDefinition.Contains(_.Id.Value) == false).ToList();

                                otherParameters.AddRange(createdFamilyParameters);

                                document.FamilyManager.ReorderParameters(otherParameters);
                                stats = transactionReorder.Commit();
                            }
                            finally
                            {
                                transactionReorder.Dispose();
                            }
                        }

                        var statusGroup = groupCreate.Assimilate();
                    }
                    finally
                    {
                        groupCreate.Dispose();
                    }
                }
                if (parametersToModify.Count > 0)
                {
                    TransactionGroup groupModify = new TransactionGroup(document, "ParaManager_ModifyParameters");

                    try
                    {
                        var statsGroup = groupModify.Start("ParaManager_ModifyParameters");

                        // This snapshot is taken once, before any item in this pass is modified,
                        // so each index below is the parameter's position before this pass began.
                        IList<FamilyParameter> familyParameters = document.FamilyManager.GetParameters();
                        for (int i = 0; i < parametersToModify.Count; i++)
                        {
                            AlneNex.One.ParaManager.Models.ParameterInfo pi = parametersToModify[i];
                            int percent = 100 * lastCount / totalCount;
                            ProgressReported?.Invoke(percent, pi.State, pi.Instance, pi.Name);
                            lastCount++;

                            // The parameter is looked up again on every item by the stored id
                            // value. If it is not found, the item is passed over with no report
                            // and stays Modified.
                            FamilyParameter parameter = document.FamilyManager.GetParameters().FirstOrDefault(_ => _.Id.Value == pi.KeyOfDefinition);

                            bool isBuiltIn = pi.KeyOfDefinition < 0;
                            // The index is -1 when the id is not in the snapshot. It is handed to
                            // ReorderFamilyParameters after the modify transaction commits.
                            int index = familyParameters.Select(_ => _.Id.Value).ToList().IndexOf(pi.KeyOfDefinition);

                            if (parameter != null)
                            {
                                Transaction transactionModify = new Transaction(document, "Modifying");
                                try
                                {
                                    var stats = transactionModify.Start();
                                    try
                                    {
                                        ModifyFamilyParameter(document, parameter, pi, isBuiltIn);
                                        stats = transactionModify.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        stats = transactionModify.RollBack();
                                        AddReport(reports, pi, ex);
                                        // A failed modification skips both the reorder and the
                                        // state change, so the item stays Modified.
                                        continue;
                                    }
                                }
                                finally
                                {
                                    transactionModify.Dispose();
                                }

                                ReorderFamilyParameters(document, pi, index);
                                pi.SetState(UpdateStates.Existing);
                            }
                        }
                        var status = groupModify.Assimilate();
                    }
                    finally
                    {
                        groupModify.Dispose();
                    }
                }

                if (parametersToDelete.Count > 0)
                {
                    TransactionGroup groupDelete = new TransactionGroup(document, "ParaManager_DeleteParameters");

                    try
                    {
                        var statsGroup = groupDelete.Start("ParaManager_DeleteParameters");
                        for (int i = 0; i < parametersToDelete.Count; i++)
                        {
                            AlneNex.One.ParaManager.Models.ParameterInfo pi = parametersToDelete[i];

                            int percent = 100 * lastCount / totalCount;
                            ProgressReported?.Invoke(percent, pi.State, pi.Instance, pi.Name);
                            lastCount++;

                            FamilyParameter parameter = null;

                            // Built-in parameters are never removed. The item is reset to Existing
                            // and the report explains why.
                            if (pi.KeyOfDefinition < 0)
                            {
                                pi.SetState(UpdateStates.Existing);
                                AddReport(reports, pi, LanDict.DeletedBySystemBecauseInFamily);
                            }
                            else
                            {
                                Transaction transactionDelete = new Transaction(document, "ParaManager_DeleteParameter");
                                try
                                {
                                    var stats = transactionDelete.Start("ParaManager_DeleteParameter");
                                    try
                                    {
                                        // The parameter is looked up by its id (KeyOfDefinition).
                                        parameter = document.FamilyManager.GetParameters().FirstOrDefault(_ => _.Id.Value == pi.KeyOfDefinition);

                                        if (parameter != null)
                                        {
                                            document.FamilyManager.RemoveParameter(parameter);
                                        }

                                        stats = transactionDelete.Commit();
                                        pi.SetState(UpdateStates.ToDelete);
                                    }
                                    catch (Exception ex)
                                    {
                                        // On failure the item goes back to Existing, so it is no
                                        // longer treated as pending deletion.
                                        pi.SetState(UpdateStates.Existing);
                                        stats = transactionDelete.RollBack();
                                        AddReport(reports, pi, ex);
                                    }
                                }
                                finally
                                {
                                    transactionDelete.Dispose();
                                }
                            }
                        }
                        var status = groupDelete.Assimilate();
                    }
                    finally
                    {
                        groupDelete.Dispose();
                    }
                }

                // Runs after all three passes, whether or not any of them reported errors.
                applicationHelper.ReloadFamily(_application, familyPath);
            }
            else //カテゴリ
            {
                string familyPath = applicationHelper.CurrentDocumentPath(_application);

                try
                {
                    // Any IOException raised here, or by the File.Delete in the no-category path,
                    // leaves the category branch at once. The groups that were started are
                    // disposed, and a single "Temp File" report is added by the outer catch.
                    string currentPath = ParameterFilters.GetTempFilePath();

                    // lastCount starts at 0 and each report uses lastCount + 1. For example, 4
                    // items give 25, 50, 75 and 100. Items skipped for a name clash or for having
                    // no categories do not advance the count.
                    int totalCount = parametersToCreate.Count + parametersToModify.Count + parametersToDelete.Count;
                    int lastCount = 0;
                    // One context is shared by every create and modify item in this branch. After
                    // each call it is asked which categories could not be bound.
                    AlneNex.One.ParaManager.Models.ParameterCategoryContext context = new AlneNex.One.ParaManager.Models.ParameterCategoryContext(document, SessionState.LoggerInstance);

                    TransactionGroup groupCreate = new TransactionGroup(document, "ParaManager_CreateParameters");
                    try
                    {
                        var statsGroup = groupCreate.Start("ParaManager_CreateParameters");

                        for (int i = 0; i < parametersToCreate.Count; i++)
                        {
                            AlneNex.One.ParaManager.Models.ParameterInfo def = parametersToCreate[i];

                            // The check runs against the whole filtered list, whatever each item's
                            // state. It rejects an item when another item has the same name and
                            // group but the opposite instance flag. The item itself can never
                            // match because its instance flag is equal to its own.
                            if (ParametersToCreate.Any(_ => _.Name == def.Name && _.Instance != def.Instance && _.Group == def.Group))
                            {
                                AddReport(reports, def, LanDict.ParameterNameExist);
                                continue;
                            }

                            // At least one checked category is required. Otherwise only a
                            // no-category report is added.
                            if (def.Categories.Any(_ => _.IsChecked == true))
                            {
                                DefinitionGroup tempGroup = Labels.GetDefinitionGroup(document.Application, currentPath);

                                int percent = (lastCount + 1) * 100 / totalCount;
                                ProgressReported?.Invoke(percent, def.State, def.Instance, def.Name);
                                lastCount++;
                                Transaction transaction = new Transaction(document, "ParaManager_CreateParameter");
                                try
                                {
                                    var stats = transaction.Start("ParaManager_CreateParameter");
                                    try
                                    {
                                        ExternalDefinition itemDefinition = CreateExternalDefinition(tempGroup, def);
                                        bool isCreated = ParameterFilters.Create(context, def, itemDefinition);

                                        // Categories left in the context are reported as not
                                        // bindable, but the transaction still commits, so whatever
                                        // binding succeeded is kept.
                                        if (context.FailedCategories.Count() > 0)
                                        {
                                            AddReport(reports, def, LanDict.NotAllowBindingWithAnyCategory + " " + string.Join(",", context.FailedCategories) + " ");
                                        }

                                        // The temporary file is deleted before the commit. An
                                        // IOException raised here is caught by the inner handler
                                        // below, which rolls back this item and reports it.
                                        File.Delete(currentPath);
                                        stats = transaction.Commit();
                                        // The item becomes Existing only when Create reports
                                        // success. Otherwise it keeps its creation state, even
                                        // though the commit has been made.
                                        if (isCreated)
                                        {
                                            def.SetState(UpdateStates.Existing);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        stats = transaction.RollBack();
                                        AddReport(reports, def, ex);
                                    }
                                }
                                finally
                                {
                                    transaction.Dispose();
                                }
                            }
                            else
                            {
                                File.Delete(currentPath);
                                AddNoCategoryReport(reports, def);
                            }
                        }
                        var statusGroupCreate = groupCreate.Assimilate();
                    }
                    finally
                    {
                        groupCreate.Dispose();
                    }

                    TransactionGroup groupModify = new TransactionGroup(document, "ParaManager_ModifyParameters");
                    try
                    {
                        var statsModify = groupModify.Start("ParaManager_ModifyParameters");
                        for (int i = 0; i < parametersToModify.Count; i++)
                        {
                            AlneNex.One.ParaManager.Models.ParameterInfo def = parametersToModify[i];
                            // Like creation, modification requires at least one checked category,
                            // and an item without one does not advance progress.
                            if (def.Categories.Any(_ => _.IsChecked == true))
                            {
                                int percent = (lastCount + 1) * 100 / totalCount;
                                ProgressReported?.Invoke(percent, def.State, def.Instance, def.Name);
                                lastCount++;

                                Transaction transaction = new Transaction(document, "ParaManager_ModifyParameter");
                                try
                                {
                                    var stats = transaction.Start("ParaManager_ModifyParameter");
                                    try
                                    {
                                        bool isModifyType = ParameterFilters.ModifyParameterInCategories(context, def);

                                        if (context.FailedCategories.Count() > 0)
                                        {
                                            AddReport(reports, def, LanDict.NotAllowBindingWithAnyCategory + " " + string.Join(",", context.FailedCategories) + " ");
                                        }

                                        // When the modify changed the parameter's kind, the
                                        // binding map is scanned for the first definition with the
                                        // same name, and the item is refreshed from it.
                                        if (isModifyType)
                                        {
                                            DefinitionBindingMapIterator iter = document.ParameterBindings.ForwardIterator();

                                            iter.Reset();
                                            while (iter.MoveNext())
                                            {
                                                if (def.Name == iter.Key.Name)
                                                {
                                                    def.UpdateDefinition(iter.Key);
                                                    break;
                                                }
                                            }
                                        }
                                        var status = transaction.Commit();

                                        // After a successful commit the item becomes Existing, and
                                        // its category ids are written back from the ids it now
                                        // reports.
                                        def.SetState(UpdateStates.Existing);
                                        def.SetCategoryIds(def.GetCategoryIds());
                                    }
                                    catch (Exception ex)
                                    {
                                        var status = transaction.RollBack();
                                        AddReport(reports, def, ex);
                                    }
                                }
                                finally
                                {
                                    transaction.Dispose();
                                }
                            }
                            else
                            {
                                AddNoCategoryReport(reports, def);
                            }
                        }
                        var statusGroupModify = groupModify.Assimilate();
                    }
                    finally
                    {
                        groupModify.Dispose();
                    }

                    TransactionGroup groupDelete = new TransactionGroup(document, "ParaManager_DeleteParameters");
                    try
                    {
                        var statsDelete = groupDelete.Start("ParaManager_DeleteParameters");
                        for (int i = 0; i < parametersToDelete.Count; i++)
                        {
                            AlneNex.One.ParaManager.Models.ParameterInfo def = parametersToDelete[i];

                            int percent = (lastCount + 1) * 100 / totalCount;
                            ProgressReported?.Invoke(percent, def.State, def.Instance, def.Name);
                            lastCount++;

                            Transaction transaction = new Transaction(document, "ParaManager_DeleteParameter");
                            try
                            {
                                var stats = transaction.Start("ParaManager_DeleteParameter");
                                try
                                {
                                    // The read-only flag is passed along with the internal
                                    // definition. On success the item keeps its ToDelete state.
                                    bool isDeleted = Labels.RemoveParameterInCategories(document, def.InternalDefinition, def.IsReadOnly);
                                    var status = transaction.Commit();
                                }
                                catch (Exception ex)
                                {
                                    // A failed removal sets the item back to Existing before
                                    // rolling back and reporting.
                                    def.SetState(UpdateStates.Existing);
                                    var status = transaction.RollBack();
                                    AddReport(reports, def, ex);
                                }
                            }
                            finally
                            {
                                transaction.Dispose();
                            }
                        }
                        var statusGroupDelete = groupDelete.Assimilate();
                    }
                    finally
                    {
                        groupDelete.Dispose();
                    }

                    applicationHelper.ReloadFamily(_application, familyPath);
                }
                catch (IOException ex)
                {
                    ReportInfo reportInfo = new ReportInfo("Temp File", null, ex.Message, false);
                    reports.Add(reportInfo);
                }
            }

            // Listeners are told the run is over before any modal window is opened.
            Finished?.Invoke();

            if (reports.Count > 0)
            {
                // The report window is modal and owned by Revit's main window, so Execute does not
                // return until the user closes it.
                ShowReport(reports);
            }
            else if (!reportOK)
            {
                bool issuccess = true;
                // In family editing mode, when the only valid item is a single modification, the
                // success alert is not shown.
                if (ParametersToCreate.Count == 1 && parametersToModify.Count == 1)
                {
                    if (PluginSetting.FamilyEdit)
                    {
                        issuccess = false;
                    }
                }
                if (issuccess)
                {
                    _ = AlertService.ShowNoSelectionMessage($"{LanDict.Success}!");
                }
            }
        }

        /// <summary>
        /// All value setting happens in one transaction. Formula items go in one set, items with a
        /// non-empty value in another, and items with neither are left untouched. Because there is
        /// no catch, an exception leaves the transaction uncommitted, and disposing it rolls it
        /// back.
        /// </summary>
        public void SetValueOnNewParameters(Document document, List<ReportInfo> reports, Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo> parametersToSetValues, int totalCount, ref int lastCount)
        {
            var trans = new Transaction(document, "Set Value");
            try
            {
                var status = trans.Start();
                // The active type is captured here and assigned back after the formula items are
                // processed, so the family ends on the same type it started with.
                FamilyType currentType = document.FamilyManager.CurrentType;
                Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo> staticParameters = new Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo>();
                Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo> dynamicParameters = new Dictionary<FamilyParameter, AlneNex.One.ParaManager.Models.ParameterInfo>();

                foreach (var item in parametersToSetValues)
                {
                    if (item.Value.IsFormula)
                    {
                        staticParameters.Add(item.Key, item.Value);
                    }
                    else if (!string.IsNullOrEmpty(item.Value.Value))
                    {
                        dynamicParameters.Add(item.Key, item.Value);
                    }
                }

                // Plain values are applied first, and their progress carries back to the caller
                // through the ref count.
                SetValueForDynamicParameters(document, reports, totalCount, ref lastCount, dynamicParameters);

                // Formula items are processed only when the family has a current type. They get
                // lastCount by value, so any progress they report is not carried back to the
                // caller.
                if (currentType != null)
                {
                    SetValueForStaticParameters(document, reports, totalCount, lastCount, staticParameters);
                    document.FamilyManager.CurrentType = currentType;
                }

                status = trans.Commit();
            }
            finally
            {
                trans.Dispose();
            }
        }

        public string GetName()
        {
            return "";
        }

        #endregion Methods
    }
}
