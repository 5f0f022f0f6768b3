/*
 * Wraps one settable flag, CancelRequested, which starts as false.
 */
namespace Support
{
    internal class CancelState
    {
        #region Public Properties

        public bool CancelRequested { get; set; }

        #endregion
    }
}
