/*
 * Records the update outcome of one item: its state, its error reason and a tooltip message. The
 * copy constructor duplicates all three values. Reset clears the state and reason, and HasError
 * looks only at the state.
 */
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.FamilyReviser.Models
{
    public class ChangeInfo : ModelBase
    {
        #region Private Fields

        private string _toolTipMessage;
        private UpdateStates _updateState;
        private ErrorReasons _errorReason;

        #endregion

        #region Public Constructors

        public ChangeInfo()
        {
        }

        /// <summary>
        /// Copies all three values; a null argument throws.
        /// </summary>
        public ChangeInfo(ChangeInfo changeInfo)
        {
            UpdateState = changeInfo.UpdateState;
            ErrorReason = changeInfo.ErrorReason;
            Message = changeInfo.Message;
        }

        #endregion

        #region Public Properties

        public string Message { get => _toolTipMessage; set { _toolTipMessage = value; OnPropertyChanged(); } }
        public UpdateStates UpdateState { get => _updateState; set { _updateState = value; OnPropertyChanged(); } }
        /// <summary>
        /// Unlike the other two properties, this one raises no PropertyChanged, so a binding to it
        /// does not refresh when it changes.
        /// </summary>
        public ErrorReasons ErrorReason { get => _errorReason; set => _errorReason = value; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Looks only at UpdateState, so a set ErrorReason with any other state still returns
        /// false.
        /// </summary>
        public bool HasError()
            => UpdateState == UpdateStates.Error;

        /// <summary>
        /// True while the name differs from the model's, waiting to be written.
        /// </summary>
        public bool IsPropertyChanged => UpdateState == UpdateStates.Modified;

        /// <summary>
        /// Leaves ToolTipMessage unchanged.
        /// </summary>
        public void Reset()
        {
            ErrorReason = ErrorReasons.None;
            UpdateState = UpdateStates.None;
        }

        #endregion
    }
}
