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
        /// Resolved once when the instance is built, and paired with CloseWindow each time Execute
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
            System.Diagnostics.Process? process = System.Diagnostics.Process.GetCurrentProcess();
            mainWindowHandle = process.MainWindowHandle;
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
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? combined = (AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler)System.Delegate.Combine(previous, value);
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
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? remaining = (AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler)System.Delegate.Remove(previous, value);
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
            Logger?.Enter("Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\UpdateViewSheetSetEvent.cs", "Execute");
            Document? document = app.ActiveUIDocument.Document;
            // Stays Uninitialized unless commit returns, so an exception before commit produces
            // only the catch report.
            TransactionStatus status = default(Autodesk.Revit.DB.TransactionStatus);
            // Created without a name; the name is supplied when the transaction starts below.
            Transaction? transaction = new Transaction(document);
            try
            {
                FailureHandlingOptions options = transaction.GetFailureHandlingOptions();
                FailurePreprocessor2 preprocessor = new FailurePreprocessor2();
                preprocessor.TransactionName = "SheetGen_UpdateViewSet";
                // CloseWindow is the per-window callback for windows under the main window handle.
                preprocessor.WindowInterceptor = new AlneNex.One.UIBehaviours.Win32.WindowInterceptor(mainWindowHandle, new AlneNex.One.UIBehaviours.Win32.WindowInterceptor.ProcessWindow(CloseWindow));
                FailureHandlingOptions preprocessedOptions = options.SetFailuresPreprocessor(preprocessor);
                // Starting with this name labels the undo entry. The value returned is the start
                // result, separate from the commit status tracked in status.
                TransactionStatus startStatus = transaction.Start("SheetGen_UpdateViewSet");
                try
                {
                    // Both the name and the id come from a set held by this instance, so the
                    // caller must provide it before raising the event. The name is read first, so
                    // it is still at hand after the id is passed on.
                    string viewSheetSetName = this.VSSet.Name;
                    System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId>? deletedIds = document.Delete(this.VSSet.Id);
                    // These three calls share one value read from this instance and must keep this
                    // order: an assignment onto it, then a value from this instance, then the
                    // outcome call with the captured name.
                    this.Setting.CurrentViewSheetSet = this.Setting.InSession;
                    this.Setting.CurrentViewSheetSet.Views = this.Set;
                    this.Success = this.Setting.SaveAs(viewSheetSetName);
                    // Commit. Its status feeds the rollback check in finally.
                    status = transaction.Commit();
                }
                catch (System.Exception exception)
                {
                    // A thrown exception sets the outcome flag to false through the same call used
                    // for the success result.
                    this.Success = false;
                    System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                    AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = new AlneNex.One.SheetGen.Models.FailedSheetSetReport();
                    // The label is read from this instance, because the name captured inside try
                    // is out of scope here.
                    report.SheetSetName = this.Name;
                    report.Warning = exception.Message;
                    report.ReportState = AlneNex.One.Commons.Enums.ReportStates.Error;
                    failedReports.Add(report);
                }
                finally
                {
                    preprocessor.WindowInterceptor?.Dispose();
                    // Example: if commit returns Error, this branch adds a Failed report whose
                    // message the preprocessor supplies. If commit returns Committed, no report is
                    // added here.
                    if (status == Autodesk.Revit.DB.TransactionStatus.RolledBack ||
                       status == Autodesk.Revit.DB.TransactionStatus.Error)
                    {
                        this.Success = false;
                        System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                        AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = new AlneNex.One.SheetGen.Models.FailedSheetSetReport();
                        // This label is a name reached from the value that received the new
                        // content, not the one read before the change.
                        report.SheetSetName = (this.Setting.CurrentViewSheetSet as ViewSheetSet)?.Name;
                        report.Warning = preprocessor.Error;
                        report.ReportState = AlneNex.One.Commons.Enums.ReportStates.Error;
                        failedReports.Add(report);
                    }
                }
                // Copying to a local keeps a concurrent unsubscribe from leaving a null delegate
                // between the check and the call.
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? handler = taskFinished;
                if (handler != null)
                {
                    handler(reports);
                }
                // Runs before the transaction is disposed, and is skipped if an exception escapes
                // the steps above.
                Logger?.Exit("Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\UpdateViewSheetSetEvent.cs", "Execute");
            }
            finally
            {
                if (transaction != null)
                {
                    // Disposal runs on every path and rolls back anything left uncommitted.
                    transaction.Dispose();
                }
            }
        }

        #endregion
    }
}
