/*
 * Stores a set of element ids in the active document as a named selection filter element, running
 * as an external event. Callers fill CurrentSelectionInfo and SelectedElements before the event is
 * raised. Execute creates the filter in one transaction and copies the new element id and the id
 * list back into CurrentSelectionInfo. It then notifies listeners twice: first the TaskFinished
 * subscribers, then the new-saved-selection context on the shared event aggregator.
 */
namespace Support
{
    /// <summary>
    /// نمایانگر اطلاعات ایونتی برای ذخیره کردن یک انتخاب جدید از المان‌ها.
    /// </summary>
    internal class SaveSelectionCommand : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region -----------------< Constructors & Destructor >-----------------

        /// <summary>
        /// سازنده پیش‌فرض برای مقداردهی به مقدار OperationName.
        /// </summary>
        public SaveSelectionCommand()
        {
            // Each command assigns its own OperationName, and the update and isolate commands use
            // different strings.
            TransactionName = "OneFilter_SaveSelection";
        }
        #endregion

        #region -----------------< Fields >-----------------

        /// <summary>
        /// رویداد زمانی که یک عملیات کامل به پایان رسیده است.
        /// </summary>
        private AlneNex.One.OneFilter.CommonLibrary.ExternalEvents.TaskFinishedHandler? _TaskFinished;

        /// <summary>
        /// انتخاب ذخیره‌شده فعلی.
        /// </summary>
        private AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo? _CurrentSelectionInfo;

        /// <summary>
        /// لیست شماره عناصر از نوع ElementId.
        /// </summary>
        private System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>? _SelectedElements;

        /// <summary>
        /// فیلتر انتخاب برای نگهداری المان‌های انتخاب شده.
        /// </summary>
        private static Autodesk.Revit.DB.SelectionFilterElement? _SavedSelection;

        #endregion

        #region -----------------< Events >-----------------

        /// <summary>
        /// رخدادی که بعد از ثبت یک انتخاب جدید در پروژه صدا زده می‌شود.
        /// </summary>
        internal event AlneNex.One.OneFilter.CommonLibrary.ExternalEvents.TaskFinishedHandler? TaskFinished { add => _TaskFinished = (AlneNex.One.OneFilter.CommonLibrary.ExternalEvents.TaskFinishedHandler?)System.Delegate.Combine(_TaskFinished, value); remove => _TaskFinished = (AlneNex.One.OneFilter.CommonLibrary.ExternalEvents.TaskFinishedHandler?)System.Delegate.Remove(_TaskFinished, value); }

        #endregion

        #region -----------------< Properties >-----------------

        /// <summary>
        /// انتخاب ذخیره شده فعلی
        /// </summary>
        internal AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo? CurrentSelectionInfo { get => _CurrentSelectionInfo; set => _CurrentSelectionInfo = value; }
        /// <summary>
        ///لیست شماره عناصر از نوع 
        ///<see cref="Autodesk.Revit.DB.ElementId"/>
        /// </summary>
        internal System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>? SelectedElements { get => _SelectedElements; set => _SelectedElements = value; }
        /// <summary>
        /// فیلتر انتخاب ساخته شده برای انتخاب ذخیره شده
        /// </summary>
        internal static Autodesk.Revit.DB.SelectionFilterElement? SavedSelection { get => _SavedSelection; set => _SavedSelection = value; }

        #endregion

        #region -----------------< Methods >-----------------

        /// <summary>
        /// اجرای ایونت ذخیره کردن یک انتخاب جدید در پروژه.
        /// </summary>
        /// <param name="app">نمونه‌ای از UIApplication که این ایونت بر روی آن اجرا می‌شود.</param>
        public override void Execute(
            Autodesk.Revit.UI.UIApplication app)
        {
            // The document is read at run time, so the selection is saved into whichever document
            // is active when the event executes.
            Autodesk.Revit.DB.Document activeDoc = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(activeDoc);

            try
            {
                // Starting the transaction before Create is required, because Revit only allows
                // element creation inside an open transaction.
                trans.Start(TransactionName);
                // The name must not already be used by another selection filter in the document,
                // or Create throws; the transaction is then disposed uncommitted and nothing is
                // kept. The result goes into a static property, so it holds the filter from the
                // most recent save across all instances.
                SavedSelection = Autodesk.Revit.DB.SelectionFilterElement.Create(activeDoc, CurrentSelectionInfo.Name);

                if (SavedSelection != null)
                {
                    // Replaces the filter's contents with the given ids.
                    SavedSelection.SetElementIds(SelectedElements);
                    // Writing the element's 64-bit id value into the model replaces any
                    // placeholder Id such as -1.
                    CurrentSelectionInfo.Id = SavedSelection.Id.Value;
                    // Only the reference is assigned, so CurrentSelectionInfo and this command now
                    // share one list instance, and later changes to either show in both.
                    CurrentSelectionInfo.SelectedElements = SelectedElements;
                }

                // Committing before raising the events lets every listener find the filter already
                // in the document.
                trans.Commit();
            }
            finally
            {
                // An exception before Commit skips the events below, because it propagates after
                // this block runs.
                trans?.Dispose();
            }

            // Copying the delegate to a local means removing the last subscriber between the null
            // check and the call cannot cause a null call.
            AlneNex.One.OneFilter.CommonLibrary.ExternalEvents.TaskFinishedHandler? handler = _TaskFinished;
            // If Create returned null, subscribers still receive CurrentSelectionInfo, with its Id
            // and list unchanged.
            handler?.Invoke(CurrentSelectionInfo);

            // ارسال پیام ایجاد انتخاب ذخیره شده جدید
            EventAggregator.Instance.Publish<AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo>(CurrentSelectionInfo, AlneNex.One.OneFilter.CommonLibrary.Messaging.Context.NewSavedSelectionCreated);
        }

        #endregion
    }
}
