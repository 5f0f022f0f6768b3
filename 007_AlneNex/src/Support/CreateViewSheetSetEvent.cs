/*
 * Creates a view sheet set in one Revit transaction. Execute makes a single model change: it sets
 * the outcome flag from a call given a value and a name, both read from this instance. No existing
 * set is searched for or touched. Setup, reporting and delivery follow a fixed order. A failure
 * preprocessor with a window interceptor on the main window handle is attached before start.
 * Thrown exceptions and rolled-back or errored commits each append a Failed report. TaskFinished
 * handlers then receive the collection before the transaction is disposed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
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
    internal partial class CreateViewSheetSetEvent : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region private members

        /// <summary>
        /// Found once at construction and reused by every Execute for the window interceptor.
        /// </summary>
        private readonly System.IntPtr mainWindowHandle;
        /// <summary>
        /// Readonly collection shared across runs. Failed reports are appended, and the same
        /// instance is handed to handlers.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report> reports;
        /// <summary>
        /// Changed only by the compare-and-swap loops in TaskFinished's accessors.
        /// </summary>
        private AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler taskFinished;
        private string name;
        private bool success;
        private Autodesk.Revit.DB.ViewSheetSetting setting;

        #endregion

        #region ctors

        /// <summary>
        /// Resolves the process and its window handle a single time, so Execute never repeats that
        /// lookup.
        /// </summary>
        public CreateViewSheetSetEvent() : base()
        {
            System.Diagnostics.Process? process = Support.SingletonHolder1282.debk();
            mainWindowHandle = Support.NativeWindowHandles.dfgz(process);
            reports = new System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>();
        }

        #endregion

        #region events

        /// <summary>
        /// Each accessor rebuilds the handler list from the value it read and swaps it in only if
        /// no other thread changed the field meanwhile.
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
                    // If the returned value differs from previous, another subscriber got in
                    // first, so the loop recomputes from that newer list.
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
                    // The same retry rule applies to removal, so concurrent subscribe and
                    // unsubscribe calls both take effect.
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

        #endregion

        #region methods

        /// <summary>
        /// Command was called
        /// </summary>
        public override void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            // Enter marker. The exit marker runs after the transaction is disposed, and is skipped
            // if an exception escapes.
            Support.TreeHolder.czkz(Support.wuo.cqjj(), "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\CreateViewSheetSetEvent.cs", "Execute");
            Document? document = Support.Singleton298.cize(Support.SingletonHolder3104.ccfv(app));
            // Remains Uninitialized unless the commit call returns, which keeps an early exception
            // from also triggering the rollback report.
            TransactionStatus status = default(Autodesk.Revit.DB.TransactionStatus);
            // The name given here labels the transaction's undo entry.
            Transaction? transaction = Support.SingletonHolder1704.cbty(document, "SheetGen_CreateViewSet");
            try
            {
                FailureHandlingOptions options = Support.InstanceHolder351.bcwy(transaction);
                FailurePreprocessor2 preprocessor = new FailurePreprocessor2();
                GroupingContextSetup.crch(preprocessor, "SheetGen_CreateViewSet");
                // Binds airy as the per-window callback for windows under the main window handle.
                Support.InstanceHolder0325.criz(preprocessor, Support.wzz.cqvi(mainWindowHandle, new AlneNex.One.UIBehaviours.Win32.WindowInterceptor.ProcessWindow(aisi)));
                FailureHandlingOptions preprocessedOptions = Support.Holder130.bogj(options, preprocessor);
                // Options are placed on the transaction before it starts, so they are in effect
                // when it commits.
                Support.FailureOptionsApplier.bxgq(transaction, options);
                TransactionStatus startStatus = Support.ScheduleCellOption.ctgm(transaction);
                try
                {
                    // Both arguments are read from this instance when the event runs, so they must
                    // be set before the event is raised.
                    Support.SharedInstance092.azpp(this, Support.InstanceHolder2044.bved(Support.Holder1534.cdbc(this), Support.InstanceHolder047.bbxg(this)));
                    status = Support.Singleton267.ciwk(transaction);
                }
                catch (System.Exception exception)
                {
                    // The same call as above, given false, so a thrown exception always leaves the
                    // outcome flag false.
                    Support.SharedInstance092.azpp(this, false);
                    System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                    AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = Support.StaticHolder1822.cnvx();
                    // Labelled with the same name value passed to the creating call, so a listener
                    // can match the failure to the requested set.
                    Support.ackh.dbin(report, Support.InstanceHolder047.bbxg(this));
                    Support.hvp.bkzd(report, Support.ExceptionMessageReader.byki(exception));
                    Support.StaticHolder400.bztz(report, AlneNex.One.Commons.Enums.ReportStates.Failed);
                    Support.SheetSlot358.cnaj(failedReports, report);
                }
                finally
                {
                    Support.InstanceHolder2336.csal(Support.SingletonHolder1085.coxi(preprocessor));
                    // Example: if commit returns RolledBack without throwing, this branch adds one
                    // report with a message from the preprocessor. If an exception came before
                    // commit, status is still Uninitialized and only the catch report exists.
                    if (status == Autodesk.Revit.DB.TransactionStatus.RolledBack ||
                       status == Autodesk.Revit.DB.TransactionStatus.Error)
                    {
                        Support.SharedInstance092.azpp(this, false);
                        System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                        AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = Support.StaticHolder1822.cnvx();
                        // This label comes from the object reached through this instance's value,
                        // not from the requested name.
                        Support.ackh.dbin(report, Support.SharedHolder266.bjhu(Support.absc.czzc(Support.CedarTrellis.bqrk(Support.Holder1534.cdbc(this)))));
                        Support.hvp.bkzd(report, Support.FloorValidator.cvxd(preprocessor));
                        Support.StaticHolder400.bztz(report, AlneNex.One.Commons.Enums.ReportStates.Failed);
                        Support.SheetSlot358.cnaj(failedReports, report);
                    }
                }
                // A local copy guards against a handler being removed between the null check and
                // the call.
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? handler = taskFinished;
                if (handler != null)
                {
                    Support.SharedHolder075.biry(handler, reports);
                }
            }
            finally
            {
                if (transaction != null)
                {
                    // Disposing rolls back a transaction that never committed, and also runs when
                    // setup fails.
                    Support.Holder3082.bovb(transaction);
                }
            }
            Support.InstanceHolder33.cjkm(Support.wuo.cqjj(), "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\CreateViewSheetSetEvent.cs", "Execute");
        }

        #endregion
    }
}
