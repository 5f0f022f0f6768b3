/*
 * Turns off temporary hide/isolate in the active view when it is on, then signals completion
 * through a parameterless TaskFinished event. A transaction is opened only when the view reports
 * the mode active. On a view with nothing isolated, the document is left untouched, but
 * subscribers are still notified. This undoes the state IsolateViewCommand sets up.
 */
namespace Support
{
    /// <summary>
    /// نمایانگر اطلاعات یک ایونت برای غیرفعال کردن نمایش موقت (Temporary Isolate) در View.
    /// </summary>
    internal class DisableTemporaryIsolateCommand : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region -----------------< Constructors & Destructor >-----------------

        /// <summary>
        /// سازنده پیش‌فرض که مقدار OperationName را برابر با "OneFilter_DisableTemporaryIsolate" تنظیم می‌کند.
        /// </summary>
        public DisableTemporaryIsolateCommand()
        {
            // Kept distinct from the other commands' operation names.
            TransactionName = "OneFilter_DisableTemporaryIsolate";
        }
        #endregion



        #region -----------------< Fields >-----------------

        /// <summary>
        /// رویدادی که پس از پایان یافتن عملیات فعلی تابع فراخوانی می شود.
        /// </summary>
        private DisableTemporaryIsolateCommand.TaskFinishedHandler? _TaskFinished;

        #endregion

        #region -----------------< Events >-----------------

        /// <summary>
        /// رخ‌داد زمانی که یک عملیات کامل به پایان رسیده است.
        /// </summary>
        public event TaskFinishedHandler? TaskFinished { add => _TaskFinished = (TaskFinishedHandler?)System.Delegate.Combine(_TaskFinished, value); remove => _TaskFinished = (TaskFinishedHandler?)System.Delegate.Remove(_TaskFinished, value); }

        #endregion



        #region -----------------< Methods >-----------------

        /// <summary>
        ///  اجرای ایونت برای غیرفعال کردن نمایش موقت (Temporary Isolate) در View.
        /// </summary>
        /// <param name="app">برنامه Revit</param>
        public override void Execute(
            Autodesk.Revit.UI.UIApplication app)
        {
            Autodesk.Revit.DB.Document activeDoc = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.View activeView = app.ActiveUIDocument.ActiveView;

            // Checking first avoids opening a transaction that would change nothing.
            if (activeView.IsTemporaryHideIsolateActive())
            {
                Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(activeDoc);

                try
                {
                    trans.Start(TransactionName);

                    // Only TemporaryHideIsolate is turned off; other temporary view modes on the
                    // view stay as they are.
                    activeView.DisableTemporaryViewMode(Autodesk.Revit.DB.TemporaryViewMode.TemporaryHideIsolate);

                    trans.Commit();
                }
                finally
                {
                    // Runs on success and on failure, so the transaction is never left open.
                    trans?.Dispose();
                }
            }

            // Sits outside the if, so listeners are called whether or not anything was changed.
            TaskFinishedHandler? handler = _TaskFinished;
            handler?.Invoke();
        }
        #endregion

        #region -----------------< Delegates >-----------------

        /// <summary>
        /// Nested here with no parameters, so it is a different type from the handler the selection
        /// commands raise with a SelectionInfo.
        /// </summary>
        public delegate void TaskFinishedHandler();
        #endregion
    }
}
