/*
 * Fills a view sheet set inside one Revit transaction. Execute finds the first ViewSheetSet in the
 * document with this request's name and reads its name. It then adds each of that set's views to
 * this request's view set, and deletes the old set from the document. Last, it sets the outcome
 * flag from saving the current set under the captured name. A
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
            System.Diagnostics.Process? process = System.Diagnostics.Process.GetCurrentProcess();
            mainWindowHandle = process.MainWindowHandle;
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
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? combined = (AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler)System.Delegate.Combine(previous, value);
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
                    AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? remaining = (AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler)System.Delegate.Remove(previous, value);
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
            Logger?.Enter("Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\AddToViewSheetSetEvent.cs", "Execute");
            Document? document = app.ActiveUIDocument.Document;
            // Starts at the enum default, Uninitialized, and changes only when the commit call
            // returns. If an exception occurs before commit, the status stays Uninitialized, so
            // the rollback check in finally adds no second report.
            TransactionStatus status = default(Autodesk.Revit.DB.TransactionStatus);
            // The transaction name labels the change in the undo history. The outer finally
            // disposes the transaction on every path, including failures during the setup steps.
            Transaction? transaction = new Transaction(document, "SheetGen_AddToViewSet");
            try
            {
                // Failure options are read from the not-yet-started transaction so that the
                // preprocessor can be attached to them before the commit.
                FailureHandlingOptions options = transaction.GetFailureHandlingOptions();
                FailurePreprocessor2 preprocessor = new FailurePreprocessor2();
                preprocessor.TransactionName = "SheetGen_AddToViewSet";
                // The interceptor watches windows relative to mainWindowHandle, and CloseWindow is the
                // callback it runs for each window.
                preprocessor.WindowInterceptor = new AlneNex.One.UIBehaviours.Win32.WindowInterceptor(mainWindowHandle, new AlneNex.One.UIBehaviours.Win32.WindowInterceptor.ProcessWindow(CloseWindow));
                FailureHandlingOptions preprocessedOptions = options.SetFailuresPreprocessor(preprocessor);
                transaction.SetFailureHandlingOptions(options);
                TransactionStatus startStatus = transaction.Start();
                try
                {
                    // The set is looked up fresh on each run. Sets with this request's name qualify,
                    // and when several qualify the first one wins.
                    Autodesk.Revit.DB.ViewSheetSet viewSheetSet = new FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.ViewSheetSet)).Cast<Autodesk.Revit.DB.ViewSheetSet>().FirstOrDefault(set => set.Name == this.Name);
                    // The name is captured before the set's id is handed to the document call
                    // below, and it is reused as the name for the outcome call.
                    string viewSheetSetName = viewSheetSet.Name;
                    // Manual enumeration in the same shape as foreach: the enumerator is advanced
                    // and read one view at a time, then disposed in finally.
                    System.Collections.IEnumerator enumerator = viewSheetSet.Views.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Autodesk.Revit.DB.View? view = enumerator.Current as Autodesk.Revit.DB.View;
                            // Views reach this call in enumeration order, each paired with the
                            // same value read from this instance.
                            bool inserted = this.Set.Insert(view);
                        }
                    }
                    finally
                    {
                        // Disposal happens only when the conversion yields an IDisposable. The
                        // null check covers enumerators that do not implement it.
                        System.IDisposable disposable = enumerator as System.IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    // Runs only after every view has been handed on, so the loop above still reads
                    // the set before its id goes to the document.
                    System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId>? deletedIds = document.Delete(viewSheetSet.Id);
                    // The next three calls all start from one value read from this instance, and
                    // their order matters: a value is assigned onto it, then this instance's views
                    // are passed in, then the outcome flag is set from a call given the captured
                    // name.
                    this.Setting.CurrentViewSheetSet = this.Setting.InSession;
                    this.Setting.CurrentViewSheetSet.Views = this.Set;
                    this.Success = this.Setting.SaveAs(viewSheetSetName);
                    // Commit. The returned status decides whether finally adds a rollback report.
                    status = transaction.Commit();
                }
                catch (System.Exception exception)
                {
                    // Any exception from the steps above ends here. The outcome flag is set to
                    // false and one Failed report carries the exception's message.
                    this.Success = false;
                    System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                    AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = new AlneNex.One.SheetGen.Models.FailedSheetSetReport();
                    report.SheetSetName = this.Name;
                    report.Warning = exception.Message;
                    report.ReportState = AlneNex.One.Commons.Enums.ReportStates.Error;
                    failedReports.Add(report);
                }
                finally
                {
                    // Runs on every path through the preprocessor before reports are delivered,
                    // including when the body threw.
                    preprocessor.WindowInterceptor?.Dispose();
                    // Covers a commit that returns without throwing but ends as RolledBack or
                    // Error. Here the report's message comes from the preprocessor, not from an
                    // exception.
                    if (status == Autodesk.Revit.DB.TransactionStatus.RolledBack ||
                       status == Autodesk.Revit.DB.TransactionStatus.Error)
                    {
                        this.Success = false;
                        System.Collections.ObjectModel.ObservableCollection<AlneNex.One.Commons.Models.Report>? failedReports = reports;
                        AlneNex.One.SheetGen.Models.FailedSheetSetReport? report = new AlneNex.One.SheetGen.Models.FailedSheetSetReport();
                        // The label is a name reached from the same object that received the
                        // views, not the name captured before the loop.
                        report.SheetSetName = (this.Setting.CurrentViewSheetSet as ViewSheetSet)?.Name;
                        report.Warning = preprocessor.Error;
                        report.ReportState = AlneNex.One.Commons.Enums.ReportStates.Error;
                        failedReports.Add(report);
                    }
                }
                // Copying to a local means a handler removed between the null check and the call
                // cannot leave a null delegate to invoke.
                AlneNex.One.SheetGen.Delegates.TaskFinishedWithReportsHandler? handler = taskFinished;
                if (handler != null)
                {
                    // Handlers get the instance's shared report collection itself, and they run
                    // while the transaction object is still alive.
                    handler(reports);
                }
            }
            finally
            {
                if (transaction != null)
                {
                    // Disposing here also covers failures during setup. In Revit, disposing an
                    // uncommitted transaction rolls it back.
                    transaction.Dispose();
                }
            }
            Logger?.Exit("Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\SheetGen\\SheetGen.Core\\Core\\ExternalEvents\\AddToViewSheetSetEvent.cs", "Execute");
        }

        #endregion
    }
}
