/*
 * Fills a view sheet set inside one Revit transaction. Execute finds the first ViewSheetSet in the
 * document that airz accepts and reads its name. It then hands each of that set's views to a call
 * together with a value from this instance, and passes the set's id with the document to a call
 * that returns element ids. Last, it sets the outcome flag from a call given the captured name. A
 * failure preprocessor with a window interceptor bound to the main window handle is attached
 * before the transaction starts. Thrown exceptions and rolled-back or errored commits each add a
 * Failed report, and TaskFinished handlers receive the report collection before the transaction is
 * disposed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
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
    internal partial class AddToViewSheetSetEvent : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region private members

        /// <summary>
        /// Resolved once in the constructor and fixed for the instance's lifetime. Every Execute
        /// pairs it with the window callback when it attaches an interceptor.
        /// </summary>
        private readonly System.IntPtr mainWindowHandle;
        /// <summary>
        /// Created once per instance and never replaced, being readonly. Execute appends Failed
        /// reports here, and every TaskFinished handler receives this same collection.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report> reports;
        /// <summary>
        /// Backing delegate for TaskFinished. It changes only through the compare-and-swap loops in
        /// the event accessors, and is copied to a local before invocation.
        /// </summary>
        private AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler taskFinished;
        private string name;
        private bool success;
        private Autodesk.Revit.DB.ViewSheetSetting setting;
        private Autodesk.Revit.DB.ViewSet viewSet;

        #endregion

        #region ctors

        /// <summary>
        /// Looks up the process and its window handle once, so each later Execute reuses the handle
        /// instead of resolving it again.
        /// </summary>
        public AddToViewSheetSetEvent() : base()
        {
            System.Diagnostics.Process? process = Support.SingletonHolder1282.debk();
            mainWindowHandle = Support.NativeWindowHandles.dfgz(process);
            reports = new System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>();
        }

        #endregion

        #region events

        /// <summary>
        /// Lock-free accessors: each one reads the field, builds a new handler list from it, and
        /// publishes the list only if the field still holds the value it read. Otherwise it retries
        /// with the newer list.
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
                    // CompareExchange returns the field as it was before the attempt. Example: two
                    // threads both read A; one stores A+B, and the other's swap fails and returns
                    // A+B, so it loops and stores A+B+C. No handler is lost.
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
                    // Uses the same retry rule as the add accessor, so a removal cannot overwrite
                    // a handler that another thread added at the same moment.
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

        /// <summary>
        /// Only code in this assembly can replace the set; other callers can only read it.
        /// </summary>
        public Autodesk.Revit.DB.ViewSet Set
        {
            get { return viewSet; }
            internal set { viewSet = value; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Command was called
        /// </summary>
        public override void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            // Enter marker for Execute. The matching exit marker runs only when nothing escapes
            // the body, and only after the transaction has been disposed.
            Support.TreeHolder.czkz(Support.wuo.cqjj(), "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\AddToViewSheetSetEvent.cs", "Execute");
            Document? document = Support.Singleton298.cize(Support.SingletonHolder3104.ccfv(app));
            // Starts at the enum default, Uninitialized, and changes only when the commit call
            // returns. If an exception occurs before commit, the status stays Uninitialized, so
            // the rollback check in finally adds no second report.
            TransactionStatus status = default(Autodesk.Revit.DB.TransactionStatus);
            // The transaction name labels the change in the undo history. The outer finally
            // disposes the transaction on every path, including failures during the setup steps.
            Transaction? transaction = Support.SingletonHolder1704.cbty(document, "SheetGen_AddToViewSet");
            try
            {
                // Failure options are read from the not-yet-started transaction so that the
                // preprocessor can be attached to them before the commit.
                FailureHandlingOptions options = Support.InstanceHolder351.bcwy(transaction);
                FailurePreprocessor2 preprocessor = new FailurePreprocessor2();
                GroupingContextSetup.crch(preprocessor, "SheetGen_AddToViewSet");
                // The interceptor watches windows relative to mainWindowHandle, and airy is the
                // callback it runs for each window.
                Support.InstanceHolder0325.criz(preprocessor, Support.wzz.cqvi(mainWindowHandle, new AlneNex.One.UIBehaviours.Win32.WindowInterceptor.ProcessWindow(airy)));
                FailureHandlingOptions preprocessedOptions = Support.Holder130.bogj(options, preprocessor);
                Support.FailureOptionsApplier.bxgq(transaction, options);
                TransactionStatus startStatus = Support.ScheduleCellOption.ctgm(transaction);
                try
                {
                    // The set is looked up fresh on each run. airz decides which sets qualify, and
                    // when several qualify the first one wins.
                    Autodesk.Revit.DB.ViewSheetSet viewSheetSet = Support.ViewCacheFilters.aikn<Autodesk.Revit.DB.ViewSheetSet>(document).FirstOrDefault(airz);
                    // The name is captured before the set's id is handed to the document call
                    // below, and it is reused as the name for the outcome call.
                    string viewSheetSetName = Support.SharedHolder266.bjhu(viewSheetSet);
                    // Manual enumeration in the same shape as foreach: the enumerator is advanced
                    // and read one view at a time, then disposed in finally.
                    System.Collections.IEnumerator enumerator = Support.StaticHolder015.bynt(Support.SingletonHolder3863.cbce(viewSheetSet));
                    try
                    {
                        while (Support.InstanceHolder1212.bdlz(enumerator))
                        {
                            Autodesk.Revit.DB.View? view = Support.aagq.cxqr(Support.StaticHolder108.byvp(enumerator));
                            // Views reach this call in enumeration order, each paired with the
                            // same value read from this instance.
                            bool inserted = Support.nta.bxlq(Support.InstanceHolder2563.bfhr(this), view);
                        }
                    }
                    finally
                    {
                        // Disposal happens only when the conversion yields an IDisposable. The
                        // null check covers enumerators that do not implement it.
                        System.IDisposable disposable = Support.aajo.cxvm(enumerator);
                        if (disposable != null)
                        {
                            Support.Holder3082.bovb(disposable);
                        }
                    }
                    // Runs only after every view has been handed on, so the loop above still reads
                    // the set before its id goes to the document.
                    System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId>? deletedIds = Support.Holder1314.cxbf(document, Support.InstanceHolder0943.betq(viewSheetSet));
                    // The next three calls all start from one value read from this instance, and
                    // their order matters: a value is assigned onto it, then this instance's views
                    // are passed in, then the outcome flag is set from a call given the captured
                    // name.
                    Support.ScheduleVerboseOption.ctlo(Support.InstanceHolder3362.beea(this), Support.SingletonHolder2274.cbyq(Support.InstanceHolder3362.beea(this)));
                    Support.Holder0402.cwtl(Support.CedarTrellis.bqrk(Support.InstanceHolder3362.beea(this)), Support.InstanceHolder2563.bfhr(this));
                    Support.ijn.bmct(this, Support.InstanceHolder2044.bved(Support.InstanceHolder3362.beea(this), viewSheetSetName));
                    // Commit. The returned status decides whether finally adds a rollback report.
                    status = Support.Singleton267.ciwk(transaction);
                }
                catch (System.Exception exception)
                {
                    // Any exception from the steps above ends here. The outcome flag is set to
                    // false and one Failed report carries the exception's message.
                    Support.ijn.bmct(this, false);
                    System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                    AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = Support.StaticHolder1822.cnvx();
                    Support.ackh.dbin(report, Support.StaticHolder365.bzqy(this));
                    Support.hvp.bkzd(report, Support.ExceptionMessageReader.byki(exception));
                    Support.StaticHolder400.bztz(report, AlneNex.One.Commons.Enums.ReportStates.Failed);
                    Support.SheetSlot358.cnaj(failedReports, report);
                }
                finally
                {
                    // Runs on every path through the preprocessor before reports are delivered,
                    // including when the body threw.
                    Support.InstanceHolder2336.csal(Support.SingletonHolder1085.coxi(preprocessor));
                    // Covers a commit that returns without throwing but ends as RolledBack or
                    // Error. Here the report's message comes from the preprocessor, not from an
                    // exception.
                    if (status == Autodesk.Revit.DB.TransactionStatus.RolledBack ||
                       status == Autodesk.Revit.DB.TransactionStatus.Error)
                    {
                        Support.ijn.bmct(this, false);
                        System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                        AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = Support.StaticHolder1822.cnvx();
                        // The label is a name reached from the same object that received the
                        // views, not the name captured before the loop.
                        Support.ackh.dbin(report, Support.SharedHolder266.bjhu(Support.absc.czzc(Support.CedarTrellis.bqrk(Support.InstanceHolder3362.beea(this)))));
                        Support.hvp.bkzd(report, Support.FloorValidator.cvxd(preprocessor));
                        Support.StaticHolder400.bztz(report, AlneNex.One.Commons.Enums.ReportStates.Failed);
                        Support.SheetSlot358.cnaj(failedReports, report);
                    }
                }
                // Copying to a local means a handler removed between the null check and the call
                // cannot leave a null delegate to invoke.
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? handler = taskFinished;
                if (handler != null)
                {
                    // Handlers get the instance's shared report collection itself, and they run
                    // while the transaction object is still alive.
                    Support.SharedHolder075.biry(handler, reports);
                }
            }
            finally
            {
                if (transaction != null)
                {
                    // Disposing here also covers failures during setup. In Revit, disposing an
                    // uncommitted transaction rolls it back.
                    Support.Holder3082.bovb(transaction);
                }
            }
            Support.InstanceHolder33.cjkm(Support.wuo.cqjj(), "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\AddToViewSheetSetEvent.cs", "Execute");
        }

        #endregion
    }
}
