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
            System.Diagnostics.Process? process = System.Diagnostics.Process.GetCurrentProcess();
            mainWindowHandle = process.MainWindowHandle;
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
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? combined = (AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler)System.Delegate.Combine(previous, value);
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
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? remaining = (AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler)System.Delegate.Remove(previous, value);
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
            Logger?.Enter("Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\CreateViewSheetSetEvent.cs", "Execute");
            Document? document = app.ActiveUIDocument.Document;
            // Remains Uninitialized unless the commit call returns, which keeps an early exception
            // from also triggering the rollback report.
            TransactionStatus status = default(Autodesk.Revit.DB.TransactionStatus);
            // The name given here labels the transaction's undo entry.
            Transaction? transaction = new Transaction(document, "SheetGen_CreateViewSet");
            try
            {
                FailureHandlingOptions options = transaction.GetFailureHandlingOptions();
                FailurePreprocessor2 preprocessor = new FailurePreprocessor2();
                preprocessor.TransactionName = "SheetGen_CreateViewSet";
                // Binds CloseWindow as the per-window callback for windows under the main window handle.
                preprocessor.WindowInterceptor = new AlneNex.One.UIBehaviours.Win32.WindowInterceptor(mainWindowHandle, new AlneNex.One.UIBehaviours.Win32.WindowInterceptor.ProcessWindow(CloseWindow));
                FailureHandlingOptions preprocessedOptions = options.SetFailuresPreprocessor(preprocessor);
                // Options are placed on the transaction before it starts, so they are in effect
                // when it commits.
                transaction.SetFailureHandlingOptions(options);
                TransactionStatus startStatus = transaction.Start();
                try
                {
                    // Both arguments are read from this instance when the event runs, so they must
                    // be set before the event is raised.
                    this.Success = this.Setting.SaveAs(this.Name);
                    status = transaction.Commit();
                }
                catch (System.Exception exception)
                {
                    // The same call as above, given false, so a thrown exception always leaves the
                    // outcome flag false.
                    this.Success = false;
                    System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                    AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = new AlneNex.One.SheetGen.Models.FailedSheetSetReport();
                    // Labelled with the same name value passed to the creating call, so a listener
                    // can match the failure to the requested set.
                    report.SheetSetName = this.Name;
                    report.Warning = exception.Message;
                    report.ReportState = AlneNex.One.Commons.Enums.ReportStates.Error;
                    failedReports.Add(report);
                }
                finally
                {
                    preprocessor.WindowInterceptor?.Dispose();
                    // Example: if commit returns RolledBack without throwing, this branch adds one
                    // report with a message from the preprocessor. If an exception came before
                    // commit, status is still Uninitialized and only the catch report exists.
                    if (status == Autodesk.Revit.DB.TransactionStatus.RolledBack ||
                       status == Autodesk.Revit.DB.TransactionStatus.Error)
                    {
                        this.Success = false;
                        System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                        AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = new AlneNex.One.SheetGen.Models.FailedSheetSetReport();
                        // This label comes from the object reached through this instance's value,
                        // not from the requested name.
                        report.SheetSetName = (this.Setting.CurrentViewSheetSet as ViewSheetSet)?.Name;
                        report.Warning = preprocessor.Error;
                        report.ReportState = AlneNex.One.Commons.Enums.ReportStates.Error;
                        failedReports.Add(report);
                    }
                }
                // A local copy guards against a handler being removed between the null check and
                // the call.
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? handler = taskFinished;
                if (handler != null)
                {
                    handler(reports);
                }
            }
            finally
            {
                if (transaction != null)
                {
                    // Disposing rolls back a transaction that never committed, and also runs when
                    // setup fails.
                    transaction.Dispose();
                }
            }
            Logger?.Exit("Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\CreateViewSheetSetEvent.cs", "Execute");
        }

        #endregion
    }
}
