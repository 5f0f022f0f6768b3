/*
 * Replaces a view sheet set in one Revit transaction. Execute takes a set from this instance
 * rather than searching the document. It reads that set's name and id with the same helpers the
 * add flow uses on the set it finds. It passes the id with the document to a call that returns
 * element ids. Then it runs three calls on one value from this instance, ending with the outcome
 * call under the captured name. Failures from exceptions or from a rolled-back or errored commit
 * become Failed reports. Handlers receive those reports before the transaction is disposed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.UIBehaviours.Win32;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.Commons.Enums;
using AlneNex.One.SheetGen.Delegates;

namespace Support
{
    internal partial class UpdateViewSheetSetEvent : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region private members

        /// <summary>
        /// Resolved once when the instance is built, and paired with aist each time Execute
        /// attaches an interceptor.
        /// </summary>
        private readonly System.IntPtr mainWindowHandle;
        /// <summary>
        /// Readonly, so every run appends to and hands out the same collection.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report> reports;
        /// <summary>
        /// Written only through the compare-and-swap loops in the TaskFinished accessors.
        /// </summary>
        private AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler taskFinished;
        private string name;
        private bool success;
        private Autodesk.Revit.DB.ViewSheetSetting setting;
        private Autodesk.Revit.DB.ViewSet viewSet;
        private Autodesk.Revit.DB.ViewSheetSet viewSheetSet;

        #endregion

        #region  ctor

        /// <summary>
        /// Initializes a new instance of the UpdateViewSheetSetEvent class.
        /// </summary>
        public UpdateViewSheetSetEvent() : base()
        {
            // The window handle lookup happens here, once, rather than on every Execute.
            System.Diagnostics.Process? process = Support.SingletonHolder1282.debk();
            mainWindowHandle = Support.NativeWindowHandles.dfgz(process);
            reports = new System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Lock-free subscription: the new handler list is published only if the field still holds
        /// the list that was read, otherwise the accessor retries.
        /// </summary>
        public event AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler TaskFinished
        {
            add
            {
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? current;
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? previous;
                current = this.taskFinished;
                do
                {
                    previous = current;
                    #region AddHandler
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? combined = Support.aaic.cxsz(Support.DelegateCombiner.bmsv(previous, value));
                    #endregion
                    // Example: if the field changed from A to A+B after previous was read as A,
                    // the swap fails and returns A+B, and the next pass combines onto A+B.
                    current = System.Threading.Interlocked.CompareExchange(ref this.taskFinished, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? current;
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? previous;
                current = this.taskFinished;
                do
                {
                    previous = current;
                    #region RemoveHandler
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? remaining = Support.aaic.cxsz(Support.SingletonHolder1293.cagi(previous, value));
                    #endregion
                    // Removal retries under the same rule, so it cannot discard a concurrent
                    // addition.
                    current = System.Threading.Interlocked.CompareExchange(ref this.taskFinished, remaining, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Name used for this request.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Flag that marks if task was successfull.
        /// </summary>
        public bool Success
        {
            get { return success; }
            set { success = value; }
        }

        /// <summary>
        /// Properties of sheet sets used for updating
        /// </summary>
        public Autodesk.Revit.DB.ViewSheetSetting Setting
        {
            get { return setting; }
            set { setting = value; }
        }

        public Autodesk.Revit.DB.ViewSet Set
        {
            get { return viewSet; }
            internal set { viewSet = value; }
        }

        /// <summary>
        /// Only code in this assembly can assign the set; others read it.
        /// </summary>
        public Autodesk.Revit.DB.ViewSheetSet VSSet
        {
            get { return viewSheetSet; }
            internal set { viewSheetSet = value; }
        }

        #endregion

        #region method

        /// <summary>
        /// Command was called.
        /// </summary>
        public override void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            // Enter marker. Its exit marker sits inside the outer try, before disposal.
            Support.TreeHolder.czkz(Support.wuo.cqjj(), "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\UpdateViewSheetSetEvent.cs", "Execute");
            Document? document = Support.Singleton298.cize(Support.SingletonHolder3104.ccfv(app));
            // Stays Uninitialized unless commit returns, so an exception before commit produces
            // only the catch report.
            TransactionStatus status = default(Autodesk.Revit.DB.TransactionStatus);
            // Created without a name; the name is supplied when the transaction starts below.
            Transaction? transaction = TransactionFactory.bhxh(document);
            try
            {
                FailureHandlingOptions options = Support.InstanceHolder351.bcwy(transaction);
                FailurePreprocessor2 preprocessor = new FailurePreprocessor2();
                GroupingContextSetup.crch(preprocessor, "SheetGen_UpdateViewSet");
                // aist is the per-window callback for windows under the main window handle.
                Support.InstanceHolder0325.criz(preprocessor, Support.wzz.cqvi(mainWindowHandle, new AlneNex.One.UIBehaviours.Win32.WindowInterceptor.ProcessWindow(aist)));
                FailureHandlingOptions preprocessedOptions = Support.Holder130.bogj(options, preprocessor);
                // Starting with this name labels the undo entry. The value returned is the start
                // result, separate from the commit status tracked in status.
                TransactionStatus startStatus = Support.SingletonHolder3194.ccgn(transaction, "SheetGen_UpdateViewSet");
                try
                {
                    // Both the name and the id come from a set held by this instance, so the
                    // caller must provide it before raising the event. The name is read first, so
                    // it is still at hand after the id is passed on.
                    string viewSheetSetName = Support.SharedHolder266.bjhu(Support.ScheduleSettingOption.ctkq(this));
                    System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId>? deletedIds = Support.Holder1314.cxbf(document, Support.InstanceHolder0943.betq(Support.ScheduleSettingOption.ctkq(this)));
                    // These three calls share one value read from this instance and must keep this
                    // order: an assignment onto it, then a value from this instance, then the
                    // outcome call with the captured name.
                    Support.ScheduleVerboseOption.ctlo(Support.ixl.bngo(this), Support.SingletonHolder2274.cbyq(Support.ixl.bngo(this)));
                    Support.Holder0402.cwtl(Support.CedarTrellis.bqrk(Support.ixl.bngo(this)), Support.CedarJig.bqqq(this));
                    Support.Singleton166.cinz(this, Support.InstanceHolder2044.bved(Support.ixl.bngo(this), viewSheetSetName));
                    // Commit. Its status feeds the rollback check in finally.
                    status = Support.Singleton267.ciwk(transaction);
                }
                catch (System.Exception exception)
                {
                    // A thrown exception sets the outcome flag to false through the same call used
                    // for the success result.
                    Support.Singleton166.cinz(this, false);
                    System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                    AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = Support.StaticHolder1822.cnvx();
                    // The label is read from this instance, because the name captured inside try
                    // is out of scope here.
                    Support.ackh.dbin(report, Support.Holder0302.cwsq(this));
                    Support.hvp.bkzd(report, Support.ExceptionMessageReader.byki(exception));
                    Support.StaticHolder400.bztz(report, AlneNex.One.Commons.Enums.ReportStates.Failed);
                    Support.SheetSlot358.cnaj(failedReports, report);
                }
                finally
                {
                    Support.InstanceHolder2336.csal(Support.SingletonHolder1085.coxi(preprocessor));
                    // Example: if commit returns Error, this branch adds a Failed report whose
                    // message the preprocessor supplies. If commit returns Committed, no report is
                    // added here.
                    if (status == Autodesk.Revit.DB.TransactionStatus.RolledBack ||
                       status == Autodesk.Revit.DB.TransactionStatus.Error)
                    {
                        Support.Singleton166.cinz(this, false);
                        System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                        AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = Support.StaticHolder1822.cnvx();
                        // This label is a name reached from the value that received the new
                        // content, not the one read before the change.
                        Support.ackh.dbin(report, Support.SharedHolder266.bjhu(Support.absc.czzc(Support.CedarTrellis.bqrk(Support.ixl.bngo(this)))));
                        Support.hvp.bkzd(report, Support.FloorValidator.cvxd(preprocessor));
                        Support.StaticHolder400.bztz(report, AlneNex.One.Commons.Enums.ReportStates.Failed);
                        Support.SheetSlot358.cnaj(failedReports, report);
                    }
                }
                // Copying to a local keeps a concurrent unsubscribe from leaving a null delegate
                // between the check and the call.
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? handler = taskFinished;
                if (handler != null)
                {
                    Support.SharedHolder075.biry(handler, reports);
                }
                // Runs before the transaction is disposed, and is skipped if an exception escapes
                // the steps above.
                Support.InstanceHolder33.cjkm(Support.wuo.cqjj(), "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\UpdateViewSheetSetEvent.cs", "Execute");
            }
            finally
            {
                if (transaction != null)
                {
                    // Disposal runs on every path and rolls back anything left uncommitted.
                    Support.Holder3082.bovb(transaction);
                }
            }
        }

        #endregion
    }
}
