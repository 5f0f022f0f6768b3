/*
 * Wraps one settable flag, CancelRequested, which starts as false. UndoChanges, the health tab's
 * undo, raises it, so a running health check stops before its next family.
 */
namespace Support
{
    internal class CancelState
    {
        #region Public Properties

        public bool CancelRequested { get; set; }

        public void UndoChanges() => CancelRequested = true;

        #endregion
    }
}
