/*
 * Replaces a saved selection with a newly created one that holds a new id set. In one transaction,
 * Execute finds the first selection filter element accepted by IsSavedSelectionElement and deletes
 * it from the document. It also finds the first entry in the shared SelectionInfo.SavedSelections
 * list accepted by IsSavedSelectionInfo and removes it from that list. It then creates a new
 * filter named CurrentSelectionInfo.Name holding SelectedElements, and copies the new id and list
 * into CurrentSelectionInfo. Listeners are told through TaskFinished and the
 * saved-selection-updated context on the event aggregator.
 */
using System.Linq;

namespace Support
{
    /// <summary>
    /// نمایانگر اطلاعات یک ایونت برای بروزرسانی انتخاب‌ها در Revit.
    /// </summary>
    internal partial class UpdateSelectionCommand : AlneNex.One.Commons.Core.ExternalEventInfo
    {
        #region -----------------< Constructors & Destructor >-----------------

        /// <summary>
        /// سازنده پیش‌فرض که مقدار OperationName را برابر با "OneFilter_UpdateSelection" تنظیم می‌کند.
        /// </summary>
        public UpdateSelectionCommand()
        {
            // Differs from the save command's operation name, so the two operations stay distinct.
            TransactionName = "OneFilter_UpdateSelection";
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
        private static Autodesk.Revit.DB.SelectionFilterElement? _UpdatedSelection;

        #endregion

        #region -----------------< Events >-----------------

        /// <summary>
        /// رخدادی که بعد از ثبت بروزرسانی انتخاب در پروژه صدا زده می‌شود.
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
        /// فیلتر انتخاب بروزرسانی شده
        /// </summary>
        internal static Autodesk.Revit.DB.SelectionFilterElement? UpdatedSelection { get => _UpdatedSelection; set => _UpdatedSelection = value; }

        #endregion

        #region -----------------< Methods >-----------------
        /// <summary>
        /// اجرای ایونت بروزرسانی انتخاب‌ها در برنامه Revit.
        /// </summary>
        /// <param name="app">نمونه برنامه Revit.</param>
        public override void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            Autodesk.Revit.DB.Document activeDoc = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(activeDoc);

            try
            {
                trans.Start(TransactionName);
                // OfClass narrows the collector to selection filter elements, and FirstOrDefault
                // stops at the first match, so when several match only one is deleted.
                Autodesk.Revit.DB.Element? savedSelectionElement = new Autodesk.Revit.DB.FilteredElementCollector(activeDoc).OfClass(typeof(Autodesk.Revit.DB.SelectionFilterElement)).FirstOrDefault(IsSavedSelectionElement);
                // Searches the shared static list, not the document, so this entry and the element
                // above are matched separately.
                AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo? selectionInfoToModify = AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo.SavedSelections.FirstOrDefault(IsSavedSelectionInfo);

                // Null when no filter matches; nothing is deleted then, but a new filter is still
                // created below.
                if (savedSelectionElement is not null)
                {
                    // Delete returns the ids of every element it removed, including dependents;
                    // the result is discarded.
                    System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId> _ = activeDoc.Delete(savedSelectionElement.Id);
                }

                if (selectionInfoToModify is not null)
                {
                    // Remove returns false when the entry is already gone; that result is
                    // discarded too.
                    _ = AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo.SavedSelections.Remove(selectionInfoToModify);
                }

                // Deleting before creating frees the old name, so keeping the same name does not
                // collide. In the reverse order, Create would fail whenever the name is unchanged.
                UpdatedSelection = Autodesk.Revit.DB.SelectionFilterElement.Create(activeDoc, CurrentSelectionInfo.Name);

                if (UpdatedSelection != null)
                {
                    // The new filter receives exactly SelectedElements, whatever the old filter
                    // held.
                    UpdatedSelection.SetElementIds(SelectedElements);
                    // The old filter's id is gone, so CurrentSelectionInfo now carries the new
                    // element's id.
                    CurrentSelectionInfo.Id = UpdatedSelection.Id.Value;
                    // Reference assignment again: the info object and this command share one list.
                    CurrentSelectionInfo.SelectedElements = SelectedElements;
                }

                // Delete and create commit together as one undoable change. If Create throws, the
                // transaction is not committed and the deletion is not kept either.
                trans.Commit();
            }
            finally
            {
                // Disposing an uncommitted transaction here discards its changes before the
                // exception leaves the method.
                trans?.Dispose();
            }

            // A local copy guards the call against a subscriber being removed at the same moment.
            AlneNex.One.OneFilter.CommonLibrary.ExternalEvents.TaskFinishedHandler? handler = _TaskFinished;
            // Subscribers get CurrentSelectionInfo even when Create returned null and nothing new
            // was assigned.
            handler?.Invoke(CurrentSelectionInfo);

            // ارسال پیام بروزرسانی انتخاب ذخیره شده
            EventAggregator.Instance.Publish<AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo>(CurrentSelectionInfo, AlneNex.One.OneFilter.CommonLibrary.Messaging.Context.SavedSelectionUpdated);
        }

        #endregion
    }
}
