/*
 * Temporarily isolates a given list of elements in the active view. Callers set Elements and then
 * raise the event. Execute isolates them inside a transaction, refreshes the view, commits, and
 * raises TaskFinished with no arguments. The result is temporary view state that
 * DisableTemporaryIsolateCommand turns off again.
 */
using System.Collections.Generic;


namespace Support
{
    /// <summary>
    /// نمایانگر اطلاعات یک ایونت برای ایزوله کردن عناصر در یک View خاص در Revit.
    /// </summary>
    internal class IsolateViewCommand : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region -----------------< Constructors & Destructor >-----------------

        /// <summary>
        /// سازنده پیش‌فرض که مقدار OperationName را برابر با "OneFilter_IsolateView" تنظیم می‌کند.
        /// </summary>
        public IsolateViewCommand()
        {
            // Kept distinct from the other commands' operation names.
            TransactionName = "OneFilter_IsolateView";
        }
        #endregion

        #region -----------------< Fields >-----------------

        /// <summary>
        /// رویدادی که پس از پایان یافتن عملیات فعلی تابع فراخوانی می شود.
        /// </summary>
        private IsolateViewCommand.TaskFinishedHandler? _TaskFinished;
        /// <summary>
        /// لیست عناصری که باید ایزوله شوند.
        /// </summary>
        private System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>? _Elements;
        #endregion

        #region -----------------< Events >-----------------

        /// <summary>
        /// رخ‌داد زمانی که یک عملیات کامل به پایان رسیده است.
        /// </summary>
        public event TaskFinishedHandler? TaskFinished { add => _TaskFinished = (TaskFinishedHandler?)System.Delegate.Combine(_TaskFinished, value); remove => _TaskFinished = (TaskFinishedHandler?)System.Delegate.Remove(_TaskFinished, value); }
        #endregion


        #region -----------------< Properties >-----------------

        /// <summary>
        ///لیست شماره عناصر از نوع 
        ///<see cref="Autodesk.Revit.DB.ElementId"/>
        /// </summary>
        public System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>? Elements { get => _Elements; set => _Elements = value; }

        /// <summary>The elements to isolate, as the tabs name them.</summary>
        public System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>? ElementIds { get => _Elements; set => _Elements = value; }

        #endregion
        #region -----------------< Methods >-----------------

        /// <summary>
        /// اجرای ایونت ایزوله کردن عناصر در View.
        /// </summary>
        /// <param name="app">نمونه‌ای از برنامه Revit.</param>
        public override void Execute(
            Autodesk.Revit.UI.UIApplication app)
        {
            // Document and view are both read when the event runs, so the isolation applies to
            // whatever view is active then, not when the command was prepared.
            Autodesk.Revit.DB.Document activeDoc = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.View activeView = app.ActiveUIDocument.ActiveView;
            Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(activeDoc);


            try
            {
                trans.Start(TransactionName);

                // Elements must be set before the event is raised; only the listed elements stay
                // visible in the view while the isolation lasts.
                activeView.IsolateElementsTemporary(Elements);
                // Redraws the active view so the isolation appears straight away.
                app.ActiveUIDocument.RefreshActiveView();

                // Without this commit, disposing the transaction would discard the isolation.
                trans.Commit();
            }
            finally
            {
                // Runs even when isolation throws, so the transaction is always released.
                trans?.Dispose();
            }

            // Listeners run only after a successful commit, because an exception above skips this
            // point.
            TaskFinishedHandler? handler = _TaskFinished;
            handler?.Invoke();
        }
        #endregion

        #region -----------------< Delegates >-----------------
        /// <summary>
        /// Parameterless, so listeners learn only that the work finished, not which elements were
        /// isolated.
        /// </summary>
        public delegate void TaskFinishedHandler();
        #endregion
    }
}
