/*
 * Result of a section box request: IsSuccess tells whether the transaction and hide step
 * completed, and DuplicatedView is set only for successful duplicate requests and is otherwise
 * null.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Interfaces;

namespace AlneNex.One.SectionBox.ExternalEvents;

public class SectionBoxTaskFinishedArgs : ITaskFinishedArgs
{
    #region Properties

    private bool _isSuccess;
    private View _duplicatedView;

    #endregion Properties

    #region Overrides

    public bool IsSuccess
    {
        get => _isSuccess;
        set => _isSuccess = value;
    }

    public View DuplicatedView
    {
        get => _duplicatedView;
        set => _duplicatedView = value;
    }
    #endregion Overrides
}
